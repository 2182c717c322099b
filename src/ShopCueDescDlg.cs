using UnityEngine;

/// <summary>
/// Static help dialog for cues; it only closes.
/// </summary>
public class ShopCueDescDlg : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopCueDescDlg");
	}
}
