/*
 * Drives the startup login screen. With no network, Awake goes straight to the offline scene;
 * otherwise it registers loader, socket and UI listeners, starts the rotating hints and begins a
 * login based on the cached last login type. Each finished loader step and the server login result
 * add weights to progress, and once it reaches 100, createGameView is scheduled; it checks the
 * client version and either loads scene 1 or shows the update dialog. A stand-alone button appears
 * after 10 seconds as an offline way out. OnDestroy cancels the pending invokes and removes the
 * listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Elvevex;
using Elvevex.Events;
using Elvevex.Net;
/// <summary>
/// 游戏加载组件类
/// </summary>
public class LoginView : MonoBehaviour
{
	public GameObject ObjLoading;

    public GameObject ObjStandAlone;

    public Transform Turn_1;
	
	public Transform Turn_3;

	public Transform Turn_4;

    public UILabel lbProgress;
	
	public UILabel lbHintTxt;

	public UISprite blueLight;
	
	private LoginItemView loginItemView;
	
	/// <summary>
	/// Percentage shown in lbProgress, raised by the step weights in OnLoadHandler and
	/// OnLoginServer and clamped to 100 in showProgress.
	/// </summary>
	private float	progress;
	
	RandomHintStr	hintStr;
	
    void Awake()
	{
		// Without a network connection the view leaves at once for scene 3, registering no
		// listeners and starting no hints.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			DebugUtils.Log("NotReachable", null);
			gotoOffLineHall();
			return;
		}
		
		// Offers the offline option if loading has not finished within 10 seconds.
		Invoke("showStandAloneBtn", 10);
		LoaderManager.RegistListener("?m=member&p=login", OnLoadHandler);
		LoaderManager.RegistListener("?m=scenes&p=gateway&cmd=lobby", OnLoadHandler);
		LoaderManager.RegistListener("data/cue_{0}.assetbundle", OnLoadHandler);
		LoaderManager.RegistListener("data/CueSprite_{0}.assetbundle", OnLoadHandler);
		LoaderManager.RegistListener("data/CueIcon_{0}.assetbundle", OnLoadHandler);
		LoaderManager.RegistListener("?m=props&p=action&cmd=getUserCue", OnLoadHandler);
		LoaderManager.RegistListener("data/tasks_{0}.assetbundle", OnLoadHandler);//任务数据加载
		LoaderManager.RegistListener("?m=task&p=action&cmd=taskData", OnLoadHandler);//任务数据加载
		SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Login_Result, OnLoginServer);
		UIManager.RegistListener("app_get_device_info", OnUIEventHandler);
		UIManager.RegistListener("login_sso_success", OnUIEventHandler);
		UIManager.RegistListener("login_god_success", OnUIEventHandler);
		UIManager.RegistListener("godsdk_no_login", OnUIEventHandler);
		UIManager.RegistListener("login_phone_fail", OnUIEventHandler);
		UIManager.RegistListener("login_phone_success", OnUIEventHandler);

		//启动提示
		hintStr=new RandomHintStr();
		startHint();

		// Auto-login happens only when no player exists yet. An empty or unknown cached type falls
		// back to godsdk, and phone logins first try the cached credentials.
		if(AppController.Instance.Player == null)
		{
			string login_type = PlayerCache.LastLogin;			
			if(string.IsNullOrEmpty(login_type))
			{
				login_type = LoginType.godsdk.ToString();
			}
			
			LoginType lastLogin = LoginType.godsdk;
			// Enum.IsDefined guards Enum.Parse, which would throw on a name that is not a
			// LoginType member.
			if(Enum.IsDefined(typeof(LoginType), login_type))
			{
				lastLogin = (LoginType)Enum.Parse(typeof(LoginType), login_type);
			}
			
			if(lastLogin != LoginType.phone)
			{
				StartLogin(lastLogin);
			}
			else
			{
				loginPhone(true);
			}
		}
		
		//这里关掉按钮
		NGUITools.SetActive(ObjStandAlone, false);
	}
	
    // Update is called once per frame
    void Update()
    {
        Turn_1.Rotate(0, 0, Time.deltaTime * (-100));
        Turn_3.Rotate(0, 0, Time.deltaTime * (-100));
		Turn_4.Rotate(0, 0, Time.deltaTime * (100));
    }

    void OnLoadHandler(IEventData<string> data)
    {
        // The step weights add up to 91, and the server login adds 20, for 111 in total.
        // showProgress caps this at 100; the total passes 100 only with the last step's report.
        switch ((string)data.EventKey)
        {
            case "?m=member&p=login":
				// The new-player check runs on the member login response, before progress
				// advances.
				checkIsNewer();
                progress += 11;
				
                break;
            case "?m=scenes&p=gateway&cmd=lobby":
                progress += 12;
                break;
            case "data/cue_{0}.assetbundle":
                progress += 13;
                break;
            case "data/CueSprite_{0}.assetbundle":
                progress += 14;
                break;
            case "data/CueIcon_{0}.assetbundle":
                progress += 15;
                break;
            case "?m=props&p=action&cmd=getUserCue":
                progress += 16;
                break;
            case "data/tasks_{0}.assetbundle":
                 progress += 5;
                break;
            case "?m=task&p=action&cmd=taskData":
                 progress += 5;
                break;
        }
		
        showProgress();
        // Each key is unregistered after its first report, so a later report of the same key adds
        // nothing more.
        LoaderManager.Instance.Message.RemoveListener((string)data.EventKey, OnLoadHandler);
    }

    void OnLoginServer(IEventData<CmdServer> data)
    {
        // The server login weight of 20 is what lifts the step total of 91 past 100.
        progress += 20;
        showProgress();
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Login_Result, OnLoginServer);
    }
	
	/// <summary>
	/// Loops without end: over 0.5 s the light grows by 1.7x (a scale of 1 becomes 1.7) while
	/// fading to alpha 0.6, then over 0.5 s it returns to its first scale and alpha 0, then a new
	/// copy of the coroutine starts.
	/// </summary>
	IEnumerator BlueLightScale()
	{
		float scaleRange = 1.7f;
		blueLight.alpha = 0;
		Vector3 temp = blueLight.transform.localScale;
		temp.x *= scaleRange;
		temp.y *= scaleRange;

		TweenAlpha.Begin(blueLight.gameObject, 0.5f, 0.6f);
		TweenScale.Begin(blueLight.gameObject, 0.5f, temp);
		yield return new WaitForSeconds(0.5f);

		temp.x /= scaleRange;
		temp.y /= scaleRange;
		TweenAlpha.Begin(blueLight.gameObject, 0.5f, 0);
		TweenScale.Begin(blueLight.gameObject, 0.5f, temp);
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(BlueLightScale());
	}
	
	/// <summary>
	/// Most outcomes start the server login through CallUserLogin and store the login type in
	/// PlayerCache.LastLogin, so the next Awake repeats it. godsdk_no_login falls back to a guest
	/// login, and login_phone_fail reopens the phone form.
	/// </summary>
	private void OnUIEventHandler(IEventData<string> e)
	{
		switch(e.EventKey)
		{
		case "app_get_device_info":
			AppConfig.Instance.LoginTarget = LoginType.guest.ToString();
			LoaderManager.Instance.PhpCaller.CallUserLogin();
			PlayerCache.LastLogin = LoginType.guest.ToString();
			break;
		case "login_sso_success":
			AppConfig.Instance.LoginTarget = LoginType.weibo.ToString();
			LoaderManager.Instance.PhpCaller.CallUserLogin();
			PlayerCache.LastLogin = LoginType.weibo.ToString();
			ObjLoading.SetActive(true);//等待主服务器 的登录 回包
			break;
		case "login_god_success":
			LoaderManager.Instance.PhpCaller.CallUserLogin();
			// LoginTarget is not set in this branch, so the value already held is the one cached.
			PlayerCache.LastLogin = AppConfig.Instance.LoginTarget;
			ObjLoading.SetActive(true);//等待主服务器 的登录 回包
			break;
		case "godsdk_no_login":
			StartLogin(LoginType.guest);
			break;
		case "login_phone_success":
			LoaderManager.Instance.PhpCaller.CallUserLogin();
			PlayerCache.LastLogin = AppConfig.Instance.LoginTarget.ToString();
			break;
			
		case "login_phone_fail":
			loginPhone();
			break;
		}
	}
	
	/// <summary>
	/// guest, godsdk, weibo and weixin go to ExtendInterface, and phone opens the phone form.
	/// weixin passes its name to the SDK call, while godsdk and unknown types pass null.
	/// </summary>
	public void StartLogin(LoginType type)
	{
		switch(type)
		{
		case LoginType.guest:
			ExtendInterface.CallDeviceInfo();
			break;
		case LoginType.godsdk:
			ExtendInterface.CallLoginGodSDK(null);
			break;
		case LoginType.phone:
			loginPhone();
			break;
		case LoginType.weibo:
			ExtendInterface.LoginWeibo();
			break;
		case LoginType.weixin:
			ExtendInterface.CallLoginGodSDK(type.ToString());
			break;
		default:
			ExtendInterface.CallLoginGodSDK(null);
			break;
		}
	}
	
	/// <summary>
	/// Marks the network as unreachable and loads scene 3. It is reached from Awake and from the
	/// stand-alone button.
	/// </summary>
	void gotoOffLineHall()
	{
		AppConfig.Instance.NetworkReach = NetworkReachability.NotReachable;
		Application.LoadLevelAsync(3);
		CancelInvoke("gotoOffLineHall");
	}
	
	void showStandAloneBtn()
	{
		CancelInvoke("showStandAloneBtn");
		NGUITools.SetActive(ObjStandAlone, true);
	}
	
	/// <summary>
	/// Example: after every step, 91 + 20 = 111 is clamped to 100, which schedules createGameView
	/// 0.2 s later. The check is exact equality after the clamp, so any total of 100 or more
	/// triggers it.
	/// </summary>
	void showProgress()
	{
		progress = Mathf.Min(progress, 100);
		lbProgress.text = string.Format("Loading...... {0}%", progress);
		if(progress == 100)
		{
			AppConfig.Instance.NetworkReach = Application.internetReachability;
			CancelInvoke("gotoOffLineHall");
			Invoke("createGameView", 0.2f);
		}
	}
	
	/// <summary>
	/// If XData reports the latest version, CallUpdateApk gets an empty link and mode 2, then scene
	/// 1 loads. Otherwise a forced update or disabled auto-update shows the update dialog and stays
	/// here, and in every other case the update link goes with mode 0 and scene 1 loads.
	/// </summary>
	void createGameView()
	{
		CancelInvoke("createGameView");
		if(AppController.Instance.XData.IsLatestVersion)
		{
			ExtendInterface.CallUpdateApk(string.Empty, AppConfig.Instance.VersionCode.ToString(), 2);
			Application.LoadLevelAsync(1);
		}
		else
		{
			ClientVersion version = AppController.Instance.XData.CVersion;
			if(version.IsForce || !PlayerCache.AutoUpdate)
			{
				//显示更新界面
				UIManager.ShowUpdateDlg();
			}
			else
			{
				ExtendInterface.CallUpdateApk(version.LinkUrl, version.VersionCode.ToString(), 0);
				Application.LoadLevelAsync(1);
			}
		}
	}
	
	/// <summary>
	/// Makes the same version choice as createGameView, but without the CallUpdateApk calls or the
	/// auto-update option.
	/// </summary>
	void createIOSGameView()
	{
		CancelInvoke("createIOSGameView");
		if(AppController.Instance.XData.IsLatestVersion)
		{
			Application.LoadLevelAsync(1);
		}
		else
		{
			//显示更新界面
			UIManager.ShowUpdateDlg();
		}
	}
	
	void onStandAlone()
	{
		// Cancelling first stops the 10-second timer from showing the button again after the
		// offline switch has begun.
		CancelInvoke("showStandAloneBtn");
		gotoOffLineHall();
	}
	
	/// <summary>
	/// Starts the hint.
	/// </summary>
	void startHint()
	{
		// Shows a new random hint every 3 s, the first after 0.1 s. Cancelling first keeps only
		// one repeat running.
		CancelInvoke("setHintTxt");
		InvokeRepeating("setHintTxt", 0.1f, 3);
		StartCoroutine(BlueLightScale());
	}
	
	void setHintTxt()
	{
		//在这里设置提示
		lbHintTxt.text = hintStr.getRandomStr();
	}
	
	/// <summary>
	/// Logins the phone.
	/// </summary>
	/// <param name="auto">If set to <c>true</c> auto.</param>
	private void loginPhone(bool auto = false)
	{
		DebugUtils.Log("---->loginPhone", null);		
		// With auto set, the cached phone account and password are used, and if either is empty
		// the form is shown instead. The form view is created once and reused on later calls.
		if(auto)
		{
			string account = PlayerCache.UserPhoneAccount;
			string pwd = PlayerCache.UserPhonePassword;			
			if(string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pwd))
			{
				loginPhone(false);
			}
			else
			{
				// On this path the cached last login is phone, since Awake calls this only after
				// parsing it as phone.
				AppConfig.Instance.LoginTarget = PlayerCache.LastLogin;
				LoaderManager.Instance.PhpCaller.CallPhoneLogin(account, pwd);
			}
		}
		else
		{
			DebugUtils.Log("---->loginPhone loginItemView=" + loginItemView, null);
			if(loginItemView == null)
			{
				loginItemView = UIManager.Instance.CreateUI<LoginItemView>("loginView/LoginItemView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerTips);
				loginItemView.showFace();
			}
            loginItemView.show(LoginItemView.SHOW_LOGIN.PHONE_LOGIN);
		}
	}
	
	/// <summary>
	/// 设置新手
	/// </summary>
	private void checkIsNewer()
	{
		if(AppController.Instance.Player != null)
		{
			if(AppController.Instance.Player.IsNewer)
			{
				// SetMin(1) is applied to the hint source only when the loaded player is marked as
				// new.
				hintStr.SetMin(1);
			}
		}
	}
	
	void OnDestroy()
	{
		// Every name passed to Invoke or InvokeRepeating in this class is cancelled here, so no
		// timer fires after the view is gone.
		CancelInvoke("createGameView");
		CancelInvoke("createIOSGameView");
		CancelInvoke("setHintTxt");
		CancelInvoke("showStandAloneBtn");
		StopCoroutine("BlueLightScale");
		LoaderManager.RemoveListener("?m=member&p=login", OnLoadHandler);
		LoaderManager.RemoveListener("?m=scenes&p=gateway&cmd=lobby", OnLoadHandler);
		LoaderManager.RemoveListener("data/cue_{0}.assetbundle", OnLoadHandler);
		LoaderManager.RemoveListener("data/CueSprite_{0}.assetbundle", OnLoadHandler);
		LoaderManager.RemoveListener("data/CueIcon_{0}.assetbundle", OnLoadHandler);
		LoaderManager.RemoveListener("?m=props&p=action&cmd=getUserCue", OnLoadHandler);
		LoaderManager.RemoveListener("data/tasks_{0}.assetbundle", OnLoadHandler);//任务数据加载
		LoaderManager.RemoveListener("?m=task&p=action&cmd=taskData", OnLoadHandler);//任务数据加载
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Login_Result, OnLoginServer);
		UIManager.RemoveListener("login_sso_success", OnUIEventHandler);
		UIManager.RemoveListener("app_get_device_info", OnUIEventHandler);
		UIManager.RemoveListener("login_god_success", OnUIEventHandler);
		UIManager.RemoveListener("godsdk_no_login", OnUIEventHandler);
		UIManager.RemoveListener("login_phone_fail", OnUIEventHandler);
		UIManager.RemoveListener("login_phone_success", OnUIEventHandler);
	}
}
