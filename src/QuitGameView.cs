/*
 * Quit prompt: submit broadcasts enter_room_model and closes the prompt, cancel quits the
 * application, and SetContext shows an ad when AdQuite is set.
 */
using UnityEngine;
using Elvevex.Events;
using data;

public class QuitGameView : MonoBehaviour {
  
	public void SetContext() {

		if (AppController.Instance.XData.AdQuite) {
			ExtendInterface.ShowSingleAdDialog();
		}
	}
	
	private void onClickSubmit() {

		UIManager.Instance.Message.Boardcast("enter_room_model");
		onClickClose ();
	}

	private void onClickCancel() {
		Application.Quit();
	}

	private void onClickClose() {
		
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "QuitGame/QuitGameView");
	}
	
}
