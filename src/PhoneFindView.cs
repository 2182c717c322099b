/*
 * Runs password recovery by phone. The player enters a number, requests a verification code, then
 * types a new password twice, and the entries are checked locally before the reset request goes to
 * the loader. The code from the sendCode reply is kept in backSendCode and is accepted only while
 * it belongs to the number currently typed. After each code request, the request button is
 * disabled and greyed for 5 seconds.
 */
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;

public class PhoneFindView : MonoBehaviour
{
	public UIInput phoneFindNumInput;
	public UIInput phoneFindPasswordInput;
	public UIInput phoneFindAgainPasswordInput;
	public UIInput phoneFindVerPasswordInput;
	public GameObject verLabelItem;
	public UILabel verNameLabel;
	public UILabel verLineLabel;
	
	/// <summary>
	/// Null until a code reply arrives whose phone matches the input, so until then every entered
	/// code fails the check.
	/// </summary>
	string backSendCode;
	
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
		LoaderManager.Instance.Message.RemoveListener ("?m=boyaalogin&p=gateway&cmd=sendCode", onBackGotCode);
		CancelInvoke ("verLabelItemChange");
		
		phoneFindNumInput = null;
		phoneFindPasswordInput = null;
		phoneFindAgainPasswordInput = null;
		phoneFindVerPasswordInput = null;
		verLabelItem = null;
		verNameLabel = null;
		verLineLabel = null;
	}

	public void show ()
	{
		NGUITools.SetActive(this.gameObject, true);
		phoneFindNumInput.defaultText = "请输入手机号码";
		phoneFindPasswordInput.defaultText  = "请输入密码";
		phoneFindAgainPasswordInput.defaultText = "请输入确认密码";
		phoneFindVerPasswordInput.defaultText = "请输入验证码";
		
		// Scaling from zero to one over 0.2 seconds makes the panel pop in; the completion
		// callback does nothing.
		this.transform.localScale = Vector3.zero;
		TweenScale ts = TweenScale.Begin (this.gameObject, 0.2f, Vector3.one);
		ts.eventReceiver = this.gameObject;
		ts.callWhenFinished = "tweenScaleShowComplete";
	}
	
	public void hide ()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	
	void onPhoneFLogin ()
	{
		// Checks run in order: matching passwords (two empty fields pass), phone format, no empty
		// field, then the code. Each failure shows a tip and stops, and all but the empty-field
		// check also clear the offending fields.
		if (!string.Equals(phoneFindPasswordInput.text, phoneFindAgainPasswordInput.text)) {
			DebugUtils.Log ("the password is not the same");
			UIManager.ShowSystemTips("两次输入的密码不一致，请重新输入密码", UIManager.SystemTipType.CommonType, 2f);
			phoneFindPasswordInput.text = string.Empty;
			phoneFindAgainPasswordInput.text = string.Empty;
			return;
		}
		
		if (!IsMobilePhone (phoneFindNumInput.text)) {
			DebugUtils.Log ("error phone number");
			UIManager.ShowSystemTips("手机号码有误，请重新输入", UIManager.SystemTipType.CommonType, 2f);
			phoneFindNumInput.text = string.Empty;
			return;
		}
		
		if (string.IsNullOrEmpty (phoneFindNumInput.text)
			|| string.IsNullOrEmpty (phoneFindPasswordInput.text)
			|| string.IsNullOrEmpty (phoneFindAgainPasswordInput.text)
			|| string.IsNullOrEmpty (phoneFindVerPasswordInput.text)) {
			DebugUtils.Log ("input you phone infomation");
			UIManager.ShowSystemTips("信息不全，请认真核查", UIManager.SystemTipType.CommonType, 2f);
			return;
		}
		
		if (!string.Equals (phoneFindVerPasswordInput.text, backSendCode)) {
			DebugUtils.Log ("write the right code");
			UIManager.ShowSystemTips("请输入验证码", UIManager.SystemTipType.CommonType, 2f);
			phoneFindVerPasswordInput.text = string.Empty;
			return;
		}
		
		// A subscribed LoginItemView destroys its frame on this true clear message, and then the
		// reset request is sent with the number, the code and the new password.
		UIManager.Instance.Message.Boardcast("login_clear_view", true);
		LoaderManager.Instance.PhpCaller.CallPhoneFind (phoneFindNumInput.text, phoneFindVerPasswordInput.text, phoneFindPasswordInput.text);
	}
	
	void onClickVer() {
		//点击获取验证码
		if (!IsMobilePhone (phoneFindNumInput.text)) {
			DebugUtils.Log ("error phone number");
			UIManager.ShowSystemTips("手机号码有误，请重新输入", UIManager.SystemTipType.CommonType, 2f);
			return;
		}
		
		// The button stays disabled for 5 seconds, after which verLabelItemChange restores its
		// collider and a light tint.
		verLabelItem.GetComponent<BoxCollider>().enabled = false;
		verNameLabel.color = verLineLabel.color = Color.gray;
		Invoke ("verLabelItemChange", 5.0f);
		
		// The handler is removed before it is added again, so a second click does not register it
		// twice.
		LoaderManager.RemoveListener("?m=boyaalogin&p=gateway&cmd=sendCode",onBackGotCode);
		LoaderManager.RegistListener("?m=boyaalogin&p=gateway&cmd=sendCode",onBackGotCode);
		LoaderManager.Instance.PhpCaller.CallPhoneSendCode(phoneFindNumInput.text);
	}
	
	void OnPhoneFInputNum (string content)
	{
		SoundEffect.PlayBtnEffect();
		if (string.Equals (content, "请输入手机号码") || string.IsNullOrEmpty (content))
			return;
		// The placeholder text and empty input are left alone; otherwise every whitespace
		// character is stripped, e.g. "138 0013" becomes "1380013".
		content = System.Text.RegularExpressions.Regex.Replace (content, @"\s", string.Empty);
		phoneFindNumInput.text = content;
	}
	
	void OnPhoneFInputPassword (string content)
	{
		SoundEffect.PlayBtnEffect();
		if (string.Equals (content, "请输入密码") || string.IsNullOrEmpty (content))
			return;
		content = System.Text.RegularExpressions.Regex.Replace (content, @"\s", string.Empty);
		phoneFindPasswordInput.text = content;
	}
	
	void OnPhoneFInputPasswordAgain (string content)
	{
		SoundEffect.PlayBtnEffect();
		if (string.Equals (content, "请输入确认密码") || string.IsNullOrEmpty (content))
			return;
		content = System.Text.RegularExpressions.Regex.Replace (content, @"\s", string.Empty);
		phoneFindAgainPasswordInput.text = content;
	}
	
	void OnPhoneFInputVer (string content)
	{
		SoundEffect.PlayBtnEffect();
		if (string.Equals (content, "请输入验证码") || string.IsNullOrEmpty (content))
			return;
		content = System.Text.RegularExpressions.Regex.Replace (content, @"\s", string.Empty);
		phoneFindVerPasswordInput.text = content;
	}
	
	void tweenScaleShowComplete ()
	{
		
	}
	
	public bool IsMobilePhone (string input)
	{
		// Accepts exactly eleven digits starting with 1, e.g. "13800138000"; spaces, a leading +
		// or a twelfth digit fail.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex ("^1\\d{10}$");
        return regex.IsMatch(input);
	}
	
	void onBackGotCode(IEventData<string> e)
	{
		// The listener is removed on the first reply. The code is kept only if its phone equals
		// the number now in the input, so a reply for an earlier number is ignored.
		LoaderManager.RemoveListener("?m=boyaalogin&p=gateway&cmd=sendCode",onBackGotCode);
		EventData<string, LoginPhoneCode> data = (EventData<string, LoginPhoneCode>)e;
		string phoneCode = data.Data.code;
		string phoneNumber = data.Data.phone;
		if (string.Equals (phoneFindNumInput.text, phoneNumber)) {
			backSendCode = phoneCode;	
		}
	}
	
	void verLabelItemChange ()
	{
		verLabelItem.GetComponent<BoxCollider>().enabled = true;
		verNameLabel.color = verLineLabel.color = new Color (0.875f, 0.875f, 1.0f);
	}
}
