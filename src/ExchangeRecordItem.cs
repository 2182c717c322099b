/*
 * Shows one exchange record row with its date and prize; a click opens the history dialog for that
 * record.
 */
using UnityEngine;
using Elvevex.Events;

public class ExchangeRecordItem : MonoBehaviour {
	public UISprite bg;
	public UILabel LbTime;
	public UILabel LbExchange;
	public UILabel LbPrize;
	public UILabel LbBtn;
	
	public ExchangeRecordData theChip;
	
	private string _itemIndexName = "cGoodsItem";
	
	// Use this for initialization
	void Start () {
	}
		
	public void SetContext(ExchangeRecordData chip) 
	{
		theChip = chip;
		// The row index comes from the object name after "cGoodsItem": "cGoodsItem3" gives 3,
		// which is odd, so the background shows. A name without a number there makes ToInt32
		// throw.
		int index = System.Convert.ToInt32(name.Substring(_itemIndexName.Length));	
		bg.gameObject.SetActive(index%2!=0);
		
		System.DateTime time = Helper.UnixToDateTime(theChip.mtime);
		
		LbTime.text = time.ToShortDateString().ToString();
		LbExchange.text = "成功兑换";
		LbPrize.text = theChip.name;
		LbBtn.text = "查看详情";
		
	}
	
	private void onClickBuy() {
		SoundEffect.PlayBtnEffect();
		ExchangeHistoryView historyView = UIManager.Instance.CreateUI<ExchangeHistoryView>("exchangeCenter/exchangeHistoryView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerDialog, true);
		historyView.SetContext(theChip);
			
	}
}
