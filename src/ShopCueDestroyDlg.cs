/*
 * Confirmation dialog for recycling an owned cue, showing its name and recycle price. Confirm
 * sends one recycle request for the cue's oid, guarded by `isCalling`. A shop offer that is not a
 * `CueGoodsOwned` makes it do nothing. The reply closes the dialog.
 */
using UnityEngine;

public class ShopCueDestroyDlg : MonoBehaviour {
	public UILabel nameTxt;
    public UILabel priceTxt;
	CueGoods _cue;

	bool isCalling = false;
	UIManager uiManager;
	
	void Awake() {
		uiManager = UIManager.Instance;
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		LoaderManager.RemoveListener("?m=props&p=action&cmd=recyclableCue", onShopRecycleHandler);
	}

	public void SetContext(CueGoods cue) {
		_cue = cue;
		nameTxt.text = cue.name;
        priceTxt.text = cue.recyclePrice.ToString();
	}
	
	void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		// Uses the lowercase "shop/" path, the same string CueShopItem passes when creating this
		// dialog.
		UIManager.Instance.CloseAndDispose(gameObject, "shop/ShopCueDestroyDlg");
	}

	void clickBuy() {
		// Only owned cues carry the oid needed by the recycle request.
		CueGoodsOwned cue = _cue as CueGoodsOwned;
		if (cue == null) {
			return ;
		}
		if(!isCalling){
			isCalling=true;
			LoaderManager.RegistListener("?m=props&p=action&cmd=recyclableCue", onShopRecycleHandler);
			LoaderManager.Instance.PhpCaller.CallShopRecycle(cue.oid);
		}
	}

	void onShopRecycleHandler(Elvevex.Events.IEventData<string> e){
		LoaderManager.RemoveListener("?m=props&p=action&cmd=recyclableCue", onShopRecycleHandler);
		isCalling=false;
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "shop/ShopCueDestroyDlg");
	}
}
