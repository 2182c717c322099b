/*
 * Builds and runs a pool-table game scene. On Start it reads the place type, subscribes to UI and
 * room messages, and creates the UI, table and ball views through UIManager. It then wires the
 * cue, cue ball and table areas across those views and creates a Game subclass for the place type,
 * which Update and FixedUpdate drive each frame. One onEvent handler routes most room and UI
 * messages by event key, and onSoundEvent turns sound messages into SoundEffect clips and voices,
 * some after coroutine delays. Table changes send requests through SocketManager and register
 * OnServerHandler for the reply, which closeDelayLoading unregisters. OnDestroy tears down the
 * views and the game and removes the same listeners that addEvent added.
 */
using UnityEngine;
using System;
using System.Collections;
using Elvevex;
using room.model;
using Elvevex.Net;
using Elvevex.Events;
using game;
using data;
using math;

public class GameControl : MonoBehaviour
{
	/// <summary>
	/// The three views are created during init and read by most handlers; OnDestroy sets them to
	/// null after calling their gameDestroy.
	/// </summary>
	private UIControl uiControl;
	private TableControl tableControl;
	private BallControl ballControl;
	/// <summary>
	/// Stays null until createGame runs, and stays null for any place type createGame has no branch
	/// for, which is why Update, FixedUpdate and OnDestroy check it.
	/// </summary>
	private Game game;
	/// <summary>
	/// Overwritten in Start before init and again in the refresh handler; createGame, initUI and
	/// the cue-change handler branch on this field, while initBallControl and initGameBegin read
	/// GameConfig.gamePlace.PlaceType directly.
	/// </summary>
	private GameType gameType = GameType.Money;
	
	// Use this for initialization
	void Start ()
    {   
		// Copied before init because createGame and initUI choose their branches from this field.
		gameType = GameConfig.gamePlace.PlaceType;
        init();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (game != null)
			game.gameUpdate();
	}

    /// <summary>
    /// Runs on Unity's fixed physics step, separately from the per-frame gameUpdate above.
    /// </summary>
    void FixedUpdate()
    {
		if (game != null)
			game.gameFixedUpdate();
    }
    
    /// <summary>
    /// Unity passes true when the app is paused or loses focus and false when it resumes; offline
    /// games send nothing either way.
    /// </summary>
    void OnApplicationPause(bool isLoseFocus)
    {
        if (!GameConfig.isOnLineGame) return;
        if (!isLoseFocus)
        {
			// On resume the server is asked for the table info.
			SocketManager.Instance.Sender.sendGetTableInfo();
        }
        else
        {
            SocketManager.Instance.Sender.sendLoseFocus();
        }
    }
    
    /// <summary>
    /// The countdown effect is stopped first, and only when the SoundEffect instance and its clip
    /// exist. GameConfig.rest runs before the views' and game's gameDestroy calls.
    /// </summary>
    void OnDestroy()
    {
        SoundEffect sound = SoundEffect.Instance;
        if (sound != null && sound.SndCountDownEffect != null)
        {
            sound.StopSoundEffect(sound.SndCountDownEffect);
        }
        GameConfig.rest();
        tableControl.gameDestroy();
        uiControl.gameDestroy();
        ballControl.gameDestroy();
        if (game != null)
            game.gameDestroy();

        // Unsubscribing here keeps the message hubs from calling onEvent or onSoundEvent on this
        // destroyed component.
        removeEvent();

        uiControl = null;
        tableControl = null;
        ballControl = null;

        StopCoroutine("dealWithBallRollingStop");
    }
    
