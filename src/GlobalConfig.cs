/*
 * Persistent holder of app settings, server addresses, session state, player data and feature
 * managers shared by other views. Awake keeps it across scene loads, caps the frame rate at 30 and
 * subscribes to the socket dispatcher's activity and sync events, which OnDestroy removes. Start
 * fetches the AssetLoader and ErlSocketManager on the same object and restores saved preferences.
 * Update watches Escape for the quit dialog, and delay runs a callback after a wait.
 */
using UnityEngine;
using elvevex;
using data;
using events;
using System.Collections;
using System.Collections.Generic;

public class GlobalConfig : MonoBehaviour
{
	//应用信息 start
	public string version = "v1.0.120822_beta";
	public int pay_sid = 7;
	public int[] pay_appidArr = new int[]{194, 195};
	public int pay_pmode = 4;
	public int elvevex_pay_appid = 241;
	public int guest_pay_appid = 194;
	public string appid = "APP_ID_PLACEHOLDER";
	public string appkey = "APP_KEY_PLACEHOLDER";
	public int did = 2;
	public int platid = 208;		//渠道
	public int[] platidArr = new int[]{208, 209, 210, 211};						//平台ID
	public int versionCode = 2;
	//应用信息 end

	//数据信息 start
	public string HallIP = string.Empty;
	public string RoomIP = string.Empty;
	public string CurrRoomIp = string.Empty;
	public int paymentMethod;
	//支付方式
	public int serverVersionCode;
	public int elvevexIDUser;
	public int elvevexIDGuestBack;
	public int HallPort;
	public int RoomPort_s;
	public int RoomPort_e;
	//服务器返回的房间信息
	public Dictionary<string, object> roomServerInfo;
	public bool CurrIsTrusteeship;
	public int CurrRoomPort;
	public int CurrRoomId;
	//数据信息 end
	public int curAtPanel;// {1 大厅 2、房间列表  3、房间}
	public int curGameModel;
	public int curRoomIndex;
	public int curGoInRoomLevel = 1;
	public bool isReconnectHall = false;
	public bool isConnectHall = false;
	public int onlineNum = 0;
	public int[][] onlineInfo;
	public int activityIsOPen;
	private bool isNetWorkJudge;
	public bool isNetWork
	{
		// Returns false whenever the device reports no reachability, whatever the stored flag
		// says; otherwise returns the last assigned value.
		get{
			if(Application.internetReachability == NetworkReachability.NotReachable)
				return false;
			return isNetWorkJudge;
		}
		set{
			isNetWorkJudge = value;
		}
	}

	public UIData uiData = new UIData();
	public StatusData statusData = new StatusData();
	public VarData varData = new VarData();

	public UserData selfData;//个人账户信息
	public UserData selfWhileData;//个人账户信息

	public XmlConfig xmlconfig = new XmlConfig();

	public PublishUISetting publishUISetting;
	public SoundManager soundManager;

	public bool isXmlComplete;
	public bool isUserDataCompelte = false;
	public bool isSurveyXmlComplete = false;
	public SurveyXMLManager surveyXMLManager = new SurveyXMLManager();

	public int isShowNewHand
	{
		get
		{
			return NewHand;
		}
		set
		{
			// Each assignment is also written to PlayerPrefs so Start can restore it on the next
			// launch.
			NewHand = value;
			PlayerPrefs.SetInt ( "isShowNewHand", NewHand );
		}
	}
	//------version 2 start-----
	public int currScene;
	public AssetLoader assetLoader;
	public ErlSocketManager hallSocket;
	//是否连着php
	public bool isLinkerPhp;
	public bool isChangeUserData;
	public bool isChangeLogin;
	public NoticeData noticeData;
	public int fstMoney;
	public int sndMoney;
	public ArrayList activityList;
	public StatisticsEventControl staEventControl;
	public string uin = string.Empty;
	public string nickName = string.Empty;//昵称
	public string checkSum = string.Empty;//服务器端签名校验
	public string curDate = string.Empty;//服务器端时间

