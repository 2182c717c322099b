/*
 * Confirmation dialog for buying a shop cue with chips. It shows the cue's name and price. On
 * confirm it registers for the buy reply and sends one buy request for the cue's pnid, with
 * `isCalling` guarding against repeats. Any reply closes the dialog.
 */
using UnityEngine;

public class ShopBuyComfirmDlg : MonoBehaviour {
	public UILabel nameTxt;
	public UILabel priceTxt;
	CueGoods _cue;

	bool isCalling = false;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDestroy() {
		// Removes the buy listener in case the dialog is destroyed before the reply arrives.
		LoaderManager.RemoveListener("?m=props&p=action&cmd=buyCue", onShopBuyHandler);
	}
	
	public void SetContext(CueGoods cue) {
		_cue = cue;
		nameTxt.text = cue.name;
		priceTxt.text = cue.price.ToString();
	}
	
	void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopBuyConfirmDlg");
	}

	void clickBuy() {
		if(!isCalling){
			isCalling=true;
			LoaderManager.RegistListener ("?m=props&p=action&cmd=buyCue", onShopBuyHandler);
			LoaderManager.Instance.PhpCaller.CallShopBuy (_cue.pnid);
		}
	}

	void onShopBuyHandler(Elvevex.Events.IEventData<string> e){
		LoaderManager.RemoveListener("?m=props&p=action&cmd=buyCue", onShopBuyHandler);
		isCalling=false;
		UIManager.Instance.RemovePop();
		// The path must match the one used when CueShopItem created this dialog.
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopBuyConfirmDlg");
	}

}