    /// <summary>
    /// Mirrors addEvent key for key: each key is removed with the same handler it was added with,
    /// including onSoundEvent for EVENT_UI_SOUND. A key added there but missing here would stay
    /// subscribed after destroy.
    /// </summary>
    public void removeEvent()
    {
        UIManager.Instance.Message.RemoveListener("refresh_room_and_init_room", onEvent);
        UIManager.Instance.Message.RemoveListener("battle room to private room", onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_TABLE_TO_GAME_HITBALL, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_MYTURN_RECEIVE_HIT, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_TABLE_ONLINE_COUNT_DOWN, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_GO_BACK_HALL, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_GO_AGAIN, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_GO_LAST_STEP, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_SET_PUB_BALL, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_GO_CHANGE_TABLE, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_SINGLE_GAME_AGAIN, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_ENTER_ONE_BALL, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_SOUND, onSoundEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_STAND_ALONE_OVER_AGAIN, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_STAND_ALONE_OVER_NEXT_LEVEL, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_STAND_ALONE_LEVEL_WIN, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_MATCH_ENTER_ROOM, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_CHANGE_CUE_SUCC, onEvent);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_CHANGE_TURN_REST, onEvent);
    }
    
    /// <summary>
    /// The order matters. addEvent comes first so that the EVENT_CHANGE_CUE_SUCC broadcast in
    /// initGameBegin on reconnect reaches onEvent. All three views must exist before initUI wires
    /// them together. createGame passes those views to the game, and initGameBegin needs
    /// uiControl.getPubView.
    /// </summary>
    private void init()
    {
		addEvent();
        initCollisionEngine();
        initBeforUI();
        initUIControl();
        initTable();
        initBallControl();
        initUI();
        initGame();
        initData();
        initGameBegin();
    }

    /// <summary>
    /// Every key here must also appear in removeEvent. Several keys share onEvent, which tells them
    /// apart by EventKey.
    /// </summary>
    private void addEvent()
    {
        UIManager.Instance.Message.AddListener("refresh_room_and_init_room", onEvent);
		UIManager.Instance.Message.AddListener("battle room to private room", onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_TABLE_TO_GAME_HITBALL, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_MYTURN_RECEIVE_HIT, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_TABLE_ONLINE_COUNT_DOWN, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_GO_BACK_HALL, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_GO_AGAIN, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_GO_LAST_STEP, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_SET_PUB_BALL, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_GO_CHANGE_TABLE, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_SINGLE_GAME_AGAIN, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_ENTER_ONE_BALL, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_SOUND, onSoundEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_STAND_ALONE_OVER_AGAIN, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_STAND_ALONE_OVER_NEXT_LEVEL, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_STAND_ALONE_LEVEL_WIN, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_MATCH_ENTER_ROOM, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_CHANGE_CUE_SUCC, onEvent);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_CHANGE_TURN_REST, onEvent);
    }
    
    /// <summary>
    /// Has no body.
    /// </summary>
    private void initCollisionEngine()
    {
    }

    /// <summary>
    /// Has no body, but it is called from init and again from the refresh and match-enter handlers,
    /// so anything added here runs each time.
    /// </summary>
    private void initBeforUI()
    {
    }
    /// <summary>
    /// 初始化UIControl
    /// </summary>
    private void initUIControl()
    {
		// The view is created only once; later calls reuse it and only rerun initFace.
		if (uiControl == null)
		{
			uiControl = UIManager.Instance.CreateView<UIControl>(GameConfig.UICONTROL_UI_URL, 
			                                                     transform.parent,
			                                                     UIManager.UILayer.LayerWindow, 
			                                                     "UILayer");
			
			// Scales the view down by a factor of 320 on every axis and places it at the
			// configured height.
			uiControl.gameObject.transform.localScale = new Vector3(0.003125f, 0.003125f, 0.003125f);
			uiControl.gameObject.transform.localPosition = new Vector3(0, GameConfig.UICONTROL_Y_POS,0);
		}
		// Runs on every call and again from the refresh and match-enter handlers, so it has to
		// tolerate being repeated.
		uiControl.initFace();
        DebugUtils.Log("initUIControl:", "uiControl=" + uiControl + " time=" + UnityEngine.Time.realtimeSinceStartup);
    }
    /// <summary>
    /// TableControl初始化
    /// </summary>
    private void initTable()
    { 
        DebugUtils.Log("initBegin", "time=" + UnityEngine.Time.realtimeSinceStartup);

		// Unlike uiControl, this view is created on every call, and init is its only caller.
		tableControl = UIManager.Instance.CreateView<TableControl>(GameConfig.TABLE_UI_URL, 
		                                                            transform.parent,
		                                                            UIManager.UILayer.LayerBaseUI, 
		                                                            "TableUI");
		tableControl.initFace();
        DebugUtils.Log("initTable:", "tableControl=" + tableControl + " time=" + UnityEngine.Time.realtimeSinceStartup);
    }
    /// <summary>
    /// BallControl初始化
    /// </summary>
    private void initBallControl()
    {
		// The Single place type loads the stand-alone ball resource; every other type uses the
		// common ball control resource.
		string resURL = GameConfig.gamePlace.PlaceType == GameType.Single ? 
			GameConfig.BALLSTANDALONECONTROL_UI_URL : GameConfig.BALLCONTROL_UI_URL;
		ballControl = UIManager.Instance.CreateView<BallControl>(resURL, 
		                                                         transform.parent,
		                                                         UIManager.UILayer.LayerBaseUI, 
		                                                         "Balls");
        DebugUtils.Log("initBallControl:", "ballControl=" + ballControl + " time=" + UnityEngine.Time.realtimeSinceStartup);
    }
    /// <summary>
    /// 开始图片游戏前的初始化是否完成！
    /// </summary>
    private void initUI()
    {
        DebugUtils.Log("initUI:", "time=" + UnityEngine.Time.realtimeSinceStartup);
		
        //设置tableControl中的母球和球杆和撞球白框的父级当前类
        tableControl.billiardCue.whiteBall = ballControl.cueBallClass;
        tableControl.billiardCue.ballList = ballControl.ballList;
        uiControl.getPubView.billiardCue = tableControl.billiardCue;
        ballControl.whiteBallView.whiteResetArea = tableControl.whiteResetArea;
        ballControl.whiteBallView.handPutIcon = tableControl.handPutIcon;
        ballControl.whiteBallView.freePutIcon = tableControl.freePutIcon;
        ballControl.whiteBallView.clickArea = tableControl.whiteBallClickArea;
        ballControl.whiteBallView.billiardCue     = tableControl.billiardCue;
        ballControl.whiteBallView.ball            = ballControl.cueBallClass;
        DebugUtils.Log("initEnd", "time=" + UnityEngine.Time.realtimeSinceStartup);
        // Only the Match place type switches the UI to its match game view here.
        if(gameType == GameType.Match)
        {
            uiControl.EnterMatchGameView();
        }
    }
    /// <summary>
    /// 初始化Game类
    /// </summary>
    private void initGame()
    {
        // gameStart runs before gameInit. The offline level handlers below keep the same order
        // when restarting a level.
        // The as cast leaves selfPlayerData null if Player is not a PlayerData. The room views'
        // user info (gameInit) and dealWithFoul read selfPlayerData.Mid.
        GameConfig.selfPlayerData = AppController.Instance.Player as PlayerData;
        createGame();
        game.gameStart();
        game.gameInit();
    }
    /// <summary>
    /// 数据初始化
    /// </summary>
    private void initData()
    {
        GameConfig.isNewhandStartMaster = false;
        RoomManager.ShareInstance.rest();
    }
    /// <summary>
    /// 开始球游戏
    /// </summary>
    private void initGameBegin()
    {
        // The power bar's maximum is the current cue's power divided by 100; a power of 80 gives a
        // maximum of 0.8.
        uiControl.getPubView.powbar.maxValue = GameConfig.curSelfCue.power / 100f;
		// Non-match places read roomLoginData and match places read matchLoginData. If the login
		// flag is not 1, neither path sends a request or shows a tip.
		if (GameConfig.gamePlace.PlaceType != GameType.Match)
        {
            RoomLoginData roomLoginData = GameConfig.roomLoginData;
            if (roomLoginData.successLogin == 1)//登录成功
            {
                string log = "登录房间成功";
                // On reconnect, GameConfig, the room view and the table each handle the reconnect.
                // The broadcast then reaches onEvent's EVENT_CHANGE_CUE_SUCC branch with true only
                // when curTurn is 1.
                if (roomLoginData.reconnect == 1)
                {
                    GameConfig.dealWithReconnect();
                    uiControl.getPubView.dealWithReconnect();
                    tableControl.dealWithReconnect();
                    log = "重连房间成功";
                    RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_CHANGE_CUE_SUCC, GameConfig.curTurn == 1);//重登的时候暂时改变一下球杆
                }
                else
                {
                    // A fresh, non-reconnect login asks the server to prepare the game.
                    SocketManager.Instance.Sender.sendPrepareGame();
                }
                StartCoroutine(showTips(log));
            }
        }
        else
        {
			
            // A fresh match login sends no prepare request here; the match path sends it from
            // matchPrepare when EVENT_MATCH_ENTER_ROOM arrives.
            MatchRoomRecData matchLoginData = GameConfig.matchLoginData;
            if (matchLoginData.succ == 1)
            {
                string log = "登录房间成功";
                if (matchLoginData.reconnection == 1)
                {
                    GameConfig.dealWithReconnect();
                    uiControl.getPubView.dealWithReconnect();
                    tableControl.dealWithReconnect();
                    log = "重连房间成功";
                    // A match reconnect also broadcasts show_match_gameview with false before the
                    // cue refresh.
                    UIManager.Instance.Message.Boardcast("show_match_gameview", false);
                    RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_CHANGE_CUE_SUCC, GameConfig.curTurn == 1);//重登的时候暂时改变一下球杆
                }
                StartCoroutine(showTips(log));
            }
            // setRoomUIVisible has no body, so this call currently does nothing.
            setRoomUIVisible(false);
        }
    }
    /// <summary>
    /// Waits half a second of scaled time, then shows the given text as a common system tip,
    /// passing 2 as the tip's last argument.
    /// </summary>
    private IEnumerator showTips(string content)
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.ShowSystemTips(content, UIManager.SystemTipType.CommonType, 2);
    }
    
    /// <summary>
    /// Draws yellow debug lines through the TABLE_POINTS rows in order, using column 0 as x and
    /// column 1 as y. The first segment runs from point 0 to itself, and no line joins the last
    /// point back to the first.
    /// </summary>
    void initDebug()
    {
        int[,] team = Config.TABLE_POINTS;
        int line = team.GetLength(0);
        int i = 0;
        Vector3 temp_v3;
        Vector3 oldV3 = new Vector3(team[0, 0], team[0, 1]);
        for (i = 0; i < line; i++)
        {
            temp_v3 = new Vector3(team[i, 0], team[i, 1]);
            Debug.DrawLine(oldV3, temp_v3, Color.yellow);
            oldV3 = temp_v3;
        }
    }
	/// <summary>
	/// 创建游戏对象
	/// </summary>
    private void createGame()
    {
        // Money and Challenge both map to BattleGame, and each other listed type maps to its own
        // subclass. Any other type leaves game unchanged, which is null when called from initGame.
        if (gameType == GameType.Money || gameType == GameType.Challenge)
        {
            game = new BattleGame(gameObject, ballControl, tableControl, uiControl);
        }
        else if (gameType == GameType.Practice)
        {
            game = new SingleGame(gameObject, ballControl, tableControl, uiControl);
        }
        else if (gameType == GameType.Guide)
        {
            game = new NewhandGame(gameObject, ballControl, tableControl, uiControl);
        }
		else if (gameType == GameType.Single)
		{
			game = new StandAloneGame(gameObject, ballControl, tableControl, uiControl);
		}
        else if (gameType == GameType.Match)
        {
            game = new MatchGame(gameObject, ballControl, tableControl, uiControl);
        }
        else if (gameType == GameType.EarnChip)
        {
            game = new EarnChipGame(gameObject, ballControl, tableControl, uiControl);
        }
    }
    
    /// <summary>
    /// Walks an if-else chain on EventKey. Each branch casts data to the EventData shape its
    /// broadcaster is expected to send, so a payload of another shape throws an
    /// InvalidCastException at the cast.
    /// </summary>
    private void onEvent(IEventData<string> data)
    {
        if (data.EventKey == "refresh_room_and_init_room")
        {
            // Removes both allocation listeners and closes the loading view that the table-change
            // and private-room branches opened.
            closeDelayLoading();
            initBeforUI();
            tableControl.initFace();
            uiControl.initFace();
            this.game.gameInit();
            // The place type is read again here because OnServerHandler may have replaced
            // GameConfig.gamePlace after a private room allocation.
            gameType = GameConfig.gamePlace.PlaceType;
            if (gameType == GameType.Money || gameType == GameType.Challenge)
            {
                (uiControl.getPubView as RoomOnlineView).setUserInfo(false);// not room info
                (uiControl.getPubView as RoomOnlineView).setVSInfo(null);
                (game as BattleGame).ConnectSucc();
            }
            else if (gameType == GameType.EarnChip)
            {
                (uiControl.getPubView as RoomEarnChipView).setUserInfo(false);
                (game as EarnChipGame).ConnectSucc();
            }
            else if (gameType == GameType.Match)
            {
                // Builds the match round data from the login reply's champion award and stage,
                // stores it globally and passes it to the VS info.
                MatchAroundBaseData matchAroundBaseData;
                matchAroundBaseData = new MatchAroundBaseData();
                var matchData = GameConfig.matchLoginData;
                matchAroundBaseData.championAward = matchData.championAward;
                matchAroundBaseData.stage = matchData.stage;
                GameConfig.matchAroundBaseData = matchAroundBaseData;
                (uiControl.getPubView as RoomMatchView).setUserInfo(false);
                (uiControl.getPubView as RoomMatchView).setVSInfo(matchAroundBaseData);
                (game as MatchGame).ConnectSucc();
            }
            // Runs the same data reset and login handling as the first init, so a fresh login
            // sends prepare again and a reconnect runs the reconnect steps.
            initData();
            initGameBegin();

        }
        //碰球信息
        else if (data.EventKey == GameConfig.EVENT_TABLE_TO_GAME_HITBALL)
        {
            // Data1 and Data2 are passed to the game's hitBall.
            EventData<string, Number3D, Number3D> realData = (EventData<string, Number3D, Number3D>)data;
            game.hitBall(realData.Data1, realData.Data2);
        }
        //为了兼容掉线回来什么也没干的情况,服务器直接传给我一个打球的数据
        else if (data.EventKey == GameConfig.EVENT_ROOM_MYTURN_RECEIVE_HIT)
        {
            EventData<string, Number3D, Number3D> realData = (EventData<string, Number3D, Number3D>)data;
            game.hitBall(realData.Data1, realData.Data2, true);
        }
		else if (data.EventKey == GameConfig.EVENT_TABLE_ONLINE_COUNT_DOWN)
        {
        }
        else if (data.EventKey == GameConfig.EVENT_ROOM_GO_BACK_HALL)
        {
            // Tells the server the player is leaving the current table and stores the auto-enter
            // data for the hall. Only when the current scene index is 2 does it load another
            // scene: index 3 when the network is unreachable, otherwise index 1.
            SocketManager.Instance.Sender.sendBackHall(GameConfig.hallAllotRoomData.tableID);
            EventData<string, BackHallAutoEnterData> autoEnterData = (EventData<string, BackHallAutoEnterData>)data;
            AppController.Instance.XData.backHallAutoEnterData = autoEnterData.Data;
            BACK_TO_HALL_ENTER enterType = autoEnterData.Data.autoEnter;
            if (Application.loadedLevel == 2)
            {
                DebugUtils.Log("AppConfig.Instance.NetworkReach=" + AppConfig.Instance.NetworkReach, null);
                Application.LoadLevel(AppConfig.Instance.NetworkReach == NetworkReachability.NotReachable ? 3 : 1);
            }
        }
        else if (data.EventKey == GameConfig.EVENT_ROOM_GO_LAST_STEP)
        {
            DebugUtils.Log("GameConfig.EVENT_ROOM_GO_LAST_STEP", null);
            // The local variable hides the game field. The as cast yields a SingleGame only when
            // createGame built one, which happens for the Practice type.
            SingleGame game = this.game as SingleGame;
            game.getToLastStep();
        }
        else if (data.EventKey == GameConfig.EVENT_ROOM_SINGLE_GAME_AGAIN)
        {
            DebugUtils.Log("GameConfig.EVENT_ROOM_SINGLE_GAME_AGAIN", null);
            SingleGame game = this.game as SingleGame;
            game.getToAgain();
        }
        else if (data.EventKey == GameConfig.EVENT_ROOM_GO_AGAIN)
        {
            // Only gameInit runs here, without the gameStart that the stand-alone restart branches
            // call first.
            this.game.gameInit();
        }
        else if (data.EventKey == GameConfig.EVENT_UI_ENTER_ONE_BALL)
        {
            // A myTargetBall of 0 hides the player's ball library; any other value shows it.
            uiControl.getPubView.showPlayerBallLib(!(GameConfig.myTargetBall == 0));
        }
        else if (data.EventKey == GameConfig.EVENT_ROOM_SET_PUB_BALL)
        {
            tableControl.setTableGolfBag();
        }
        else if (data.EventKey == GameConfig.EVENT_ROOM_GO_CHANGE_TABLE)
        {
            // Leaves the current table, then asks for a new room using the current roomID, the int
            // carried by the event, several player fields and the server version code. It
            // registers OnServerHandler for the allocation result, shows a loading view with 6 and
            // a cancel callback, and resets the game. closeDelayLoading later removes that
            // listener.
            AppController controller = AppController.Instance;

            PlayerData playerData = controller.Player;
            EventData<string, int> eventData = (EventData<string, int>)data;
            SocketManager.Instance.Sender.sendBackHall(GameConfig.hallAllotRoomData.tableID);
            SocketManager.Instance.Sender.sendRedistributionRoom(GameConfig.roomLoginData.roomID, eventData.Data,
    		                                      playerData.Level, playerData.Money, playerData.Ticket, playerData.Rate, AppConfig.Instance.ServerVersionCode);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Allot_Result, OnServerHandler);
            UIManager.ShowRoomDelayLoading(6, dealWithCancelOverLoading);
            this.game.gameInit();
        }
        else if(data.EventKey == "battle room to private room")
        {
            // Same pattern as a table change, except the server reply comes as a private room
            // allocation.
            SocketManager.Instance.Sender.sendBackHall(GameConfig.hallAllotRoomData.tableID);
            UIManager.ShowRoomDelayLoading(6, dealWithCancelOverLoading);
            this.game.gameInit();
            SocketManager.RegistListener(CmdServer.Cmd_Back_Private_Room_Allocation, OnServerHandler);
        }
        else if (data.EventKey == GameConfig.EVENT_STAND_ALONE_OVER_NEXT_LEVEL)
        {
            // The next level is looked up in the same group as levelID + 1, so finishing level 3
            // loads level 4. That key must exist in the group's levelDataDict for the lookup to
            // succeed.
            EventData<string, StandAloneLevelData> standAloneData = (EventData<string, StandAloneLevelData>)data;
            StandAloneLevelData curData = standAloneData.Data;
            DebugUtils.Log("EVENT_STAND_ALONE_OVER_NEXT_LEVEL levelID=" + curData.levelID, null);
            GameConfig.curSAloneLevelData = AppController.Instance.XConfig.standAloneConfig.standAloneStandardDict[curData.groupID].levelDataDict[curData.levelID + 1];
			StandAloneGame curGame = (StandAloneGame)game;
			// gameStart runs before gameInit, as in initGame, and the direct cast requires a
			// StandAloneGame.
			curGame.gameStart();
			curGame.gameInit();
        }
        else if(data.EventKey == GameConfig.EVENT_STAND_ALONE_OVER_AGAIN)
        {
			StandAloneGame curGame = (StandAloneGame)game;
			curGame.gameStart();
			curGame.gameInit();
        }
        else if (data.EventKey == GameConfig.EVENT_STAND_ALONE_LEVEL_WIN)
        {
            EventData<string, StandAloneLevelData> standAloneData = (EventData<string, StandAloneLevelData>)data;
            StandAloneLevelData curData = standAloneData.Data;
            // With no network, getStandAloneAllData is called and its result is dropped. Otherwise
            // the same result is sent through PhpCaller.
            if (AppConfig.Instance.NetworkReach == NetworkReachability.NotReachable)
            {
                AppController.Instance.XConfig.standAloneConfig.getStandAloneAllData();
            }
            else
            {
                var connecter = LoaderManager.Instance.PhpCaller;
                connecter.SendSubStandAloneAllData(AppController.Instance.XConfig.standAloneConfig.getStandAloneAllData());
            }
        }
        else if (data.EventKey == GameConfig.EVENT_MATCH_ENTER_ROOM)
        {
            // Re-initialises the views and the game much as the refresh branch does, then stores
            // the rival's data as both the current and the last rival. Both players' remaining
            // time is set to the round's gameTime, the rival's cue is built from the rival's dress
            // data, and the prepare request is sent.
            initBeforUI();
            tableControl.initFace();
            uiControl.initFace();
            this.game.gameInit();
			initData();
            EventData<string,MatchAroundBaseData,PlayerData> realData = (EventData<string, MatchAroundBaseData, PlayerData>)data;
            var matchAroundBaseData = realData.Data1;
            var playerData = realData.Data2;
            GameConfig.rivalPlayerData = playerData;
            GameConfig.lastRivalPlayerData = playerData;
            GameConfig.matchAroundBaseData = matchAroundBaseData;
            // The chained assignment gives both clocks the same value; a gameTime of 300 sets both
            // to 300.
            GameConfig.selfTotalLeftTime = GameConfig.rivalTotalLeftTime = matchAroundBaseData.gameTime;
            CueGoodsOwned curRivalCue = new CueGoodsOwned();
            curRivalCue.createCueGoods(GameConfig.rivalPlayerData.dressData.Cue);
            GameConfig.curRivalCue = curRivalCue;
            matchPrepare();
            DebugUtils.Log("data.EventKey==GameConfig.EVENT_MATCH_ENTER_ROOM listen", null);
        }
        else if (data.EventKey == GameConfig.EVENT_CHANGE_CUE_SUCC)
        {
            EventData<string, bool> eventData = (EventData<string, bool>)data;
            // The cue refreshes when curTurn is 1 and the flag is true, when curTurn is not 1 and
            // the flag is false, or in any offline game. For example, curTurn 2 with a true flag
            // online leaves the cue unchanged.
            if ((GameConfig.curTurn == 1 && eventData.Data) || (GameConfig.curTurn != 1 && !eventData.Data) || !GameConfig.isOnLineGame)//换杆
            {
                tableControl.refreshCue(eventData.Data);
            }
			// Practice also refreshes the goods shown in the room view, whether or not the cue was
			// refreshed.
			if (gameType == GameType.Practice)
            {
                uiControl.getPubView.refreshMyGoods(true, true);
            }
        }
        else if (data.EventKey == GameConfig.EVENT_CHANGE_TURN_REST)
        {
            // A turn-change reset stops any shot in progress on the cue.
            tableControl.billiardCue.stopShot();
        }
    }

    /// <summary>
    /// Data1 selects the sound, and Data2 carries per-sound values such as volume, otherParm,
    /// otherParm2, playOrStop and isLoop. Sound types without a case play nothing.
    /// </summary>
    private void onSoundEvent(IEventData<string> data){
        SoundEffect sound = SoundEffect.Instance;
        EventData<string, GameConfig.GAME_SOUND, SoundPlayData> realData = (EventData<string, GameConfig.GAME_SOUND, SoundPlayData>)data;
        SoundPlayData soundData = realData.Data2;
        switch (realData.Data1)
        {
            case GameConfig.GAME_SOUND.BALL_BALL:
                sound.PlayEffect(sound.SndHitEffect, realData.Data2.volume);
                break;
            case GameConfig.GAME_SOUND.BALL_ENTER_SPEEK_NUMBER:
                // Started by its string name, which is the form Unity's StopCoroutine by name can
                // stop.
                StartCoroutine("delayToSpeekNumber", realData.Data2);
                break;
            case GameConfig.GAME_SOUND.BALL_INTO_POCKET:
                sound.PlayEffect(sound.SndPocketEffect);
                break;
            case GameConfig.GAME_SOUND.COMBO_BEYOND:
                dealWithCombo(soundData);
                break;
            case GameConfig.GAME_SOUND.COMBO_BEYOND_FAIL:
                // Counts 3 to 5 play a jeer and 6 to 8 a strong jeer; any other count, such as 2
                // or 9, plays nothing.
                int comboTotalCount = soundData.otherParm2;
                //嘘声
                if (comboTotalCount >= 3 && comboTotalCount <= 5)
                {
                    sound.PlayVoice(sound.SndJeer);
                }
                else if (comboTotalCount >= 6 && comboTotalCount <= 8)
                {
                    sound.PlayVoice(sound.SndStrongJeer);
                }
                break;
            case GameConfig.GAME_SOUND.COUNT_DOWN:
                dealWithCoundown(realData.Data2);
                break;
            case GameConfig.GAME_SOUND.TABLE_SIDE:
                sound.PlayEffect(sound.SndSideEffect, realData.Data2.volume);
                break;
            case GameConfig.GAME_SOUND.FOUL:
                dealWithFoul(soundData);
                break;
            case GameConfig.GAME_SOUND.DROP_OFF:
                sound.PlayEffect(sound.SndOfflineEffect);
                break;
            //回合
            case GameConfig.GAME_SOUND.CHANGE_TURN:
                // Started from an IEnumerator rather than by name, so a string-based StopCoroutine
                // cannot stop it.
                StartCoroutine(dealWithChangTurn(soundData.otherParm2));
                break;
            //赢
            case GameConfig.GAME_SOUND.WIN:
                sound.PlayEffect(sound.SndWinEffect);
                break;
            //输
            case GameConfig.GAME_SOUND.LOSE:
                sound.PlayEffect(sound.SndLoseEffect);
                break;
            //游戏开始
            case GameConfig.GAME_SOUND.GAEM_BEGIN:
                // The game-begin case plays both an effect and a voice.
                sound.PlayEffect(sound.SndDingDongEffect);
                sound.PlayVoice(sound.SndGameBegin);
                break;
            case GameConfig.GAME_SOUND.BEGIN_HIT:
                // An otherParm2 of 1 picks the self voice; any other value picks the rival voice.
                // The next two cases use the same 1-or-other split.
                if (soundData.otherParm2 == 1)
                {
                    sound.PlayVoice(sound.SndSelfBeginHit);
                }
                else
                {
                    sound.PlayVoice(sound.SndRivalBeginHit);
                }
                break;
            case GameConfig.GAME_SOUND.CUE_BALL_HIT:
                sound.PlayEffect(sound.SndCueBallHit);
                break;
            case GameConfig.GAME_SOUND.NEED_HIT_BIG_OR_SMALL_BALL:
                if (soundData.otherParm2 == 1)
                {
                    sound.PlayVoice(sound.SndHitSmallBall);
                }
                else
                {
                    sound.PlayVoice(sound.SndHitBigBall);
                }
                break;
            case GameConfig.GAME_SOUND.OVER_AGAIN:
                if (soundData.otherParm2 == 1)
                {
                    sound.PlayVoice(sound.SndManAgain);
                }
                else
                {
                    sound.PlayVoice(sound.SndWomanAgain);
                }
                break;
            case GameConfig.GAME_SOUND.OVER_EXIT:
                if (soundData.otherParm2 == 1)
                {
                    sound.PlayVoice(sound.SndManExit);
                }
                else
                {
                    sound.PlayVoice(sound.SndWomanExit);
                }
                break;
        }
        
    }

    /// <summary>
    /// Waits otherParm seconds, then passes otherParm2 minus 1 to PlayNumberEffect; an otherParm2
    /// of 8 passes 7.
    /// </summary>
    private IEnumerator delayToSpeekNumber(SoundPlayData data)
    {
        yield return new WaitForSeconds(data.otherParm);
        SoundEffect.PlayNumberEffect(data.otherParm2-1);
    }

    /// <summary>
    /// After a half-second delay, turn 1 plays the self-turn voice plus the ding-dong effect, and
    /// any other turn plays only the rival-turn voice.
    /// </summary>
    private IEnumerator dealWithChangTurn(int turn)
    {
        yield return new WaitForSeconds(0.5f); 
        SoundEffect sound = SoundEffect.Instance;
        if (turn == 1)
        {
            sound.PlayVoice(sound.SndSelfTurn);
            sound.PlayEffect(sound.SndDingDongEffect);
        }
        else
        {
            sound.PlayVoice(sound.SndRivalTurn);
        }
    }

    /// <summary>
    /// otherParm is read as a float and compared with exactly 1 and exactly 0; any other value
    /// plays nothing. The voice clip is chosen first and played once at the end.
    /// </summary>
    private void dealWithFoul(SoundPlayData data)
    {
        SoundEffect sound = SoundEffect.Instance;
        AudioClip playerSound = null;
        float isOverGameFoul = data.otherParm;
        int foulType = data.otherParm2;
        // True when the id in isLoop equals the local player's Mid, which selects the Rival...Win
        // clips below instead of the Self...Lose ones. selfPlayerData must be non-null here.
        bool isRivalDoBadAction = GameConfig.selfPlayerData.Mid == data.isLoop;
        if (isOverGameFoul == 1)
        {
            // Types 1 and 2 share a clip pair. Types other than 1 to 4 leave the clip null, so a
            // game-ending foul of such a type is silent.
            switch (foulType)
            {
                case 1:
                case 2:
                    playerSound = isRivalDoBadAction ? sound.SndRivalEnterEightWin : sound.SndSelfEnterEightLose;
                    break;
                case 3:
                    playerSound = isRivalDoBadAction ? sound.SndRivalFiveTimeOutWin : sound.SndSelfFiveTimeOutLose;
                    break;
                case 4:
                    playerSound = isRivalDoBadAction ? sound.SndRivalThreeFoulWin : sound.SndSelfThreeFoulLose;
                    break;
            }
        }
        else if (isOverGameFoul == 0)
        {
            //本地自由球，不播定
            if (GameConfig.curTurn == 1)
            {
                // On the local turn every foul type except 7 plays the free-ball voice, and no
                // ding-dong plays.
                if (foulType != 7)
                {
                    playerSound = sound.SndFreeBall;
                }
            }
            else
            {//对手犯规，会加一个普通犯规的音效（除了跳蓝时间过长犯规外）
                // Type 3 has no case, so it gets only the ding-dong effect. Type 7 adds a voice
                // only when curTurn differs from lastTurn.
                switch (foulType)
                {
                    case 1:
                        playerSound = sound.SndFoulTimeOut;
                        break;
                    case 2:
                        playerSound = sound.SndFoulNoFirstRight;
                        break;
                    case 4:
                        playerSound = sound.SndFoulNoFirstRight;
                        break;
                    case 5:
                        playerSound = sound.SndFoulNoHitSide;
                        break;
                    case 6:
                        playerSound = sound.SndFoulEnterWhite;
                        break;
                    case 7:
                        if (GameConfig.curTurn != GameConfig.lastTurn)
                        {
                            playerSound = sound.SndFoulEnterEight;
                        }
                        break;
                }
                // Plays for every foul type on the other player's turn, before the voice below.
                sound.PlayEffect(sound.SndFoulDingDongEffect);
            }
        }
        if (playerSound != null)
        {
            sound.PlayVoice(playerSound, 1, 0.5f);
        }
    }

    /// <summary>
    /// The combo count voice always plays. Counts 4 to 8 each add an escalating applause clip, so a
    /// count of 3 or 9 plays only the number.
    /// </summary>
    private void dealWithCombo(SoundPlayData data)
    {
        SoundEffect sound = SoundEffect.Instance;
        int count = data.otherParm2;
        int effectType=0;
        AudioClip soundClip = null;
        //数字
        SoundEffect.PlayComboVoice(count);
        switch (count)
        {
            case 4:
                soundClip = sound.SndWakeApplause;
                break;
            case 5:
                soundClip = sound.SndStrongApplause;
                break;
            case 6:
                soundClip = sound.SndUninterruptedApplause;
                break;
            case 7:
                soundClip = sound.SndUninterAppCheer;
                break;
            case 8:
                soundClip = sound.SndStrongUniterAppCheer;
                break;
        }
        if (soundClip != null)
        {
            sound.PlayEffect(soundClip, 1, false, 1);
        }
    }

    /// <summary>
    /// A playOrStop of 0 stops the countdown effect; any other value starts it with true as the
    /// third argument.
    /// </summary>
    private void dealWithCoundown(SoundPlayData data)
    {
        SoundEffect sound = SoundEffect.Instance;
        if (data.playOrStop == 0)
        {
            sound.StopSoundEffect(sound.SndCountDownEffect);
        }
        else
        {
            sound.PlayEffect(sound.SndCountDownEffect, 1, true);
        }
    }

	/// <summary>
	/// The loading view's cancel callback broadcasts a back-to-hall event with normal data, which
	/// onEvent's back-hall branch handles, and then closes the loading view.
	/// </summary>
	private void dealWithCancelOverLoading()
	{
		BackHallAutoEnterData data;
		data = new BackHallAutoEnterData();
		data.setNormalData();
		RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_GO_BACK_HALL, data);//break room. 取消自动匹配后会退大厅
		closeDelayLoading();
	}

	/// <summary>
	/// Removes both allocation listeners whichever one was registered, then closes and disposes the
	/// room loading view by its path.
	/// </summary>
	private void closeDelayLoading()
	{
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Allot_Result, OnServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Private_Room_Allocation, OnServerHandler);
		UIManager.Instance.CloseAndDispose ("loading/LoadingRoomView");
	}

	/// <summary>
	/// On a failed allocation, either case shows an error tip and returns. This handler never calls
	/// closeDelayLoading, so the loading view and the listener stay until the cancel callback or
	/// the refresh branch runs.
	/// </summary>
	private void OnServerHandler (IEventData<CmdServer> data)
	{
		switch (data.EventKey) {
		case CmdServer.Cmd_Back_Allot_Result:
			EventData<CmdServer, HallAllotRoomResultData> midData = (EventData<CmdServer, HallAllotRoomResultData>)data;
			HallAllotRoomResultData hallData = midData.Data;
			if (hallData.allotResult != 1)//分配房间失败
			{
				UIManager.ShowSystemTips ("分配房间失败，请检查您的网络！", UIManager.SystemTipType.ErrorType, 2);
				return;
			}
			// A successful table allocation is stored globally before dealWithGoLogin uses its
			// tableID.
			GameConfig.hallAllotRoomData = hallData;
			AppController.Instance.dealWithGoLogin (hallData.tableID);
			break;
        case CmdServer.Cmd_Back_Private_Room_Allocation:
            EventData<CmdServer, HallJoinPriData> midDataOne = (EventData<CmdServer, HallJoinPriData>)data;
            HallJoinPriData hallDataOne = midDataOne.Data;
            if (hallDataOne.result != 1)//分配房间失败
            {
                UIManager.ShowSystemTips("分配房间失败，请检查您的网络！", UIManager.SystemTipType.ErrorType, 2);
                return;
            }
            // The long id becomes the table id used for later back-to-hall requests, and the short
            // id selects the new place, which the refresh branch then reads as the place type.
            GameConfig.hallAllotRoomData.tableID = hallDataOne.tableLongID;
            GameConfig.gamePlace = AppController.Instance.XData.PlaceData.GetPlaceById(hallDataOne.tableShortID);
            AppController.Instance.privateRoomLogin(hallDataOne.tableLongID, hallDataOne.tableShortID);
            break;
		}
	}

    /// <summary>
    /// Called only from the match-enter branch, after the rival and clock data are stored.
    /// </summary>
    private void matchPrepare()
    {
		SocketManager.Instance.Sender.sendPrepareGame();
    }

    /// <summary>
    /// Has no body; initGameBegin calls it with false on the match path.
    /// </summary>
    private void setRoomUIVisible(bool show)
    {
    }
}
