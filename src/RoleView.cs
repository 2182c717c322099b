/*
 * Shows the game rules fetched from the server. Start registers for the rules reply and requests
 * it, and the handler puts the returned string into TxtContext. Every enable scrolls back to the
 * top.
 */
using UnityEngine;
using Elvevex.Events;
using data;

public class RoleView : MonoBehaviour {

	public UILabel TxtContext;						// 帮助文本对象
	public UIScrollBar scrollBar;

	private void Start () {

		LoaderManager.RegistListener("?m=notification&p=gateway&cmd=rules", onRolesHandler);
		SetContext();
	}

	private void OnEnable () {
		scrollBar.scrollValue = 0f;
	}
	
	private void onRolesHandler(IEventData<string> data) {

		EventData<string, string> e = (EventData<string, string>)data;
		TxtContext.text = e.Data;
	}
	
	private void SetContext() {
		LoaderManager.Instance.PhpCaller.CallGameRoles();
	}

	private void OnDestroy() {

		LoaderManager.RemoveListener("?m=notification&p=gateway&cmd=rules", onRolesHandler);
	}
}
