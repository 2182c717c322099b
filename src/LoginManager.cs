/*
 * Runs the lobby scene's front end. It shows one of four panels (login homepage, hall,
 * single-player hall, private room), builds each view from a prefab the first time it is needed
 * and hides the others. It also reacts to login, server-reply and navigation events from two
 * singleton dispatchers. Handlers are attached in Awake and detached in OnDestroy, and those that
 * use globalConfig rely on Start having run. A login handler stores the user's identity in
 * GlobalConfig and asks CallWebServer for user data. The answer arrives as phpCallComplete or
 * phpCallFail, and a five-second coroutine treats silence as failure.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;


using events;
using data;
using game;

public class LoginManager : MonoBehaviour
{
	/// <summary>
	/// Panel ids stored in globalConfig.curAtPanel and passed to swichGoToPanel; any other value
	/// falls back to LOGIN_PANEL.
	/// </summary>
	public const int LOGIN_PANEL = 0;
	public const int HALL_PANEL = 1;
	public const int SINGELMODEL_PANEL = 2;
	public const int PRIVATEROOM_PANEL = 3;
	
	public GameObject panelParent;
	public HallManager hallManager;

	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private PublishUISetting publishUISetting;
	private CallWebServer callWebServer;

	private HomepageView homepageView;
	private SingleModelHallView singleModelHallView;
	private AddictView addictionView;
	/// <summary>
	/// Time.time in seconds at which the next online-time report is due; it starts at 300 and grows
	/// by 300 after each report.
	/// </summary>
	private float nextOnlineTime = ONLINE_TIME;
	private const int  ONLINE_TIME = 60 * 5;
	
	void Awake()
	{
		// Subscribing in Awake means events can arrive before Start assigns globalConfig. Every
		// handler added here is removed again in OnDestroy, so a new subscription needs a matching
		// removal there.
		ProcessEventDispatcher.Instance().phpCallCompleteMsg += phpCallComplete;
		ProcessEventDispatcher.Instance().elvevexIDHadLoginMsg += elvevexIDHadLogin;
		ProcessEventDispatcher.Instance().phpCallFailMsg += phpCallFail;
		
		LoginEventDispatcher.Instance().LoginPlatformComplete += LoginPlatformComplete;
		LoginEventDispatcher.Instance().loginQQPlatformCompleteMsg += LoginQQPlatformComplete;
		LoginEventDispatcher.Instance().refreshSelfMoneyComplete += refreshSelfMoney;
		LoginEventDispatcher.Instance().swichGoToPanelMsg += swichGoToPanel;
		LoginEventDispatcher.Instance().gotoHallFromPRoomMsg += gotoHallFromPRoom;
		
		ProcessEventDispatcher.Instance().onQuickPlayMsg += onQuickPlay;
		ProcessEventDispatcher.Instance().singleModeBackDataMsg += singleModeBackData;
		ProcessEventDispatcher.Instance().singleXmlLoadComMsg += singleXmlBack;
		LoginEventDispatcher.Instance().navToWindowMsg += navToHallWindow;
		LoginEventDispatcher.Instance().navToAddictionMsg += navAntiAddiction;
		LoginEventDispatcher.Instance().loginElvevexIDCompleteMsg += getLoginElvevexIDComplete;
		LoginEventDispatcher.Instance().loginElvevexIDBackLGuestMsg += getLoginElvevexIDBackLGuest;
	}

	/// <summary>
	/// Finds the shared GlobalConfig on the GlobalHall object, then reopens whatever panel
	/// curAtPanel names, so coming back to this scene restores the last panel. Hall and private
	/// room both restart through hallManager.hallStart(0) rather than swichGoToPanel.
	/// </summary>
	void Start()
	{
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		soundManager = globalConfig.soundManager;
		publishUISetting = globalConfig.publishUISetting;
		
		publishUISetting.LoadingMaskShow(false);
		
		// The same null-guarded lookup recurs in getSingleXML and singleXmlBack.
		if(callWebServer == null) callWebServer = GameObject.Find ("WebServer").GetComponent<CallWebServer>();
		
		soundManager.PlayBgMusic(soundManager.bgMusic_2_Login, soundManager.isPlayMusic);
		
		if(globalConfig.curAtPanel == HALL_PANEL || globalConfig.curAtPanel == PRIVATEROOM_PANEL)
			hallManager.hallStart(0);
		else
			swichGoToPanel(globalConfig.curAtPanel);

		// Reachability polling starts only when the homepage view exists and no network is
		// flagged.
		setCheckNet ();
	}

	void Update ()
	{
		// Applies only to users with anti-addiction switched on and no registered ID card. Every
		// 300 seconds, while selfData.onlineTime is below 18000, one report is sent. Once it
		// reaches 18000 the addiction view is requested instead, and because nextOnlineTime stops
		// advancing, navAntiAddiction runs every later frame but creates the view only once.
		if ( globalConfig != null && globalConfig.selfData != null && globalConfig.selfData.isOpenAddict && !globalConfig.selfData.isRegIdCard  && Time.time > nextOnlineTime)
		{
            if (globalConfig.selfData.onlineTime < 18000)
            {
                nextOnlineTime += ONLINE_TIME;
                callWebServer.callOnlineTime();
            }
			else
				navAntiAddiction ();
		}
	}

	//切换到各个面板
	public void swichGoToPanel(int panelID = 0)
	{
		// curAtPanel is recorded before the switch so Start can restore it; an unknown id recurses
		// once with 0, which overwrites it with LOGIN_PANEL.
		globalConfig.curAtPanel = panelID;
		switch(panelID)
		{
		case LOGIN_PANEL:
			if(homepageView == null)
			{
				GameObject loginPanel = GameObjectHand.creatGameObject(panelParent.transform, "login/LoginPanel", "LoginPanel", new Vector3(0f, 0f, 100f));
				homepageView = loginPanel.GetComponent<HomepageView>();
			}
			// init runs on every visit, not only on creation, so the homepage is re-bound each
			// time it is shown.
			homepageView.init(globalConfig, callWebServer,  panelParent,gameObject);
			// While no server reply has been handled, a loading face is shown and timePhpCallFail
			// starts; phpCallComplete, elvevexIDHadLogin or phpCallFail stop it, otherwise it
			// shows offline data after five seconds.
			if(!globalConfig.isLinkerPhp)
			{
				publishUISetting.LoadingFaceShow(true);
				StartCoroutine("timePhpCallFail");
			}
			// With network, the title comes from the user's experience via xmlconfig, so selfData
			// must already be set.
			if(globalConfig.isNetWork)
				homepageView.setData(globalConfig.selfData, globalConfig.xmlconfig.getTitleByExp(globalConfig.selfData.exp).TITLE);
			else
				homepageView.setNotNetData();
			
			hallManager.hide();
			if(singleModelHallView != null) singleModelHallView.hide();
			break;
		
		case HALL_PANEL:
			// Only creates the square hall view when absent and hides the homepage and
			// single-player views; nothing here shows or starts the hall itself.
			if(hallManager.hallView == null)
			{
				GameObject squareHall = GameObjectHand.creatGameObject(panelParent.transform, "hall/SquareHall", "SquareHall", new Vector3(0f, 0f, 80f));
				hallManager.hallView = squareHall.GetComponent<HallView>();
			}
			if(homepageView != null) homepageView.hide();
			if(singleModelHallView != null) singleModelHallView.hide();
			break;
			
		case SINGELMODEL_PANEL:
			// Switching to single-player only starts the data load; the view appears later through
			// createOrShowSingle.
			getSingleXML();
			break;
			
		case PRIVATEROOM_PANEL:
			if(hallManager.privateRoomView == null)
			{
				GameObject privateRoomObj = GameObjectHand.creatGameObject(panelParent.transform, "privateRoom/PrivateRoom", "PrivateRoom", new Vector3(0f, 0f, 80f));
				hallManager.privateRoomView = privateRoomObj.GetComponent<PrivateRoom>();
			}
			// showFace and moduleContainer are reapplied on every visit, after which the hall view
			// is hidden.
			hallManager.privateRoomView.showFace(globalConfig, hallManager.gameObject);
			hallManager.privateRoomView.moduleContainer = hallManager.panelParent;
			
			if(homepageView != null) homepageView.hide();
			if(singleModelHallView != null) singleModelHallView.hide();
			if(hallManager != null && hallManager.hallView != null) hallManager.hallView.hide();
			hallManager.hidePrivateRoomEvent();
			break;
			
		default:
			swichGoToPanel(0);
			break;
		}
	}

	private void gotoHallFromPRoom()
	{
		// Detaches hallManager's bankruptcy handler before restarting the hall, as
		// hallManagerStart also does; removing a handler that is not attached leaves the event
		// unchanged.
		ProcessEventDispatcher.Instance().phpCallBankruptcyMsg -= hallManager.bankruptcyComplete;
		
		hallManager.hidePrivateRoomEvent();
		globalConfig.curAtPanel = HALL_PANEL;
		hallManager.hallStart(0);
	}
	
	private void getSingleXML()
	{
		// The prompt opened here stays up until createOrShowSingle or singleModeBackData closes
		// it.
		publishUISetting.systemPromptOneShow(true, LangConfig.getString(66), null, string.Empty);
		if(singleModelHallView == null)
		{
			GameObject singleModelHall = GameObjectHand.creatGameObject(panelParent.transform, "singleModelHall/SingleModelHall", "SingleModelHall", new Vector3(0f, 0f, 80f));
			singleModelHallView = singleModelHall.GetComponent<SingleModelHallView>();
		}
		singleModelHallView.init(globalConfig, panelParent, gameObject);
		// singleVersions is 1 when statusData.singleVersions is 0 and 0 otherwise, and is passed
		// to loadSingleXML.
		int singleVersions=0;
		if (globalConfig.statusData.singleVersions == 0)
			singleVersions = 1;
		// Local XML is used only when the mode manager has local data and GET_LOCAL_XML is set.
		// The flag is set before each server load, so later entries with local data skip the
		// server; the server reply returns through singleXmlLoadComMsg to singleXmlBack.
		if(globalConfig.singleModeManager.hasLocalData && data.SingleModeConfig.GET_LOCAL_XML)
		{
			singleXmlBack();
		}
		else
		{
			data.SingleModeConfig.GET_LOCAL_XML = true;
			if(callWebServer == null) callWebServer = GameObject.Find ("WebServer").GetComponent<CallWebServer>();
			callWebServer.loadSingleXML(singleVersions);
		}
	}
	
	private System.Collections.IEnumerator waitToCallSingleData()
	{
		// Fallback started by singleXmlBack: if single-mode data has not arrived within five
		// seconds, the view is shown with the cached data already loaded.
		yield return new WaitForSeconds(5f);
		createOrShowSingle();
	}
	
	private void createOrShowSingle()
	{
		// Reached from the timeout, the data reply or singleXmlBack directly, so it creates the
		// view itself if getSingleXML did not.
		if(singleModelHallView == null)
		{
			GameObject singleModelHall = GameObjectHand.creatGameObject(panelParent.transform, "singleModelHall/SingleModelHall", "SingleModelHall", new Vector3(0f, 0f, 80f));
			singleModelHallView = singleModelHall.GetComponent<SingleModelHallView>();
		}
		singleModelHallView.judgeWitchSceneShow();
		
		if(homepageView != null) homepageView.hide();
		hallManager.hide();
		// Closes the prompt opened in getSingleXML.
		publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
	}

	//获取到单机数据
	private void singleModeBackData()
	{
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
		// Cancels the five-second fallback so the view is not shown twice, caches the new data and
		// sets hadBackData so later entries skip the request.
		StopCoroutine("waitToCallSingleData");
		globalConfig.singleModeManager.setCacheData();
		globalConfig.singleModeManager.hadBackData = true;
		createOrShowSingle();
	}

	private void singleXmlBack()
	{
		// Data already returned in this session is reused. Otherwise cached data is loaded first,
		// so the view has content if the server is slow or offline; a request is sent only with
		// network and a known user.
		if(globalConfig.singleModeManager.hadBackData)
			createOrShowSingle();
		else
		{
			globalConfig.singleModeManager.getCacheData();
			if(globalConfig.isNetWork && globalConfig.selfData != null)
			{
				if(callWebServer == null) callWebServer = GameObject.Find ("WebServer").GetComponent<CallWebServer>();
				callWebServer.callSingleModeData(globalConfig.selfData.mid.ToString());
				StartCoroutine("waitToCallSingleData");
			}
			else
				createOrShowSingle();
		}
	}
	
	private void navToHallWindow(int id)
	{
		if(hallManager != null)
			hallManager.navToHallWindow(id);
	}
	
	//去游戏
	private void hallManagerStart(bool isCurrentModel)
	{
		// true (quick play) gives index 1, false gives 0.
		int index = (isCurrentModel == false) ? 0 : 1;
		ProcessEventDispatcher.Instance().phpCallBankruptcyMsg -= hallManager.bankruptcyComplete;
		hallManager.hallStart(index);
	}

	//快速开始
	private void onQuickPlay()
	{
		hallManagerStart(true);
	}
	
	//选择平台
	private void LoginPlatformComplete(Dictionary<string, object> data)
	{
		// The dictionary must hold string values under uin, nickName and checkSum, or the cast or
		// lookup throws. Identity is stored before the user-data and config XML requests are sent.
		globalConfig.uin = (string)data["uin"];
		globalConfig.nickName = (string)data["nickName"];
		globalConfig.checkSum = (string)data["checkSum"];
		globalConfig.platid = 209;
		globalConfig.elvevexIDUser = 0;
		callWebServer.callPhp(globalConfig.uin, string.Empty);
		callWebServer.loadXML();
	}

	//QQ登录
	private void LoginQQPlatformComplete(string message)
	{
		// A null or empty message is ignored. The figureurl_qq_2 value is kept in checkSum, which
		// phpCallComplete later applies as the avatar for platid 211.
		if(message == null || message == "")
			return;

		Dictionary<string, object> userQQ = JSONFXControl.getJsonDict(message);
		globalConfig.uin = (string)userQQ["uin"];
		globalConfig.nickName = (string)userQQ["nickname"];
		globalConfig.checkSum = (string)userQQ["figureurl_qq_2"];
		globalConfig.platid = 211;
		globalConfig.elvevexIDUser = 0;
		callWebServer.callPhp(globalConfig.uin, string.Empty);
		callWebServer.loadXML();
	}

	private System.Collections.IEnumerator timePhpCallFail()
	{
		// Treats five seconds without a server reply as failure. isLinkerPhp is set so later
		// visits to the login panel do not restart this timer.
		yield return new WaitForSeconds(5f);
		homepageView.setNotNetData();
		publishUISetting.LoadingFaceShow(false);
		
		globalConfig.isLinkerPhp = true;
		homepageView.loadingDelay(true);
	}

	//php访问完成回调函数
	private void phpCallComplete()
	{
		// Both timers stop first so a late timeout cannot overwrite real data with offline data.
		StopCoroutine("timePhpCallFail");
		StopCoroutine("checkNet");
		
		if(homepageView != null)
		{
			homepageView.setLoginCheckNetSign(false);
			homepageView.setData(globalConfig.selfData, globalConfig.xmlconfig.getTitleByExp(globalConfig.selfData.exp).TITLE);
		}
		
		//		返回个人数据后获得第三方平台的头像资源
		if(globalConfig.platid != 208 && globalConfig.selfData.icon.Length <= 0)
		{
			// Avatar lookup runs only when selfData has no icon and platid is not 208. For 209 the
			// handler is attached for one native reply and detaches itself; for 211 the stored URL
			// is applied at once.
			if(globalConfig.platid == 209)
			{
				LoginEventDispatcher.Instance().ImageGetComplete += ImageGetComplete;
				NativeInterface.GetPortrait91(globalConfig.uin, globalConfig.checkSum);
			}
			else if(globalConfig.platid == 211)
			{
				ImageGetComplete(globalConfig.checkSum);
			}
		}
		
		//断线重连的弹框
		if(globalConfig.isChangeLogin)
		{
			// After a relogin the reconnect prompt is closed and the flag cleared, so this happens
			// once.
			publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
			globalConfig.isChangeLogin = false;
		}
		// A tip naming the platform is shown after every successful reply.
		gameTipsNameShow(globalConfig.platid);
		// showNoviceTask 0 offers the novice task; skipping reports "0" and starting reports "1"
		// to callNewHandAward.
		if (0 == globalConfig.statusData.showNoviceTask)
		{
			publishUISetting.newHandTipsShow(true, LangConfig.getString(301), true, null, skipNewHand,  startNewHand);
		}
	}
	
	//这个用户已经登录
	private void elvevexIDHadLogin()
	{
		// Stops both timers, shows offline data and hides the ID login button, then sets platid
		// 221. When the guest-back flag is not set, the native ID login view is opened instead of
		// the tip.
		StopCoroutine("timePhpCallFail");
		StopCoroutine("checkNet");
		homepageView.setNotNetData();
		publishUISetting.LoadingFaceShow(false);
		NGUITools.SetActive(homepageView.btnLoginElvevexID.gameObject, false);
		globalConfig.platid = 221;
		// A guest-back request set this flag in getLoginElvevexIDBackLGuest; it is cleared so only
		// that one reply shows the tip.
		if(globalConfig.elvevexIDGuestBack == 1) 	
		{
			publishUISetting.gameTipsShow(4, LangConfig.getString(170), string.Empty);			
			globalConfig.elvevexIDGuestBack = 0;
		}
		else
			NativeInterface.LoginElvevexIDHView("0", string.Empty, string.Empty, string.Empty);
	}
	
	private void skipNewHand( )
	{
		callWebServer.callNewHandAward(globalConfig.selfData.mid.ToString(), "0");
	}
	
	private void startNewHand( )
	{
		callWebServer.callNewHandAward(globalConfig.selfData.mid.ToString(), "1");	
		// The panel, novice game model and room level 5 are written to GlobalConfig before
		// SceneLoadStart, so they are in place when the loaded scene reads them.
		globalConfig.curAtPanel = SINGELMODEL_PANEL;
		globalConfig.curGameModel = NewHandGame.GAME_MODEL;
		globalConfig.curGoInRoomLevel = 5;
		publishUISetting.SceneLoadStart(2, null, 0f);
	}
	
	private void gameTipsNameShow(int currPlatform)
	{
		// Platform to string id: 209 gives 202, 221 gives 171, and 208 or any other id, 211
		// included, gives 201; that name fills string 52.
		int tipID = 201;
		switch(currPlatform)
		{
		case 208:
			tipID = 201;
			break;
		case 209:
			tipID = 202;
			break;
		case 221:
			tipID = 171;
			break;
		}
		publishUISetting.gameTipsShow(15,LangConfig.getStringWithParam(52,new object[]{LangConfig.getString(tipID)}),string.Empty);
	}
	
	//php链接失败回调函数
	private void phpCallFail()
	{
		// Stops the timeout, shows the failure tip and offline data, and sets isLinkerPhp so
		// returning to the login panel does not restart the timer.
		StopCoroutine("timePhpCallFail");
		publishUISetting.gameTipsShow(11, LangConfig.getString(45), LangConfig.getString(47));
		if(homepageView != null) homepageView.setNotNetData();
		publishUISetting.LoadingFaceShow(false);
		
		globalConfig.isLinkerPhp = true;
	}

	//check net
	private void setCheckNet()
	{
		if(homepageView != null && !globalConfig.isNetWork)
			StartCoroutine("checkNet", 60);
	}

	private System.Collections.IEnumerator checkNet(int delay)
	{
		yield return new WaitForSeconds(delay);
		
		// Each run waits 60 seconds. While unreachable it starts a fresh 60-second run; once
		// reachable it shows the network-back tip and sound and stops polling.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(homepageView != null)
			{
				homepageView.setLoginCheckNetSign(false);
			}
			
			publishUISetting.gameTipsShow(14, LangConfig.getString(50), LangConfig.getString(51));
			
			soundManager.PlaySound(soundManager.warmHaveNet.clip, 0.6f);
			StopCoroutine("checkNet");
		}
		else
			StartCoroutine("checkNet", 60);
	}

	//91头像返回
	private void ImageGetComplete(string path)
	{
		LoginEventDispatcher.Instance().ImageGetComplete -= ImageGetComplete;
		if(!path.StartsWith("http"))
		{
			path = "file://" + path;
		}
		globalConfig.selfData.icon = path;
		homepageView.changeHead(globalConfig.selfData.icon);
	}
	
	//刷新自己money
	private void refreshSelfMoney(int money)
	{
		// Every view that exists is refreshed: the homepage and the hall.
		if(homepageView != null)
			homepageView.refreshMoney(money);
		if(hallManager.hallView != null)
			hallManager.hallView.refreshMoney(money);
	}
	
	//显示登录界面
	public void showLoginFace()
	{
		// Unity's object-to-bool test is false both for null and for a destroyed view.
		if(homepageView)
			homepageView.showLogin();
	}
	
	//防沉迷系统
	private void navAntiAddiction()
	{
		// Creates the view at z -100 only the first time; later calls do nothing.
		if(addictionView == null)
		{
			GameObject addictObj = GameObjectHand.creatGameObject(panelParent.transform, "addicted/AddictView", "AddictView", new Vector3(0f, 0f, -100f));
			addictionView = addictObj.GetComponent<AddictView>();
		}
	}
	
	//保存BoyaaID注册账号
	private void getLoginElvevexIDComplete(string message)
	{
		// Keys absent from the reply leave their field as an empty string. Any existing
		// selfWhileData is updated rather than replaced.
		Dictionary<string, object> userElvevexID = JSONFXControl.getJsonDict(message);
		UserData userData = globalConfig.selfWhileData;
		if(userData == null) userData = new UserData();
		string boyaaid = string.Empty;
		string email = string.Empty;
		string phone = string.Empty;
		
		if(userElvevexID.ContainsKey("bid"))
		{
            boyaaid = (string)userElvevexID["bid"];
			if(Debug.isDebugBuild) Debug.Log("getLoginElvevexIDComplete  _devuser +" + boyaaid);
		}
		if(userElvevexID.ContainsKey("email"))
		{
			email = (string)userElvevexID["email"];
		}
		if(userElvevexID.ContainsKey("phone"))
		{
			phone = (string)userElvevexID["phone"];
		}
		userData.boyaaid = boyaaid;
		userData.email= email;
		userData.phone= phone;
		string bidKey = email + "_" + phone;
		PlayerPrefs.SetString("bidRegist", bidKey);
		globalConfig.selfWhileData = userData;
		globalConfig.elvevexIDUser = 1;
		globalConfig.platid = 221;
		
		//替换平台ID
		int replaceID = System.Array.IndexOf(globalConfig.platidArr, 208);
		if(replaceID >= 0)
		{
			globalConfig.platidArr[replaceID] = 221;
			if(replaceID <= globalConfig.pay_appidArr.Length - 1)
			{
				globalConfig.pay_appidArr[replaceID] = globalConfig.elvevex_pay_appid;
			}	
		}
		
		// Without selfData or its mtkey, a fresh login by device id and ID is sent; otherwise the
		// ID is attached to the existing mid. The device-id default for mid survives only when
		// selfData is null, which takes the first branch.
		string mid = SystemInfo.deviceUniqueIdentifier;
		if(globalConfig.selfData != null)
			mid = globalConfig.selfData.mid.ToString();
		if((globalConfig.selfData == null) || string.IsNullOrEmpty(globalConfig.selfData.mtkey))
			callWebServer.callPhp(SystemInfo.deviceUniqueIdentifier, boyaaid);
		else
			callWebServer.callPhpInsertElvevexID(boyaaid, mid);
	}
	
	//游客登录
	private void getLoginElvevexIDBackLGuest()
	{
		// Sets the flag elvevexIDHadLogin checks, then asks the server whether this device already
		// has an ID.
		globalConfig.elvevexIDGuestBack = 1;
		callWebServer.callIsHaveElvevexID(SystemInfo.deviceUniqueIdentifier);
	}
	
	void OnDestroy()
	{
		// Stops both timers, calls PlayBgMusic with false for the login music, and removes every
		// dispatcher subscription, including ImageGetComplete in case the avatar reply never came.
		StopCoroutine("checkNet");
		StopCoroutine("timePhpCallFail");
		
		if(soundManager.bgMusic_2_Login)
			soundManager.PlayBgMusic(soundManager.bgMusic_2_Login, false);
		
		ProcessEventDispatcher.Instance().phpCallCompleteMsg -= phpCallComplete;
		ProcessEventDispatcher.Instance().elvevexIDHadLoginMsg -= elvevexIDHadLogin;
		ProcessEventDispatcher.Instance().phpCallFailMsg -= phpCallFail;
		
		LoginEventDispatcher.Instance().LoginPlatformComplete -= LoginPlatformComplete;
		LoginEventDispatcher.Instance().loginQQPlatformCompleteMsg -= LoginQQPlatformComplete;
		LoginEventDispatcher.Instance().ImageGetComplete -= ImageGetComplete;
		LoginEventDispatcher.Instance().refreshSelfMoneyComplete -= refreshSelfMoney;
		LoginEventDispatcher.Instance().swichGoToPanelMsg -= swichGoToPanel;
		LoginEventDispatcher.Instance().gotoHallFromPRoomMsg -= gotoHallFromPRoom;
		
		ProcessEventDispatcher.Instance().onQuickPlayMsg -= onQuickPlay;
		ProcessEventDispatcher.Instance().singleModeBackDataMsg -= singleModeBackData;
		ProcessEventDispatcher.Instance().singleXmlLoadComMsg -= singleXmlBack;
		LoginEventDispatcher.Instance().navToWindowMsg -= navToHallWindow;
		LoginEventDispatcher.Instance().navToAddictionMsg -= navAntiAddiction;
		LoginEventDispatcher.Instance().loginElvevexIDCompleteMsg -= getLoginElvevexIDComplete;
		LoginEventDispatcher.Instance().loginElvevexIDBackLGuestMsg -= getLoginElvevexIDBackLGuest;
	}
}
