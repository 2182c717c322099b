using UnityEngine;

/// <summary>
/// Dialog shown when the balance cannot cover an item, with a way back to the center.
/// </summary>
public class ExchangeFailView : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// 关闭
	public void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(this.gameObject, "exchangeCenter/exchangeFailView");
	}
	
	/// <summary>
	/// 更多方式
	/// </summary>
	public void onMoreByCoinClick(){
		
		// 调整到获取孔雀币界面
		ExchangeCenterView exchangeCenterView = UIManager.Instance.CreateUI<ExchangeCenterView>("exchangeCenter/exchangeCenterView", transform.parent, true, UIManager.UILayer.LayerWindow, false);	
		// Tab 4 is the rules tab of ExchangeCenterView.
		exchangeCenterView.setBoxView(4);
		closeView();
	}
	
}
