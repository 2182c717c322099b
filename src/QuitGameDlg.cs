/*
 * Dialog that shows a given message; submit broadcasts -1 on "enter_room_model" and closes the
 * dialog, while cancel quits the application.
 */
using UnityEngine;

public class QuitGameDlg : MonoBehaviour {

	public UILabel TxtContent;
 
	public void SetContext(string message) {
		TxtContent.text = message;
	}

	void onClickSubmit() {
		UIManager.Instance.Message.Boardcast<int>("enter_room_model", -1);
		onClickClose();
	}

	void onClickCancel() {
		Application.Quit();
	}

	void onClickClose() {
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "systemDlg/QuitGameDlg");
	}
}
