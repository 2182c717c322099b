/*
 * Shows the result of one exchange; type 1 records also show a card number and password, type 2
 * shows only the message.
 */
using UnityEngine;

public class ExchangeHistoryView : MonoBehaviour {
	public UILabel contentTxt;
	public UILabel cardTxt;
	public UILabel passwordTxt;
	public GameObject cardGroup;
	ExchangeRecordData data;
	

	// Use this for initialization
	void Start () {
		
	}
	
	public void SetContext (ExchangeRecordData obj){
		data = obj;
		contentTxt.text = string.Format("恭喜你成功兑换[ffee31]{0}[-]",data.name);
		switch(data.type)
		{
			case 1:
				cardGroup.gameObject.SetActive(true);
				cardTxt.text = data.cardId;
				passwordTxt.text = data.cardPassword;
				// With the card group shown, the message sits higher (y 140); without it, the
				// message moves down to y 40. Other types leave the layout unchanged.
				contentTxt.gameObject.transform.localPosition = new Vector3(-140,140,-2);
				break;
			case 2:
				cardGroup.gameObject.SetActive(false);
				contentTxt.gameObject.transform.localPosition = new Vector3(-140,40,-2);
				break;
		}
	}
	
	
	// 关闭
	public void closeView() {		
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(this.gameObject, "exchangeCenter/exchangeHistoryView");
	}
}
