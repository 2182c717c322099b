/*
 * Runs the lobby of a Unity game client: it connects and logs in to the hall socket server, then
 * sends the player into a matched room, a private room, or one of the rank, task, activity and
 * shop panels. hallStart is the entry point: when already connected it quick-plays or builds the
 * hall, otherwise it connects, and ConnectionSuccess, the login request and LoginSuccess make that
 * same choice afterwards. The room and server-join paths, reconnect-time rejoin included, finish
 * in setJoinRoomInfo, which looks up the room server's port and starts the game scene load. Coin
 * checks below 400 call a bankruptcy web request whose reply returns through bankruptcyComplete,
 * and the static whoCallPhpFlag tells it which action to resume. Handlers sit on shared static
 * dispatchers, so each path removes them before adding them again, and hide and OnDestroy detach
 * them.
 */
using UnityEngine;
using elvevex.events;
using System.Collections;
using data;
using game;
using events;

public class HallManager : MonoBehaviour
{
	public HallView hallView;
	public PrivateRoom privateRoomView;
	public ActivityView activityView;
	/// <summary>
	/// rankView, taskView and shopView are built from prefabs the first time they are opened; null
	/// means the next open creates a new panel.
	/// </summary>
	public RankView rankView;
	public TaskView taskView;
	public ShopView shopView;
	/// <summary>
	/// Created on the first showIntoGameWarn call and reused for every later warning.
	/// </summary>
	private IntoWarnView warnIntoGameDlg;
	/// <summary>
	/// Set in hallStart from the GlobalConfig object and fetched again in onQuickPlay and
	/// bankruptcyComplete before socket requests.
	/// </summary>
	private ErlSocketManager hallSocket;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	public GameObject msgSender;
	
	/// <summary>
	/// Static, so it is shared across instances; set just before a bankruptcy request and read by
	/// bankruptcyComplete to pick what to resume; hide resets it to 0.
	/// </summary>
	public static int whoCallPhpFlag = 0;
	private CallWebServer callWebServer;
	/// <summary>
	/// 1 means quick play on start, 0 the normal hall; initHall does nothing unless this is 0.
	/// </summary>
	private int currentModel = 0;
	
	public GameObject panelParent;
	private int whoCallPhp = 0;
	/// <summary>
	/// Last room chosen by the player; bankruptcyComplete rejoins this level when the flag is
	/// GlobalConfig.BANKRUPCY_ENTER.
	/// </summary>
	private short roomLevel = 0;
	private int[][] onlineInfo;
	
