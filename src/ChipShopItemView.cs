/*
 * Shows one chip package for sale and drives its purchase through one of two payment paths chosen
 * by globalConfig.paymentMethod. With method 1, the buy button opens a native web pay page, and
 * the pay-success event then triggers a server refresh whose reply sets the player's money.
 * Otherwise the row requests an order from the server, opens Alipay with the returned order ID,
 * and on pay success adds the package's chips locally. Each event handler unsubscribes itself on
 * arrival. On the order path, the static pendingPayItem leaves only the most recent ordering row
 * holding a pay-success handler.
 */
using UnityEngine;
using events;
using System.Collections.Generic;

public class ChipShopItemView : MonoBehaviour {
	public GameObject hotSignObj;
	
	public UISprite bgSprite;
	public UISprite signSprite;
	
	public UILabel needMoneyLabel;
	public UILabel chipLabel;
	
	private GoodsData goodsData;
	
	private SoundManager soundManager;
	private CallWebServer callWebServer;
	
	private PublishUISetting publishUISetting;
	
	private GlobalConfig globalConfig;
	
	// The row whose app payment is awaiting its result.
	private static ChipShopItemView pendingPayItem;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void show(int id, GoodsData goodsData,SoundManager soundManager, CallWebServer callWebServer, PublishUISetting publishUISetting,GlobalConfig globalConfig)
	{
		this.goodsData = goodsData;
		
		this.soundManager = soundManager;
		this.callWebServer = callWebServer;
		this.publishUISetting = publishUISetting;
		
		this.globalConfig = globalConfig;
				
		// The first two rows (ids 0 and 1) carry the hot sign, and backgrounds alternate 0.7 and
		// 0.58 alpha for even and odd ids.
		NGUITools.SetActive(hotSignObj, id <= 1);
		
		Color color = Color.black;
		color.a = id%2==0?0.7f:0.58f;
		
		bgSprite.color = color;
		
		// Icon names are one-based: id 0 uses shopIcon1 and id 3 uses shopIcon4. The sprite is
		// then scaled to its inner pixel size.
		signSprite.spriteName = "shopIcon"+(id+1);
		signSprite.transform.localScale = new Vector3(signSprite.sprite.inner.width, signSprite.sprite.inner.height, 1);
		
		chipLabel.text = goodsData.GETNAME;
		needMoneyLabel.text = LangConfig.getString(110) +LangConfig.getString(109)+ goodsData.PAMOUT;
	}
	
	private void onBuyButton()
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// The platform's position in platidArr picks the matching pay_appidArr entry; for example,
		// platid equal to platidArr[1] uses pay_appidArr[1]. If platid is absent, IndexOf returns
		// -1 and prompt 167 is shown instead of buying. The same happens if pay_appidArr has only
		// one entry and the index is 1.
		int index = System.Array.IndexOf<int>(globalConfig.platidArr, globalConfig.platid);

		if(index < 0 || index > globalConfig.pay_appidArr.Length-1)
		{
			publishUISetting.systemPromptOneShow(true, LangConfig.getString(167), null);
			return;
		}

		string datastr = string.Empty;
		if(globalConfig.paymentMethod == 1)
		{
			ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
			ProcessEventDispatcher.Instance().getPaySuccessMsg += new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
			// The web-pay request is a query string of sid, appid, ptype, amount, name, the
			// player's mid prefixed with tq_ and a client timestamp. The result comes back through
			// getPaySuccess.
			datastr = "sid="+globalConfig.pay_sid + "&appid=" + globalConfig.pay_appidArr[index] + "&ptype=" + goodsData.PTYPE +"&amt=" + goodsData.PAMOUT +"&desc=" + goodsData.GETNAME  + "&sitemid=tq_"+globalConfig.selfData.mid+"&clientTime="+NumberHand.getCurTimeStamp(1);
			NativeInterface.StartPayCenterWebPay(datastr);
			return;
		}
		
		// On the order path, the order reply arrives through goodsOrderInfo while prompt 114 stays
		// open. Cancelling that prompt through onCancleBuy drops the subscription, so a late reply
		// is ignored.
		ProcessEventDispatcher.Instance().goodsOrderInfoMsg -= new ProcessEventDispatcher.GoodsOrderInfoMsg(goodsOrderInfo);
		ProcessEventDispatcher.Instance().goodsOrderInfoMsg += new ProcessEventDispatcher.GoodsOrderInfoMsg(goodsOrderInfo);
		
