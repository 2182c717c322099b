/*
 * Handles phone login: it takes an account and password and switches to the register or
 * find-password panel by broadcasting "login_change_view". On login it broadcasts
 * "login_clear_view" before handing the credentials to the loader.
 */
using UnityEngine;
using Elvevex.Events;

public class PhoneLoginView : MonoBehaviour
{
	public UIInput phoneNumInput;
	public UIInput phonePasswordInput;
	public GameObject button_regist_login_GO;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void Destroy ()
	{
		phoneNumInput = null;
		phonePasswordInput = null;
	}

	public void show ()
	{
		NGUITools.SetActive(this.gameObject, true);
		phoneNumInput.defaultText = "请输入手机号码/旧云帆账号";
		phonePasswordInput.defaultText = "请输入密码";
		
		this.transform.localScale = Vector3.zero;
		TweenScale ts = TweenScale.Begin (this.gameObject, 0.2f, Vector3.one);
		ts.eventReceiver = this.gameObject;
		ts.callWhenFinished = "tweenScaleShowComplete";
	}
	
	public void hide ()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	void onPhoneRegist ()
	{
		LoginChangeViewData data;
		data = new LoginChangeViewData ();
		data.showLogin = LoginItemView.SHOW_LOGIN.PHONE_REGIST;
		// LoginItemView.onChangeView picks this up and calls show, which hides this panel and
		// shows the register one.
		UIManager.Instance.Message.Boardcast<LoginChangeViewData>("login_change_view", data);
	}
	
	void onPhoneLogin ()
	{
		// Only emptiness is checked here; unlike the find-password panel there is no phone-format
		// check, so the account field need not be an eleven-digit number.
		if (string.IsNullOrEmpty (phoneNumInput.text) || string.IsNullOrEmpty (phonePasswordInput.text)) {
			DebugUtils.Log ("input you elvevex infomation");
			UIManager.ShowSystemTips("信息不全，请认真核查", UIManager.SystemTipType.CommonType, 2f);
			return;
		}
		
		UIManager.Instance.Message.Boardcast("login_clear_view", true);
		LoaderManager.Instance.PhpCaller.CallPhoneLogin (phoneNumInput.text, phonePasswordInput.text);
	}
	
	void onForgetPassword ()
	{
		// hide runs before the broadcast, and LoginItemView.show then hides the last panel again,
		// which is this one.
		hide();
		LoginChangeViewData data;
		data = new LoginChangeViewData ();
		data.showLogin = LoginItemView.SHOW_LOGIN.PHONE_FIND_PASSWORD;
		if (!string.IsNullOrEmpty (phoneNumInput.text)) {
			// parm1 carries the typed number only when one was entered; LoginItemView.onChangeView
			// reads just showLogin.
			data.parm1 = phoneNumInput.text;
		}
		UIManager.Instance.Message.Boardcast<LoginChangeViewData>("login_change_view", data);
	}
	
	void OnPhoneInputNum (string content)
	{
		SoundEffect.PlayBtnEffect();
		if (string.Equals (content, "请输入手机号码/旧云帆账号")
			|| string.IsNullOrEmpty (content))
			return;
		// Skips the placeholder text and empty input, then strips all whitespace, so an account
		// typed with spaces is stored without them.
		content = System.Text.RegularExpressions.Regex.Replace (content, @"\s", string.Empty);
		phoneNumInput.text = content;
	}
	
	void OnPhoneInputPassword (string content)
	{
		SoundEffect.PlayBtnEffect();
		if (string.Equals (content, "请输入密码") || string.IsNullOrEmpty (content))
			return;
		content = System.Text.RegularExpressions.Regex.Replace (content, @"\s", string.Empty);
		phonePasswordInput.text = content;
	}
	
	void tweenScaleShowComplete ()
	{
		
	}
	
	public bool IsMobilePhone (string input)
	{
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex ("^1\\d{10}$");
        return regex.IsMatch(input);
	}
}
