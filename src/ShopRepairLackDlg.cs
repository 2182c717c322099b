using UnityEngine;

/// <summary>
/// Shown when the player lacks chips to repair; it offers the same jump to the chip shop as the buy
/// shortfall dialog.
/// </summary>
public class ShopRepairLackDlg : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopRepairLackDlg");
	}
	
	/// <summary>
	/// The "shop tab to chip" event is handled by ShopView, which switches to tab 1.
	/// </summary>
	void clickBuy() {
		UIManager.Instance.Message.Boardcast("shop tab to chip");
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopRepairLackDlg");
	}
}