		publishUISetting.systemPromptOneShow(true, LangConfig.getString(114), new SystemPromptOne.ExitBackFun(onCancleBuy));
		callWebServer.callPayCenterOrder (goodsData.ID.ToString(),globalConfig.selfData.mid.ToString());
	}
	
	private void onCancleBuy()
	{
		ProcessEventDispatcher.Instance().goodsOrderInfoMsg -= new ProcessEventDispatcher.GoodsOrderInfoMsg(goodsOrderInfo);
		
		publishUISetting.systemPromptOneShow(false, string.Empty);
	}
	
	private void goodsOrderInfo(string content)
	{
		ProcessEventDispatcher.Instance().goodsOrderInfoMsg -= new ProcessEventDispatcher.GoodsOrderInfoMsg(goodsOrderInfo);
		
		if(Debug.isDebugBuild)
		{
			Debug.Log(goodsData.GETNAME + "    " + goodsData.DESC + "    " + goodsData.PAMOUT + "    " + goodsData.PCHIPS);
		}

		Dictionary<string,object> item = (Dictionary<string, object>)JSONFXControl.getJsonStr<Dictionary<string, object>>(content);
		
		// Without an ORDER key no payment opens, but the prompt is still closed below.
		if(item.ContainsKey("ORDER"))
		{
			string orderID = item["ORDER"].ToString();
			
			// pendingPayItem is shared by all rows, so the previous ordering row's pay-success
			// handler is removed before this row takes over; one payment result then credits one
			// row.
			if(pendingPayItem != null)
			{
				ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(pendingPayItem.getPaySuccess);
			}
			pendingPayItem = this;
			
			ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
			ProcessEventDispatcher.Instance().getPaySuccessMsg += new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
			
		   NativeInterface.OpenAlipay(orderID, goodsData.GETNAME, goodsData.DESC, goodsData.PAMOUT.ToString(), globalConfig.selfData.mid, goodsData.DATASTRING);

		}

		// This runs whether or not an order came back, closing the prompt opened in onBuyButton.
		publishUISetting.systemPromptOneShow(false, string.Empty);
	}
	
	private void getPaySuccess() {
		ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
		// Method 1 adds no chips locally; it asks the server for the current balance and lets
		// refreshGoodsInfo apply it.
		if(globalConfig.paymentMethod == 1)
		{
			ProcessEventDispatcher.Instance().refreshGoodsInfoMsg -= new ProcessEventDispatcher.RefreshGoodsInfoMsg(refreshGoodsInfo);
			ProcessEventDispatcher.Instance().refreshGoodsInfoMsg += new ProcessEventDispatcher.RefreshGoodsInfoMsg(refreshGoodsInfo);
	
			callWebServer.callRefreshGoodsInfo(globalConfig.selfData.mid.ToString(), "1");
			return;
		}
		// On the order path, the package's chips are added to the cached balance and broadcast
		// before the tip and sound.
		globalConfig.selfData.money += goodsData.PCHIPS;
		LoginEventDispatcher.Instance().refreshSelfMoney(globalConfig.selfData.money);
		globalConfig.publishUISetting.gameTipsShow (13, LangConfig.getStringWithParam(115,new object[]{ goodsData.PCHIPS}), string.Empty);
		soundManager.PlaySound(soundManager.getMoney.clip,0.6f);
	}
	
	private void refreshGoodsInfo(int goodsType, string content)
	{
		ProcessEventDispatcher.Instance().refreshGoodsInfoMsg -= new ProcessEventDispatcher.RefreshGoodsInfoMsg(refreshGoodsInfo);

		if(goodsType == GlobalStaticConfig.GOODSTYPE_CHIP)
		{
			// content is parsed as the player's new total; Convert.ToInt32 throws on non-numeric
			// text.
			int delta = System.Convert.ToInt32(content);
			// The tip shows only when the rise equals this package's chips. Example: with money
			// 1000, PCHIPS 500 and content 1500, the tip shows. With content 1200 no tip shows,
			// yet money still becomes 1200.
			if(delta - globalConfig.selfData.money == goodsData.PCHIPS)
			{
				globalConfig.publishUISetting.gameTipsShow (13, LangConfig.getStringWithParam(115,new object[]{ goodsData.PCHIPS}), string.Empty);
				soundManager.PlaySound(soundManager.getMoney.clip,0.6f);
			}			
			globalConfig.selfData.money = delta;
			LoginEventDispatcher.Instance().refreshSelfMoney(globalConfig.selfData.money);
		}
	}

	/// <summary>
	/// Drops all three subscriptions this row may hold, so events raised after destruction don't
	/// reach it.
	/// </summary>
	void OnDestroy() {
		ProcessEventDispatcher.Instance().goodsOrderInfoMsg -= new ProcessEventDispatcher.GoodsOrderInfoMsg(goodsOrderInfo);
		ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
		ProcessEventDispatcher.Instance().refreshGoodsInfoMsg -= new ProcessEventDispatcher.RefreshGoodsInfoMsg(refreshGoodsInfo);
	}
}
