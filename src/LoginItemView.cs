/*
 * Switches a login frame among three phone panels (login, register, find password) and sets a
 * matching title. It changes panel on "login_change_view" messages and removes itself on a true
 * "login_clear_view" message. The listeners are added in showFace and removed on destroy or clear,
 * so showFace must run before messages can reach it.
 */
using UnityEngine;
using Elvevex.Events;

public class LoginItemView : MonoBehaviour
{
	//控制关闭当前登录视图按钮
	public GameObject closeBtn;
	//当前登录标题
	public UILabel titleLabel;
	
	public PhoneLoginView phoneLoginView;
	public PhoneRegistView phoneRegistView;
	public PhoneFindView phoneFindView;
	
	public enum SHOW_LOGIN
	{
		PHONE_LOGIN = 0,
		PHONE_FIND_PASSWORD = 1,
		PHONE_REGIST = 2,
	}
	
	/// <summary>
	/// Starts at PHONE_LOGIN, the enum's zero value, so the first allHide hides the login panel.
	/// </summary>
	private SHOW_LOGIN lastShowLogin;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnDestroy ()
	{
		Destroy ();
	}
	
	void Destroy ()
	{
		UIManager.Instance.Message.RemoveListener ("login_change_view", onChangeView);
		UIManager.Instance.Message.RemoveListener ("login_clear_view", onClearView);
	}
	
	public void showFace ()
	{
		UIManager.Instance.Message.AddListener ("login_change_view", onChangeView);
		UIManager.Instance.Message.AddListener ("login_clear_view", onClearView);
	}
	
	public void show (SHOW_LOGIN showLogin)
	{
		allHide ();
		// The close button is hidden on the login panel and shown on the other two, where onClose
		// returns to login instead of closing the frame.
		aboutCloseBtn (showLogin);
		string showTitle = string.Empty;
		if (showLogin == SHOW_LOGIN.PHONE_LOGIN) {
			showTitle = "账号登陆";
			phoneLoginView.show ();
		}
		else if (showLogin == SHOW_LOGIN.PHONE_REGIST) {
			showTitle = "账号注册";
			phoneRegistView.show ();
		}
		else if (showLogin == SHOW_LOGIN.PHONE_FIND_PASSWORD) {
			showTitle = "找回密码";
			phoneFindView.show ();
		}
		titleLabel.text = showTitle;
		lastShowLogin = showLogin;
	}
	
	void onClose ()
	{
		if(lastShowLogin == SHOW_LOGIN.PHONE_LOGIN){
			UIManager.Instance.CloseAndDispose("loginView/LoginItemView");	
		}else{
			show(SHOW_LOGIN.PHONE_LOGIN);	
		}
	}
	
	void allHide ()
	{
		if (lastShowLogin == SHOW_LOGIN.PHONE_LOGIN) {
			phoneLoginView.hide ();
		} else if (lastShowLogin == SHOW_LOGIN.PHONE_REGIST) {
			phoneRegistView.hide ();
		} else if (lastShowLogin == SHOW_LOGIN.PHONE_FIND_PASSWORD) {
			phoneFindView.hide ();
		} else {
			phoneLoginView.hide ();
			phoneRegistView.hide ();
			phoneFindView.hide ();
		}
	}
	
	void aboutCloseBtn (SHOW_LOGIN showLogin)
	{
		if (showLogin == SHOW_LOGIN.PHONE_LOGIN) {
			NGUITools.SetActive (closeBtn, false);
		} else {
			NGUITools.SetActive (closeBtn, true);
		}
	}
	
	void onChangeView (IEventData<string> e)
	{
		EventData<string, LoginChangeViewData> data = (EventData<string,LoginChangeViewData>)e;
		LoginChangeViewData changeData = data.Data;
		SHOW_LOGIN showLogin = changeData.showLogin;
		show (showLogin);	
	}
	
	void onClearView (IEventData<string> e)
	{
		EventData<string,bool> data = (EventData<string,bool>)e;
		bool closeAll = data.Data;
		// A false value is ignored; true unsubscribes both listeners before deactivating and
		// destroying the frame.
		if (closeAll) {	
			UIManager.Instance.Message.RemoveListener ("login_change_view", onChangeView);
			UIManager.Instance.Message.RemoveListener ("login_clear_view", onClearView);
			
			NGUITools.SetActive(gameObject,false);
			NGUITools.Destroy(gameObject);
			
		}
	}
}