	void Awake ()
	{
		// GameObject.Find returns null when no object has that name, so GetComponent here would
		// throw if the scene lacks either object.
		globalConfig = GameObject.Find ("GlobalHall").GetComponent<GlobalConfig> ();
		callWebServer = GameObject.Find ("WebServer").GetComponent<CallWebServer> ();
		soundManager = globalConfig.soundManager;
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// With a connection already open, model 1 goes straight to quick play and returns early;
	/// onQuickPlay attaches its own joinGame and reconnect handlers, so none are added here for
	/// that path.
	/// </summary>
	public void hallStart (int currentModel = 0)
	{
		this.currentModel = currentModel;
		globalConfig.publishUISetting.LoadingMaskShow (true);
		hallSocket = globalConfig.GetComponent<ErlSocketManager> ();
		if (globalConfig.isConnectHall) {
			if (currentModel == 1) {
				ProcessEventDispatcher.Instance ().phpCallBankruptcyMsg += bankruptcyComplete;
				onQuickPlay ();
				return;
			}
			initHall ();
			ErlSocketManager.eventDispatcher.joinGame += OnJoinGame;
			// The online-count handler is attached only while the online hall panel is current.
			if (globalConfig.curAtPanel == ViewAtPanel.HallOnline) {
				ErlSocketManager.eventDispatcher.getOnlineNum += new ErlSocketEventDispatcher.GetOnlineNumDele (hallView.GetOnlineNum);
			}
			
			//清除大厅服务器端的缓存数据
			hallSocket.LevelRoomServerClearState(globalConfig.selfData.mid);
			
			//清除玩家上一局的数据
			GameConfig.rivalData = null;
			
			//添加大厅服务器在断开情况下，做的操作
			ErlSocketManager.eventDispatcher.reconnectMsg += new ErlSocketEventDispatcher.ReconnectHandler (reconnection);
		} else {
			//请求连接大厅服务器
			hallSocket.ConnectHallServer (globalConfig.HallIP, globalConfig.HallPort);
			// These handlers carry on the start sequence once the socket reports the outcome;
			// ConnectionSuccess and ConnectionFail each detach both.
			ErlSocketManager.eventDispatcher.erlConnectionSuccess += ConnectionSuccess;
			ErlSocketManager.eventDispatcher.erlConnectionFail += ConnectionFail;
		}	
		// Reached on both the connected hall path and the connecting path, so the bankruptcy reply
		// is handled in either case.
		ProcessEventDispatcher.Instance().phpCallBankruptcyMsg += bankruptcyComplete;
	}
	
	private void initHall ()
	{
		if (currentModel == 0) {
			// A Login panel state is treated like the online hall; the private-room panel state
			// goes to the private-room lobby instead.
			if (globalConfig.curAtPanel == ViewAtPanel.HallOnline || globalConfig.curAtPanel == ViewAtPanel.Login) {
				LoginEventDispatcher.Instance ().swichGoToPanel (ViewAtPanel.HallOnline);
				hallView.init (globalConfig, callWebServer, panelParent);
				hallView.setData (globalConfig.selfData, globalConfig.onlineInfo);
				// Lets the hall switch to private rooms later; goPrivateRoomHall removes this
				// handler first so repeated switches do not stack it.
				LoginEventDispatcher.Instance ().gotoPrivateRoomMsg += goPrivateRoomHall;
			} else if (globalConfig.curAtPanel == ViewAtPanel.HallPrivateRoom) {
				goPrivateRoomHall ();
			}
			globalConfig.publishUISetting.LoadingMaskShow(false);
		}
	}
	
	/// <summary>
	/// Subscribes the four private-room socket replies and the room-click event, then requests the
	/// room list; if cached data already exists the list is shown now and shown again when
	/// getPrivateRoomData receives the reply.
	/// </summary>
	private void goPrivateRoomHall ()
	{
		LoginEventDispatcher.Instance ().gotoPrivateRoomMsg -= goPrivateRoomHall;
		globalConfig.curAtPanel = ViewAtPanel.HallPrivateRoom;
		LoginEventDispatcher.Instance ().swichGoToPanel(ViewAtPanel.HallPrivateRoom);
		ErlSocketManager.eventDispatcher.getPrivateRoomMsg += getPrivateRoomData;
		ErlSocketManager.eventDispatcher.backCreateRoomMsg += createPrivateRoom;
		ErlSocketManager.eventDispatcher.backLookForRoomMsg += lookForRoomByID;
		ErlSocketManager.eventDispatcher.backEnterOtherRoomMsg += backIntoRoom;
		LoginEventDispatcher.Instance().gotoIntoPrivateRoomMsg += gotoIntoPrivateRoom;
		hallSocket.getPrivateRoomList ();
		if (globalConfig.priRoomManager.hasServerData) {
			privateRoomView.show(1);
		}
	}
	
	//	添加按ID加入包房的协议，目前返回的只有状态1 和0
	private void lookForRoomByID (int status, System.Collections.ArrayList list)
	{
		// Any open prompt is hidden first; status 1 turns the reply list into a PrivateRoomData,
		// stores it as the lookup result and opens view 4, any other status shows a tip.
		globalConfig.publishUISetting.systemPromptOneShow(false,string.Empty,null,string.Empty);
		if (status == 1) {
			PrivateRoomData privateRoomData2 = new PrivateRoomData ();
			privateRoomData2.setData (list);
			globalConfig.priRoomManager.setLookForData (privateRoomData2);
			privateRoomView.show(4);
		}else{
			privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(143), LangConfig.getString(151) , true);
		}
	}
	
