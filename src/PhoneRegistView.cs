/*
 * Runs the phone number registration panel. show scales the panel in and schedules the code
 * button's unlock again if it is still locked; hide deactivates the panel and cancels that unlock.
 * Asking for a code checks the number, locks the button for six seconds and listens once for the
 * server reply, keeping the returned code only if its phone matches the current input. Registering
 * checks the inputs in a fixed order and, if the typed code equals the stored one, clears the
 * login view and sends the register call. The input handlers drop placeholder text and strip
 * whitespace.
 */
using Elvevex;
using Elvevex.Events;
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class PhoneRegistView : MonoBehaviour
{	
	public UIInput phoneRegistNumInput;
	public UIInput phoneRegistPasswordInput;
	public UIInput phoneRegistAgainPasswordInput;
	public UIInput phoneRegistVerPasswordInput;
	
	public GameObject verLabelItem;
	public UILabel verNameLabel;
	public UILabel verLineLabel;
	/// <summary>
	/// Holds the code the server returned for the current number. It stays null until a reply
	/// arrives, so registering before then fails the code check.
	/// </summary>
	private string backSendCode;

	private void Start () 
	{	
	}
	
	private void Update () {}

	private void Destroy()
	{
		LoaderManager.RemoveListener("?m=boyaalogin&p=gateway&cmd=sendCode", onBackGotCode);
		
		CancelInvoke("verLabelItemChange");
		phoneRegistNumInput = null;
		phoneRegistPasswordInput = null;
		phoneRegistAgainPasswordInput = null;
		phoneRegistVerPasswordInput = null;
		verLabelItem = null;
		verNameLabel = null;
		verLineLabel = null;
	}

	public void show()
	{
		NGUITools.SetActive(gameObject, true);
		phoneRegistNumInput.defaultText = "请输入手机号码";
		phoneRegistPasswordInput.defaultText = "请输入密码";
		phoneRegistAgainPasswordInput.defaultText = "请输入确认密码";
		phoneRegistVerPasswordInput.defaultText = "请输入验证码";
		transform.localScale = Vector3.zero;
		TweenScale tween = TweenScale.Begin(gameObject,0.2f,Vector3.one);
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "tweenScaleShowComplete";
		// A disabled collider means the button is still locked from an earlier request, so the
		// unlock is scheduled again; hide cancels any pending unlock.
		if(!verLabelItem.GetComponent<BoxCollider>().enabled)
		{
			Invoke("verLabelItemChange",6.0f);
		}
	}
	
	public void hide()
	{
		NGUITools.SetActive(gameObject, false);
		CancelInvoke("verLabelItemChange");
	}
	
	//点击注册按钮
	private void onPhoneRegistLogin()
	{		
		// The checks run in this order, so a password mismatch is reported before a bad number.
		// Two empty passwords count as equal and pass here; the empty-field check below catches
		// them.
		if(!String.Equals(phoneRegistPasswordInput.text, phoneRegistAgainPasswordInput.text))
		{
			//两次密码不一致
			DebugUtils.Log("the password is not the same");
			UIManager.ShowSystemTips("两次输入的密码不一致，请重新输入密码", UIManager.SystemTipType.CommonType, 2);
			phoneRegistPasswordInput.text = string.Empty;
			phoneRegistAgainPasswordInput.text = string.Empty;
			return;
		}
		if(!IsMobilePhone(phoneRegistNumInput.text))
		{
			//输入的手机号码有误
			DebugUtils.Log("error phone number");
			UIManager.ShowSystemTips("手机号码有误，请重新输入", UIManager.SystemTipType.CommonType, 2);
			phoneRegistNumInput.text = string.Empty;
			return;
		}
		// IsMobilePhone has already required 11 digits, so the number cannot be empty here; this
		// check catches a missing password or code.
		if(string.IsNullOrEmpty(phoneRegistNumInput.text) || 
		   string.IsNullOrEmpty(phoneRegistPasswordInput.text) || 
		   string.IsNullOrEmpty(phoneRegistAgainPasswordInput.text) || 
		   string.IsNullOrEmpty(phoneRegistVerPasswordInput.text))
		{
			//信息不全
			DebugUtils.Log("input you phone infomation");
			UIManager.ShowSystemTips("信息不全，请认真核查", UIManager.SystemTipType.CommonType, 2);
			return;
		}
		
		// An empty code is caught above, so this compares a typed code with the one the server
		// returned for this same number.
		if(!String.Equals(phoneRegistVerPasswordInput.text,backSendCode))
		{
			DebugUtils.Log("write the right code");
			UIManager.ShowSystemTips("请输入验证码", UIManager.SystemTipType.CommonType, 2);
			phoneRegistVerPasswordInput.text = string.Empty;
			return;
		}
		// The login_clear_view broadcast goes out before the register request is sent.
		UIManager.Instance.Message.Boardcast<bool>("login_clear_view", true);
		LoaderManager.Instance.PhpCaller.CallPhoneRegister(phoneRegistNumInput.text, phoneRegistVerPasswordInput.text, phoneRegistPasswordInput.text);
	}
	//点击获取验证码
	private void onClickVer()
	{
		SoundEffect.PlayBtnEffect();
		if(!IsMobilePhone(phoneRegistNumInput.text))
		{
			//输入的手机号码有误
			DebugUtils.Log("error phone number");
			UIManager.ShowSystemTips("请输入验证码", UIManager.SystemTipType.CommonType, 2);
			phoneRegistNumInput.text = string.Empty;
			return;
		}
		
		// Disabling the collider blocks repeat requests; verLabelItemChange turns it back on and
		// restores the label colour after six seconds.
		verLabelItem.GetComponent<BoxCollider>().enabled = false;
		verLineLabel.color=verNameLabel.color = Color.gray;
		Invoke("verLabelItemChange",6.0f);
		
		
		// Removing before adding keeps a single listener when the button is pressed again while a
		// reply is still pending.
		LoaderManager.RemoveListener("?m=boyaalogin&p=gateway&cmd=sendCode", onBackGotCode);
		LoaderManager.RegistListener("?m=boyaalogin&p=gateway&cmd=sendCode", onBackGotCode);
		LoaderManager.Instance.PhpCaller.CallPhoneSendCode(phoneRegistNumInput.text);
	}	
	
	private void OnPhoneReInputNum(string content)
	{
		SoundEffect.PlayBtnEffect();
		// Placeholder text and empty input are ignored. Otherwise all whitespace is removed, so
		// "138 0000 0000" becomes "13800000000"; the other three handlers work the same way.
		if(string.Equals(content, "请输入手机号码") || string.IsNullOrEmpty(content)){return;}
        content = Regex.Replace(content, @"\s", string.Empty);
		phoneRegistNumInput.text = content;
	}
	private void OnPhoneReInputPassword(string content)
	{
		SoundEffect.PlayBtnEffect();
		if(string.Equals(content, "请输入密码") || string.IsNullOrEmpty(content)){return;}
		content = Regex.Replace(content, @"\s", string.Empty);
		phoneRegistPasswordInput.text = content;
	}
	private void OnPhoneReInputPasswordAgain(string content)
	{
		SoundEffect.PlayBtnEffect();
		if(string.Equals(content, "请输入确认密码") || string.IsNullOrEmpty(content)){return;}
		content = Regex.Replace(content, @"\s", string.Empty);
		phoneRegistAgainPasswordInput.text = content;
	}
	private void OnPhoneReInputVer(string content)
	{
		SoundEffect.PlayBtnEffect();
        if (string.Equals(content, "请输入验证码") || string.IsNullOrEmpty(content)) { return; }
		content=Regex.Replace(content, @"\s", string.Empty);
		phoneRegistVerPasswordInput.text = content;
	}
	private void tweenScaleShowComplete()
	{
	}
	
	public bool IsMobilePhone(string input)
	{	
		// Accepts exactly 11 digits that start with 1. "13800000000" matches; a leading +, inner
		// spaces or only 10 digits do not.
		Regex regex = new Regex("^1\\d{10}$");
		return regex.IsMatch(input);
	}
	
	private void onBackGotCode(IEventData<string> e)
	{
		// The listener removes itself, so only the first reply after a request is handled.
		LoaderManager.RemoveListener("?m=boyaalogin&p=gateway&cmd=sendCode", onBackGotCode);
		EventData<string,LoginPhoneCode> eData = e as EventData<string, LoginPhoneCode>;
		string code = eData.Data.code;
		string phone = eData.Data.phone;
		// A reply for a number the user has since changed is dropped, so a code is never stored
		// against a different number.
		if(String.Equals(phoneRegistNumInput.text,phone)){
			backSendCode = code;
		}
	}
	
	private void verLabelItemChange()
	{
		verLabelItem.GetComponent<BoxCollider>().enabled = true;
		verLineLabel.color=verNameLabel.color = new Color(0.875f,0.875f,1,1);
	}
}