	public ActivityManager activityManager = new ActivityManager();// 活动请求管理器
	public SuggestManager suggestManager = new SuggestManager();// 德州意见反馈管理器
	public RankManager rankManager = new RankManager();// 用户排行榜管理器
	public StatisticsManager statisticsManager = new StatisticsManager();// 统计管理器
	public TaskManager taskManager = new TaskManager();// 任务管理器
	public HorseRaceLampManager hrLampManager = new HorseRaceLampManager();// 跑马灯管理器
	public SingleModeManager singleModeManager = new SingleModeManager();// 单挑管理器
	public PriRoomManager priRoomManager = new PriRoomManager();// 私人房管理器
	public TemActivitiesManager temActivitiesManager = new TemActivitiesManager();//临时活动管理器
	//------version 2 end-------
	//新手引导学习标识
	private int NewHand = 2;//新手引导学习标识

	// What the hall was doing when it asked for the bankruptcy subsidy (HallManager.whoCallPhpFlag),
	// to go on with once the reply is in.
	public static int BANKRUPCY_BACK_HALL = 1;
	public static int BANKRUPCY_QUICK = 2;
	public static int BANKRUPCY_ENTER = 3;
	public static int PRIVATE_BACK_HALL = 5;
	public static int PRIVATE_PLAY_BACK_HALL = 6;

	public delegate void delayFunc();
	private delayFunc delayFunction;

	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 30;
		ErlSocketManager.eventDispatcher.activityInfoMsg += activityInfoMsg;
		ErlSocketManager.eventDispatcher.sync += new elvevex.events.ErlSocketEventDispatcher.ServerSync ( onSyncHall );
	}
	void Start ()
	{
		assetLoader = GetComponent<AssetLoader>();
		hallSocket = GetComponent<ErlSocketManager>();
		NewHand = PlayerPrefs.GetInt ( "isShowNewHand" );
		// isMarkBalls defaults to true when nothing is saved; any nonzero stored value counts as
		// true.
		GameStateControl.isMarkBalls = ( PlayerPrefs.GetInt ( "isMarkBalls", 1 ) != 0 );
	}

	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame the key is held, so the dialog call and QuitElvevexIDView
		// repeat while Escape stays down.
		if ( Input.GetKey ( KeyCode.Escape ) )
		{
			// Only the OK callback is given, so confirming runs quitGame and cancelling does
			// nothing further here.
			publishUISetting.warnDlgExitGameShow ( true, LangConfig.getString ( 22 ), new WarnDlg.okCallbackFunc ( quitGame ), null, false );
			NativeInterface.QuitElvevexIDView ();
		}
	}

	private void quitGame ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// 监听到活动信息数据时
	/// </summary>
	/// <param name='isOpen'>
	/// Is open.
	/// </param>
	private void activityInfoMsg ( int isOpen )
	{
		activityIsOPen = isOpen;
	}

	private void onSyncHall ()
	{
		// Forwards the dispatcher's sync event to the hall socket fetched in Start.
		hallSocket.sync ();
	}

	void OnDestroy ()
	{
		ErlSocketManager.eventDispatcher.activityInfoMsg -= activityInfoMsg;
		ErlSocketManager.eventDispatcher.sync -= onSyncHall;
	}

	public void delay ( float delayTime, delayFunc delayFunction )
	{
		// Only one callback is stored: calling delay again before an earlier wait ends replaces
		// it, so the earlier coroutine also runs the newer callback.
		this.delayFunction = delayFunction;
		StartCoroutine ( "delayDo", delayTime );
	}

	private IEnumerator delayDo ( float delayTime )
	{
		yield return new WaitForSeconds ( delayTime );
		// A null callback is skipped, so delay(t, null) only waits.
		if ( delayFunction != null )
		{
			delayFunction ();
		}
	}
}
