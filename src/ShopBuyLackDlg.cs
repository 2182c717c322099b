/*
 * Tells the player they lack chips for a cue, showing its name and price. Its buy button
 * broadcasts "shop tab to chip" so ShopView switches to the chip tab, then closes the dialog.
 */
using UnityEngine;

public class ShopBuyLackDlg : MonoBehaviour {
	public UILabel nameTxt;
	public UILabel chipTxt;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetContext(CueGoods cue) {
		nameTxt.text = cue.name;
		chipTxt.text = cue.price + string.Empty;
	}
	
	void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopBuyLackDlg");
	}
	
	void clickBuy() {
	    UIManager.Instance.Message.Boardcast("shop tab to chip");
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopBuyLackDlg");
	}
}
