/*
 * Confirms one goods exchange. SetContext shows the goods and labels the button by whether the
 * ticket balance covers the cost. onExchange sends the exchange request, or, with too few tickets,
 * opens the exchange center on tab 4 and closes. onDoExchange reads the reply's flag: 1 credits
 * any money prize, deducts the cost locally, stores the record and opens the history view, while
 * known error codes show a tip. The tile that opened this dialog listens on the same request key
 * and updates its own left count.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;

public class ExchangeConfirmView : MonoBehaviour {
	
	public UILabel btnTxt;
	public ExchangeGoodsItem item;
	
	private ExchangeGoodsData goodsdata;
	private AppController app;
	
	/// <summary>
	/// Set while a request is pending so repeated clicks send a single request; cleared when the
	/// reply arrives.
	/// </summary>
	bool calling ;
	
	void Awake()
	{
		app = AppController.Instance;
	}

	public void SetContext(ExchangeGoodsData goods){
		goodsdata = goods;
		if(app.Player.Ticket>=goodsdata.cost)
		{
			btnTxt.text = "立即兑换";
		}else
		{
			btnTxt.text = "如何获得星辰币";
		}
		item.SetContext(goodsdata);
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchange", onDoExchange);
	}
	
	private void onDoExchange(IEventData<string> e)
	{
		
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchange", onDoExchange);
		calling = false;
		EventData<string,Dictionary<string,object>> datas = (EventData<string,Dictionary<string,object>>)e;
		// A reply without "flag" stays 0 and falls through with no message.
		int falg = 0;
		if(datas.Data.ContainsKey("flag"))
		{
			falg = (int)datas.Data["flag"];
		}
		
		if(falg>0){
			switch(falg)
			{
			case 1:
				int moneyPrize = 0;
				// Only a positive "money" value is added to the player's money.
				if(datas.Data.ContainsKey("money")){
					moneyPrize = System.Convert.ToInt32(datas.Data["money"]);
					if(moneyPrize>0){
						AppController.Instance.Player.Money+=moneyPrize;
					}
				}
				
				
				// 扣除孔雀币
				AppController.Instance.Player.Ticket-=goodsdata.cost;
				// Refreshes the balance labels in ExchangeCenterView and ExchangeGoodsView after
				// the local deduction above.
				UIManager.Instance.Message.Boardcast("update_player_info");		
	
				ExchangeRecordData recordData = new ExchangeRecordData();
				// The "log" entry becomes the record added to the local list and shown in the
				// history dialog.
				recordData.setData(datas.Data["log"] as Dictionary<string,object>);
				app.XData.exchangeData.addRecordData(recordData);
				ExchangeHistoryView historyView = UIManager.Instance.CreateUI<ExchangeHistoryView>("exchangeCenter/exchangeHistoryView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerDialog, true);
				historyView.SetContext(recordData);	
				closeView();
			break;
			case ExchangeErrorCode.Exchange_Lack_Ticket:
				// 孔雀币不足
				UIManager.ShowSystemTips("星辰币不足", UIManager.SystemTipType.ErrorType, 2);
				break;
			case ExchangeErrorCode.Exchange_Time_Over:
				// 时间范围之外
				UIManager.ShowSystemTips("不在兑换时间内", UIManager.SystemTipType.ErrorType, 2);
				break;
			case ExchangeErrorCode.Exchange_Lack_Good:
				// 物品数量不足
				UIManager.ShowSystemTips("物品数量不足", UIManager.SystemTipType.ErrorType, 2);
				break;
			case ExchangeErrorCode.Exchange_Good_Not_Online:
				// 兑换物品不在线
				UIManager.ShowSystemTips("物品未上线", UIManager.SystemTipType.ErrorType, 2);
				break;
			}		
					
		}else
		{
			// 系统故障
		}		
	}
	
	private void onExchange()
	{
		SoundEffect.PlayBtnEffect();

		// The same balance test as in SetContext picks the action: send the request or redirect.
		if(  app.Player.Ticket >= goodsdata.cost)
		{	
			if(!calling)
			{
				calling = true;
				LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=exchange", onDoExchange);
				LoaderManager.Instance.PhpCaller.CallDoExchange(goodsdata.id);				
			}
		}else
		{
			// 调整到获取孔雀币界面
			
			ExchangeCenterView exchangeCenterView = UIManager.Instance.CreateUI<ExchangeCenterView>("exchangeCenter/exchangeCenterView", transform.parent, true, UIManager.UILayer.LayerWindow, false);	
			// Tab 4 is the rule view.
			exchangeCenterView.setBoxView(4);
			closeView();
		}
	}	
	
	// 关闭	
	public void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(this.gameObject, "exchangeCenter/exchangeConfirmView");
	}		
}
