/*
 * Quit dialog: submit broadcasts "enter_room_model" and closes; cancel quits the application.
 */
using UnityEngine;

public class ExchangeQuitGameView : MonoBehaviour {
	

	// Use this for initialization
	public ExchangeQuitGameView () {		
	}
	public void SetContext () {
	}
	
	
	private void onClickSubmit()
	{
		UIManager.Instance.Message.Boardcast("enter_room_model");
		onClickClose();
	}
	
	private void onClickCancel()
	{
		// 用户退出
		Application.Quit();	
		
	}
	
	
	// 关闭
	private void onClickClose(){
		
		UIManager.Instance.RemovePop();
		// Disposed under the QuitGame/QuitGameView key, not an exchangeCenter one.
		UIManager.Instance.CloseAndDispose(this.gameObject, "QuitGame/QuitGameView");
	}
	
	
}