	//	点击包房列表服务器里的包房；将userCount=1 且 passwardJudge=0的会加入游戏
	private void gotoIntoPrivateRoom (PrivateRoomData privateRoomData)
	{
		// Stored before any check because bankruptcyComplete and backIntoRoom read this target
		// later. Checks run in order: coins below 400, then enterLimit, then the room state.
		globalConfig.priRoomManager.currentWantEnterData = privateRoomData;
		if (globalConfig.selfData.money < 400) {
			whoCallPhpFlag = 5;
			bankrupcyTip ();
			return;
		}
		if(enterLimit(privateRoomData.level)){
			return;
		}
			
		// Example: userCount 1 and passwardJudge 0 joins with an empty password; userCount 2 shows
		// the full tip; userCount 1 with passwardJudge 1 asks for a password. Because the password
		// test comes before the zero test, userCount 0 with passwardJudge 1 also asks for a
		// password.
		if (privateRoomData.userCount == 1 && privateRoomData.passwardJudge == 0) {
			// Under trusteeship no join is sent; a prompt that cannot be closed is shown and the
			// game scene load starts directly.
			if(globalConfig.CurrIsTrusteeship){
				globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(162),null,string.Empty);
				globalConfig.publishUISetting.systemPromptOne.isCanExit = false;
				globalConfig.publishUISetting.SceneLoadStart(LoadingMaskView.GAME_FOR_HALL, null, 0f);
				return;
			}
			
			hallSocket.joinPrivateRoom (privateRoomData.roomId, string.Empty);
			globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(154),null,string.Empty);
		} else if (privateRoomData.userCount > 1) {
			privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(148), LangConfig.getString(149) , true);
		} else if (privateRoomData.passwardJudge == 1) {
			privateRoomView.showTips(PrivateRoomTips.SHOW_MIMA, LangConfig.getString(150), LangConfig.getString(146) , false);
		}else if(privateRoomData.userCount == 0){
			privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(143), LangConfig.getString(151) , true);
		}
	}
	
	/// <summary>
	/// Joins with the room's stored password after the coin check; roomId is cast to short for
	/// roomLevel, so ids above 32767 would wrap.
	/// </summary>
	public void goIntoRoom(PrivateRoomData privateRoomData){
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		roomLevel = (short)privateRoomData.roomId;
		globalConfig.curGoInRoomLevel = privateRoomData.roomId;
		if (globalConfig.selfData.money < 400) {
			bankrupcyTip ();
			whoCallPhpFlag = 3;
		} else {
			globalConfig.publishUISetting.LoadingMaskShow(true);
			hallSocket.joinPrivateRoom (privateRoomData.roomId, privateRoomData.passward);
		}
	}
	
	private void backIntoRoom (int status, int serverId, int errorCode ,int index)
	{
		globalConfig.publishUISetting.systemPromptOneShow(false,string.Empty,null,string.Empty);
		// On success the room id and level come from the stored currentWantEnterData, while
		// serverId and index come from the server reply.
		if (status == 1) {
			PrivateRoomData privateRoomData = globalConfig.priRoomManager.currentWantEnterData;
			globalConfig.curGoInRoomLevel = globalConfig.priRoomManager.currentWantEnterData.level;
			globalConfig.curRoomIndex = index;
			setJoinRoomInfo (privateRoomData.roomId, serverId, PrivateRoomGame.GAME_PRIVATE_MODE);
		} else if (errorCode == 0) {
			privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(143), LangConfig.getString(151) , true);
		} else if (errorCode == 1) {
			privateRoomView.showTips(PrivateRoomTips.SHOW_MIMA, LangConfig.getString(150),LangConfig.getString(147) , true);
		}else if (errorCode == 2) {
			privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(148), LangConfig.getString(149) , true);
		} else {
			privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(148), LangConfig.getString(152) , true);
		}
	}
	
	private void getPrivateRoomData (System.Collections.ArrayList[] lists)
	{
		globalConfig.priRoomManager.setData (lists);
		privateRoomView.show(1);
	}
	
	/// <summary>
	/// status 0 shows a global tip and stops; otherwise the level comes from
	/// PriRoomConfig.CURRENT_ITEM rather than from the reply.
	/// </summary>
	private void createPrivateRoom (int status, int serverId, int roomId ,int index)
	{
		globalConfig.publishUISetting.systemPromptOneShow(false,string.Empty,null,string.Empty);
		if(status == 0){
			globalConfig.publishUISetting.gameTipsShow(GameTipsView.AnimType.GLOAB_TIPS,LangConfig.getString(145),string.Empty);
			return;
		}
		
		globalConfig.curGoInRoomLevel = PriRoomConfig.CURRENT_ITEM;
		globalConfig.curRoomIndex = index;
		setJoinRoomInfo (roomId, serverId, PrivateRoomGame.GAME_PRIVATE_MODE);
	}
	
	/// <summary>
	/// Both connect handlers are detached so that reconnectionOK can add them again without
	/// duplicates; the login reply then continues in LoginSuccess.
	/// </summary>
	private void ConnectionSuccess ()
	{
		globalConfig.isConnectHall = true;
		ErlSocketManager.eventDispatcher.erlConnectionSuccess -= ConnectionSuccess;
		ErlSocketManager.eventDispatcher.erlConnectionFail -= ConnectionFail;
		ErlSocketManager.eventDispatcher.erlLogingSuccess += LoginSuccess;
		hallSocket.login(globalConfig.selfData.mid,1,1,System.Convert.ToInt16(globalConfig.platid),new int[0],globalConfig.did,globalConfig.serverVersionCode);
	}
	
	/// <summary>
	/// Also passed as the cancel action of the reconnect dialog; it only hides the loading mask and
	/// makes no retry.
	/// </summary>
	private void ConnectionFail ()
	{
		ErlSocketManager.eventDispatcher.erlConnectionSuccess -= ConnectionSuccess;
		ErlSocketManager.eventDispatcher.erlConnectionFail -= ConnectionFail;
		globalConfig.publishUISetting.LoadingMaskShow(false);
	}
	
	private void LoginSuccess (int[][] userList, int[,] list, int totleOnline)
	{
		globalConfig.publishUISetting.LoadingMaskShow(false);
		ErlSocketManager.eventDispatcher.erlLogingSuccess -= LoginSuccess;
		ErlSocketManager.eventDispatcher.joinGame += OnJoinGame;
		globalConfig.onlineNum = totleOnline;
		globalConfig.onlineInfo = userList;
		// Set by reconnectionOK; a reconnect shows a tip and closes the warning dialog after 0.5
		// seconds.
		if(globalConfig.isReconnectHall) {
			globalConfig.publishUISetting.gameTipsShow (GameTipsView.AnimType.GLOAB_TIPS, LangConfig.getString(24), string.Empty);	
			StartCoroutine (closeWranDlg (0.5f));
			globalConfig.isReconnectHall = false;
		}
		UserData selfData = globalConfig.selfData;
		// A positive table id and server id mean the player still has a table; type 0 rejoins as
		// an online game, any other type as a private room. currentModel is cleared so a later
		// initHall runs.
		if (selfData.tid > 0 && selfData.svid > 0) {
			setJoinRoomInfo (globalConfig.selfData.tid, globalConfig.selfData.svid, globalConfig.selfData.type == 0 ? OnLineGame.GAME_MODEL : PrivateRoomGame.GAME_PRIVATE_MODE);
			currentModel = 0;
		} else {
			if (currentModel == 1) {
				onQuickPlay ();
			} else {
				initHall ();	
			}
		}
		callWebServer.callUpdateVersion(globalConfig.selfData.mid.ToString());
	}
	
	/// <summary>
	/// Reply to a joinGame request; it always enters in the online game model.
	/// </summary>
	private void OnJoinGame (int roomId, int serverId)
	{
		setJoinRoomInfo (roomId, serverId, OnLineGame.GAME_MODEL);
	}
	
	private void setJoinRoomInfo (int roomId, int serverId, int model)
	{
		// Ports are keyed by the server id as a string, e.g. serverId 3 looks up key "3". A
		// missing map or key shows a tip and no scene load starts.
		if(globalConfig.roomServerInfo == null || !globalConfig.roomServerInfo.ContainsKey(serverId.ToString())) {
			globalConfig.publishUISetting.gameTipsShow(12, LangConfig.getString(168),string.Empty);	
		} else {
			// The same RoomIP is used for every server; only the port differs.
			globalConfig.CurrRoomIp = globalConfig.RoomIP;
			globalConfig.CurrRoomPort = (int)globalConfig.roomServerInfo[serverId.ToString()];
			globalConfig.CurrRoomId = roomId;
			globalConfig.curGameModel = model;
			globalConfig.publishUISetting.SceneLoadStart(LoadingMaskView.GAME_FOR_HALL, null, 0f);
		}
	}
	
	//	快速开始游戏
	private void onQuickPlay ()
	{
		globalConfig.publishUISetting.LoadingMaskShow(false);
		// Low coins clear currentModel so the bankruptcy resume path is not treated as quick play
		// on start.
		if(globalConfig.selfData.money < 400)
		{
			currentModel = 0;
			bankrupcyTip ();
			whoCallPhp = 50;
			whoCallPhpFlag = 2;
			
		}
		else
		{
			int quickRoomLevel = getQuickRoomLevel ();
			// 0 means no level fits the player, in which case nothing is sent and the loading mask
			// stays hidden.
			if (quickRoomLevel != 0) {
				hallSocket = globalConfig.gameObject.GetComponent<ErlSocketManager>();
				// Removing before adding keeps exactly one OnJoinGame handler however many times
				// quick play runs.
				ErlSocketManager.eventDispatcher.joinGame -= OnJoinGame;
				ErlSocketManager.eventDispatcher.joinGame += OnJoinGame;
				ErlSocketManager.eventDispatcher.reconnectMsg += reconnection;
				hallSocket.joinGame ((short)quickRoomLevel, 2, 10, 10);
				globalConfig.curGoInRoomLevel = quickRoomLevel;
				globalConfig.publishUISetting.LoadingMaskShow (true);
			}
		}
	}
	
	private int getQuickRoomLevel ()
	{
		int money = globalConfig.selfData.money;
		int level = globalConfig.selfData.level;
		// Levels 1 to 4 are scanned in order and the first whose level range and coin range both
		// contain the player wins; bounds are inclusive. Example: level 3 with 5000 coins, level 1
		// capped at 3000 coins and level 2 covering 2000 to 20000 coins and level 3 returns 2.
		for (int i = 1; i <= 4; i++) {
			HallLimitData data1 = globalConfig.statusData.getHallLimitData (i);
			if (level >= data1.downLevelLimit && level <= data1.upLevelLimit && money >= data1.downLimit && money <= data1.upLimit) {
				return i;
			}
		}
		return 0;
	}
	
	// 判断是否进入房间
	private bool enterLimit (int level) 
	{
		// Returns true when entry is blocked and a warning was shown; no limit data for the level
		// means entry is allowed. Player level is checked before coins.
		HallLimitData data1 = globalConfig.statusData.getHallLimitData (level);
		if (data1 != null) {
			int money = globalConfig.selfData.money;
			int level2 = globalConfig.selfData.level;
			int downLimit = data1.downLimit;
			int upLimit = data1.upLimit;
			int downLevelLimit = data1.downLevelLimit;
			int upLevelLimit = data1.upLevelLimit;
			if (level2 < downLevelLimit || level2 > upLevelLimit) {
				if (level2 < downLevelLimit) {
					showIntoGameWarn (2,LangConfig.getStringWithParam(165,downLevelLimit));
				} else {
					if(UnityEngine.Debug.isDebugBuild){
						Debug.Log("upLevelLimit="+upLevelLimit);
					}
					showIntoGameWarn (2, LangConfig.getStringWithParam(166,upLevelLimit));
				}
				return true;
			} else if (money < downLimit || money > upLimit) {
				if (money < downLimit) {
					// Too few coins gives warning type 3 when the player cannot even meet level
					// 1's minimum, otherwise type 1. Example: 300 coins against a 1000 minimum,
					// with level 1 needing 500, gives type 3.
					HallLimitData tempData = globalConfig.statusData.getHallLimitData (1);
					short warnType = 1 ;
					if (money < tempData.downLimit) {
						warnType = 3;
					}else{
						warnType = 1;
					}
					showIntoGameWarn (warnType, LangConfig.getStringWithParam(156,downLimit));
				} else {
					showIntoGameWarn (2, LangConfig.getStringWithParam(157,upLimit));
				}
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	
	public void onChooseItemClick (GameObject btnObject)
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		RoomInfoView script = btnObject.GetComponentInChildren<RoomInfoView> ();
		// Room ids start at 1 and index onlineInfo directly, so onlineInfo must have an entry for
		// every room id shown.
		whoCallPhp = globalConfig.onlineInfo [script.roomid - 1] [2];
		roomLevel = (short)script.roomid;
		globalConfig.curGoInRoomLevel = script.roomid;
		//钱币不足提示
		if (globalConfig.selfData.money < 400) {
			whoCallPhpFlag = 3;
			bankrupcyTip ();
		} else {
			if(enterLimit(script.roomid)){
				return;
			}
			// The loading mask is shown before the trusteeship check, so that path also leaves it
			// up while the scene loads.
			globalConfig.publishUISetting.LoadingMaskShow(true);
			if(globalConfig.CurrIsTrusteeship){
				globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(162),null,string.Empty);
				globalConfig.publishUISetting.systemPromptOne.isCanExit = false;
				globalConfig.publishUISetting.SceneLoadStart(LoadingMaskView.GAME_FOR_HALL, null, 0f);
				return;
			}

			hallSocket.joinGame(roomLevel, 2, 10, 10);
		}
	}
	
	//	金币不足提示信息
	public void brankrupcyTipShow (int money, string ads = "")
	{
		// A new Bankrupt panel is created on each call, placed at z -20 under panelParent, and
		// given this manager's GameObject.
		GameObject temp = (GameObject)NGUITools.AddChild(panelParent, (GameObject)Resources.Load ("hall/Bankrupt"));
		temp.transform.localPosition = new Vector3(0, 0, -20);
		BankruptcyView bankruptcyScript = (BankruptcyView)temp.GetComponent ("BankruptcyView");
		bankruptcyScript.showBankruptcy (money, gameObject, ads);
		temp = null;
	}
	
	public void bankruptcyComplete (int flag, int money, string ads = "")
	{
		// flag 1 only shows the bankruptcy panel; any other flag resumes the action recorded in
		// whoCallPhpFlag.
		if (flag == 1) {
			brankrupcyTipShow (money, ads);
		} else {
			int level=0;
			// The level passed to enterLimit depends on the action: the private-room item for both
			// private-room flags, roomLevel for room entry, otherwise level 1.
			if (whoCallPhpFlag==GlobalConfig.PRIVATE_BACK_HALL||whoCallPhpFlag==GlobalConfig.PRIVATE_PLAY_BACK_HALL) 
			{
				level=PriRoomConfig.CURRENT_ITEM;
			}
			else if(whoCallPhpFlag==GlobalConfig.BANKRUPCY_ENTER)
			{
				level=roomLevel;	
			}
			else
			{
				level = 1;	
			}
			if(enterLimit(level)){
				return;
			}
			if(globalConfig.CurrIsTrusteeship){
				globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(162),null,string.Empty);
				globalConfig.publishUISetting.systemPromptOne.isCanExit = false;
				globalConfig.publishUISetting.SceneLoadStart(LoadingMaskView.GAME_FOR_HALL, null, 0f);
				return;
			}

			if (whoCallPhpFlag == GlobalConfig.BANKRUPCY_ENTER) {
				globalConfig.publishUISetting.LoadingMaskShow(true);
				hallSocket.joinGame (roomLevel, 2, 10, 10);
			} else {
				
				if (whoCallPhpFlag == GlobalConfig.BANKRUPCY_BACK_HALL) {
					initHall ();//返回大厅
				} else if (whoCallPhpFlag == GlobalConfig.BANKRUPCY_QUICK) {
					hallSocket = globalConfig.gameObject.GetComponent<ErlSocketManager>();
					ErlSocketManager.eventDispatcher.joinGame -= OnJoinGame;
					ErlSocketManager.eventDispatcher.joinGame += OnJoinGame;
					ErlSocketManager.eventDispatcher.reconnectMsg += reconnection;
				} else if(whoCallPhpFlag==GlobalConfig.PRIVATE_BACK_HALL)//判断是否为,包房返回大厅
				{
					
					//加入包房流程判断
					PrivateRoomData data=globalConfig.priRoomManager.currentWantEnterData;
					if (data.userCount == 1 && data.passwardJudge == 0) {
						hallSocket.joinPrivateRoom (data.roomId, string.Empty);
						globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(154),null,string.Empty);
					} else if (data.userCount > 1) {
						privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(148), LangConfig.getString(149) , true);
					} else if (data.passwardJudge == 1) {
						privateRoomView.showTips(PrivateRoomTips.SHOW_MIMA, LangConfig.getString(150), LangConfig.getString(146) , false);
					}else if(data.userCount == 0){
						privateRoomView.showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(143), LangConfig.getString(151) , true);
					}
					return;
				}else if(whoCallPhpFlag==GlobalConfig.PRIVATE_PLAY_BACK_HALL)//判断是否为,开房间
				{
					hallSocket.createPrivateRoom(PriRoomConfig.CURRENT_ITEM,PriRoomConfig.CURRENT_ROOM_NAME,PriRoomConfig.CURRENT_ROOM_MIMA);
					globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(153),null,string.Empty);
					return;
				}
				// Any flag not returned from above, including BANKRUPCY_BACK_HALL after initHall
				// and BANKRUPCY_QUICK, ends by joining level 1.
				hallSocket.joinGame (1, 2, 10, 10);
				globalConfig.curGoInRoomLevel = 1;
				globalConfig.publishUISetting.LoadingMaskShow (true);
			}
		}
	}
	
	private void bankrupcyTip ()
	{
		// Only sends the request; the result arrives through phpCallBankruptcyMsg and reaches
		// bankruptcyComplete only while it is subscribed.
		callWebServer.callBankruptcy (globalConfig.selfData.mid.ToString ());
	}
	
	private void reconnection ()
	{
		// Confirming runs reconnectionOK; cancelling runs ConnectionFail.
		globalConfig.publishUISetting.warnDlgExitGameShow (true, LangConfig.getString(23), reconnectionOK, ConnectionFail, true);
	}
	
	private void reconnectionOK ()
	{
		globalConfig.publishUISetting.LoadingMaskShow(false);
		
		// Handlers are removed before reconnecting because the connect and login sequence adds
		// them again; the flag set at the end makes LoginSuccess show the reconnect tip.
		ErlSocketManager.eventDispatcher.joinGame -= OnJoinGame;
		
		LoginEventDispatcher.Instance().gotoPrivateRoomMsg -= goPrivateRoomHall;
		
		ErlSocketManager.eventDispatcher.erlConnectionSuccess -= ConnectionSuccess;
		ErlSocketManager.eventDispatcher.erlConnectionFail -= ConnectionFail;
		
		ErlSocketManager.eventDispatcher.erlConnectionSuccess += ConnectionSuccess;
		ErlSocketManager.eventDispatcher.erlConnectionFail += ConnectionFail;
		hallSocket.ConnectHallServer(globalConfig.HallIP,globalConfig.HallPort);
		globalConfig.isReconnectHall = true;
	}
	
	IEnumerator closeWranDlg (float time = 0.0f)
	{
		// Delays closing the warning dialog by the given seconds, 0.5 when called from
		// LoginSuccess.
		yield return new WaitForSeconds (time);
		globalConfig.publishUISetting.warnDlgShow(false, string.Empty, null, null, true);
	}
	
	public void OnActivity ()
	{
		soundManager.PlaySound (soundManager.menu.clip, 0.6f);
		// A new Activity panel is created on every call, unlike the rank, task and shop panels.
		GameObject obj = GameObjectHand.creatGameObject (panelParent.transform, "hall/Activity", "Activity");
		activityView = obj.GetComponent<ActivityView> ();
		activityView.showFace();
		System.Collections.ArrayList lis = globalConfig.activityManager.getSmallItemList();
		// With no cached items the data is requested from the web server; otherwise the first
		// item's activity is shown along with the item list.
		if(lis.Count <= 0){
			callWebServer.callActivityData(globalConfig.selfData.mid.ToString() ,"0") ;
		}else{			
			int id = ((SmallSignItemData) lis[0]).id;
			activityView.show(globalConfig.activityManager.getActivityByID(id) );
			activityView.showSmall(lis);
		}
	}
	
	public void OnRank ()
	{
		soundManager.PlaySound (soundManager.menu.clip, 0.6f);
		if (rankView == null) {
			GameObject obj = GameObjectHand.creatGameObject (panelParent.transform, "hall/Rank", "Rank");
			rankView = obj.GetComponent<RankView> ();
			rankView.msgSender = gameObject;
			obj = null;
		}
		rankView.showface();
		// Cached rank data is reused only if it was fetched, and fetched for the current player
		// id.
		if(!globalConfig.rankManager.isCallRankPhp || globalConfig.selfData.mid != globalConfig.rankManager.selfMid){
			callWebServer.CallRankItems(globalConfig.selfData.mid.ToString() );
		}else{
			rankView.show();
		}
		
	}
	
	private void setRankViewNull ()
	{
		// Clears the reference so the next OnRank builds a new rank panel.
		rankView = null;
	}
	
	public void OnTask ()
	{	
		// If the task panel is already open, the call returns without sound or refresh.
		if (taskView == null) {
			GameObject obj = GameObjectHand.creatGameObject (panelParent.transform, "hall/Task/Task",  "Task");
			taskView = obj.GetComponent<TaskView> ();
			obj = null; 
		}else{
			return;	
		}
		soundManager.PlaySound (soundManager.menu.clip, 0.6f);
		taskView.showface();
		taskView.msgSender = gameObject;
		TaskManager taskMag = globalConfig.taskManager;
		// Cached task progress counts only when it was loaded for this player id at this player
		// level.
		bool isNewPlayer1 = globalConfig.selfData.mid == globalConfig.taskManager.selfMid;
		bool isNewPlayer2 = globalConfig.selfData.level == globalConfig.taskManager.level;
		if (!taskMag.isXmlComplete || !taskMag.isPhpComplete || !isNewPlayer1 || !isNewPlayer2) {
			// When the task XML is missing only the XML is requested; progress is requested only
			// once the XML is loaded.
			if(!taskMag.isXmlComplete){
				callWebServer.loadTaskXML();
			}else{
				if (!taskMag.isPhpComplete || !isNewPlayer1 || !isNewPlayer2) {
					callWebServer.CallCompleteTaskItems (globalConfig.selfData.mid.ToString () );
				}
			}
		} else {
			taskView.show ();
		}
	}
	
	public void onShopButton(){
		// Records a shop-button statistic event before opening the shop.
		globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_SHOP_SHOPBTN);
		clickShopButton();
	}
	
	private void clickShopButton ()
	{
		soundManager.PlaySound (soundManager.menu.clip, 0.6f);
		if (shopView == null) {
			GameObject obj = GameObjectHand.creatGameObject (panelParent.transform, "shop/ShopView",  "ShopView", new Vector3(0, 0, -1));
			shopView = obj.GetComponent<ShopView> ();
			obj = null; 
		}
		shopView.show (globalConfig, globalConfig.publishUISetting, soundManager, callWebServer);
	}
	
	public void navToHallWindow (int winId)
	{
		// Ids 1 to 4 open rank, task, activity and shop; any other id is ignored.
		switch (winId) {
		case 1:
			OnRank ();
			break;
		case 2:
			OnTask ();
			break;
		case 3:
			OnActivity ();
			break;
		case 4:
			onShopButton();
			break;
		}
	}
	
	private void setTaskViewNull ()
	{
		taskView = null;
	}
	
	public void onGoBackLoginPanelClick ()
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		LoginEventDispatcher.Instance().swichGoToPanel (ViewAtPanel.Login);
	}
	
	/// <summary>
	/// Detaches only the private-room handlers and leaves connection, join and bankruptcy handlers
	/// in place.
	/// </summary>
	public void hidePrivateRoomEvent(){
		ErlSocketManager.eventDispatcher.getPrivateRoomMsg -= getPrivateRoomData;
		ErlSocketManager.eventDispatcher.backCreateRoomMsg -= createPrivateRoom;
		ErlSocketManager.eventDispatcher.backLookForRoomMsg -= lookForRoomByID;
		ErlSocketManager.eventDispatcher.backEnterOtherRoomMsg -= backIntoRoom;
		LoginEventDispatcher.Instance().gotoIntoPrivateRoomMsg -= gotoIntoPrivateRoom;
		LoginEventDispatcher.Instance().gotoPrivateRoomMsg -= goPrivateRoomHall;
	}
	
	public void hide ()
	{
		if(hallView != null){
			hallView.hide();
		}
		ErlSocketManager.eventDispatcher.erlConnectionSuccess -= ConnectionSuccess;
		ErlSocketManager.eventDispatcher.erlConnectionFail -= ConnectionFail;
		ErlSocketManager.eventDispatcher.reconnectMsg -= reconnection;
		ErlSocketManager.eventDispatcher.joinGame -= OnJoinGame;
		// Removing a new delegate instance still works because C# delegate equality compares
		// target and method.
		ErlSocketManager.eventDispatcher.getOnlineNum -= new ErlSocketEventDispatcher.GetOnlineNumDele (hallView.GetOnlineNum);
		ErlSocketManager.eventDispatcher.getPrivateRoomMsg -= getPrivateRoomData;
		ErlSocketManager.eventDispatcher.backCreateRoomMsg -= createPrivateRoom;
		ErlSocketManager.eventDispatcher.backLookForRoomMsg -= lookForRoomByID;
		ErlSocketManager.eventDispatcher.backEnterOtherRoomMsg -= backIntoRoom;
		LoginEventDispatcher.Instance().gotoPrivateRoomMsg -= goPrivateRoomHall;
		LoginEventDispatcher.Instance().gotoIntoPrivateRoomMsg -= gotoIntoPrivateRoom;
		
		ProcessEventDispatcher.Instance().phpCallBankruptcyMsg -= bankruptcyComplete;
		// Resets the start model and both bankruptcy markers so the next hallStart begins from a
		// clean state.
		currentModel = 0;
		whoCallPhp = 0;
		whoCallPhpFlag = 0;
	}

	
	private void showIntoGameWarn (short type,string txtMsg)
	{
		// type 1, 2 or 3 comes from enterLimit and selects the warning variant.
		if (warnIntoGameDlg == null) {
			GameObject obj = GameObjectHand.creatGameObject (panelParent.transform, "hall/IntoWarnDlg",  "IntoWarnDlg" ,new Vector3(0,0,-1));
			warnIntoGameDlg = obj.GetComponent<IntoWarnView> ();
			obj = null;
		}
		warnIntoGameDlg.showContext(globalConfig,type,txtMsg);
	}
	
	void OnDestroy ()
	{
		// Mirrors hide so no dispatcher keeps calling into a destroyed manager.
		ErlSocketManager.eventDispatcher.erlConnectionSuccess -= ConnectionSuccess;
		ErlSocketManager.eventDispatcher.erlConnectionFail -= ConnectionFail;
		ErlSocketManager.eventDispatcher.reconnectMsg -= reconnection;
		ErlSocketManager.eventDispatcher.joinGame -= OnJoinGame;
		ErlSocketManager.eventDispatcher.getOnlineNum -= new ErlSocketEventDispatcher.GetOnlineNumDele (hallView.GetOnlineNum);
		ErlSocketManager.eventDispatcher.getPrivateRoomMsg -= getPrivateRoomData;
		ErlSocketManager.eventDispatcher.backCreateRoomMsg -= createPrivateRoom;
		ErlSocketManager.eventDispatcher.backLookForRoomMsg -= lookForRoomByID;
		ErlSocketManager.eventDispatcher.backEnterOtherRoomMsg -= backIntoRoom;
		ProcessEventDispatcher.Instance().phpCallBankruptcyMsg -= bankruptcyComplete;
		LoginEventDispatcher.Instance().gotoPrivateRoomMsg -= goPrivateRoomHall;
		LoginEventDispatcher.Instance().gotoIntoPrivateRoomMsg -= gotoIntoPrivateRoom;
	}
}
