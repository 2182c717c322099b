/*
 * Shows one exchangeable goods tile: name, unit, cost, remaining count in red, a hot marker and a
 * background by goods type. A click checks stock and balance, then opens the confirm dialog, or
 * the fail dialog when tickets are short. The static pendingItem records which tile opened the
 * dialog. When the exchange reply arrives, only that tile lowers its count by one and redraws.
 */
using UnityEngine;
using Elvevex.Events;

public class ExchangeGoodsItem : MonoBehaviour {
	public UILabel LbUint;
	public UILabel LbGoods;
	public UILabel LbPrice;
	public UILabel LbLeftCount;
	public UISprite colorBg;
	public UISprite hotLb;
	
	private ExchangeGoodsData theChip;
	// Tile that most recently opened the confirm dialog.
	private static ExchangeGoodsItem pendingItem;

	
	// Use this for initialization
	void Start () {
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchange", onExchangeSucc);
	}
	
	private void onExchangeSucc(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchange", onExchangeSucc);
		// Every tile that registered may receive the reply; all but the most recent opener drop
		// their listener and return here.
		if(pendingItem != this){
			return;
		}
		theChip.leftCount --;
		SetContext(theChip);
		
	}
	
	public void clear()
	{
		LbUint.text = string.Empty;
		LbGoods.text = string.Empty;
		LbPrice.text = string.Empty;
		LbLeftCount.text = string.Empty;
		// hotLb may be unassigned, so it is null-checked here and in SetContext.
		if(hotLb!=null){
			hotLb.gameObject.SetActive(false);
		}
	}
	
	public void SetContext(ExchangeGoodsData chip) 
	{
		theChip = chip;
		LbUint.text = theChip.amountUnit;
		LbGoods.text = theChip.typeName;
		LbPrice.text = theChip.cost.ToString();
		LbLeftCount.text = string.Format("剩余份数:[ff0000]{0}[-]",theChip.leftCount);
		
		if(hotLb!=null){
			switch(theChip.tip)
			{
			case 1:
				hotLb.gameObject.SetActive(true);
				break;
			default:
				hotLb.gameObject.SetActive(false);
				break;
			}	
		}else
		{
		}
		

		// Types 1 and 2 pick a background; any other type keeps the current sprite.
		switch(theChip.type)
		{
			case 1:
				colorBg.spriteName = "cardItemBg";
				break;
			case 2:
				colorBg.spriteName = "chipItemBg";
				break;
		}

	}
	
	private void onClickBuy() {
		SoundEffect.PlayBtnEffect();
		if(theChip.leftCount<=0){
			UIManager.ShowSystemTips("物品数量不足",UIManager.SystemTipType.ErrorType,2);
			return;
		}
		if (AppController.Instance.Player.Ticket >= theChip.cost)
		{
			// Removing first keeps a tile that is clicked twice from holding two registrations.
			LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchange", onExchangeSucc);
			LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=exchange", onExchangeSucc);
			pendingItem = this;
			ExchangeConfirmView confirmView = UIManager.Instance.CreateUI<ExchangeConfirmView>("exchangeCenter/exchangeConfirmView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerDialog, true);
			confirmView.SetContext(theChip);
		}else
		{
			ExchangeFailView confirmView = UIManager.Instance.CreateUI<ExchangeFailView>("exchangeCenter/exchangeFailView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerDialog, true);
		}
	}
}
