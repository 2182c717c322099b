/*
 * Gathers HTTP and socket results and drives startup as a chain in which each handled response
 * starts the next request. The login response fills Player and caches, and InitGame requests hall
 * data. The lobby, cue, props and task responses each call the next loader. The task progress
 * response opens the socket, and socket events then do the hall login, reconnect checks, room and
 * match login and kick handling. Start must run before any of these events arrive, because it
 * creates XData, XConfig and countDict; the first five error logs are also forwarded to the
 * server.
 */
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;

using data;
using error;
using LitJson;
using System.Collections.Generic;

/**
 * 汇集Http和Socket返回的数据 
 * 
 * */
public class AppController : MonoBehaviour
{

    /// <summary>
    /// Replaced on every login response; the socket sends read Mid, Level, Money and Name from it,
    /// so they only work once the HTTP login has been handled.
    /// </summary>
    public PlayerData Player;
    public XGameData XData;
    public XDataConfig XConfig;
    /// <summary>
    /// Keys of one-time statistics already sent ("socketConnect", "loginHallSucc"), so reconnects
    /// and repeated hall logins do not report them again.
    /// </summary>
    private Dictionary<string, bool> countDict;
    private static AppController _instance;
    /**
	 * 整个程序生命周期中只会有一个实例
	 */
    public static AppController Instance
    {
        // Null until Awake runs; holds whichever AppController woke last.
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // LoaderManager and SocketManager are added on this same GameObject before Start, which
        // registers listeners on them and uses their Instance.
        _instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;
        gameObject.AddComponent<LoaderManager>();
        gameObject.AddComponent<SocketManager>();


    }

    void OnApplicationPause(bool isPause)
    {
    }

    // Use this for initialization
    void Start()
    {
        // Hooked first, so errors raised while the configs below are built are already reported.
        initDebug();
        countDict = new Dictionary<string, bool>();
        XData = new XGameData();

        XConfig = new XDataConfig();
        XConfig.Init();
        // Needs OutResourse.Instance to be awake before this Start; the login handler later reads
        // LevelSets to derive level and title from experience.
        XConfig.LevelSets.SetConfig(XmlHelper.Parse(OutResourse.Instance.ResLevelConfig));
        // Each key here must match a case in OnHttpHandler and a RemoveListener call in OnDestroy;
        // a key changed in only one place leaves a case unreachable or a listener registered. Keys
        // containing {0} are used as literal strings.
        LoaderManager.RegistListener("?m=member&p=login", OnHttpHandler);
        LoaderManager.RegistListener("?m=scenes&p=gateway&cmd=lobby", OnHttpHandler);
        LoaderManager.RegistListener("data/cue_{0}.assetbundle", OnHttpHandler);
        LoaderManager.RegistListener("?m=props&p=action&cmd=getUserCue", OnHttpHandler);//1.1.5上线此接口
        LoaderManager.RegistListener("data/tasks_{0}.assetbundle", OnHttpHandler);//任务配置表、兑换表资源
        LoaderManager.RegistListener("?m=task&p=action&cmd=taskData", OnHttpHandler);//任务进度

        // The same matching rule holds for these commands, OnServerHandler's cases and OnDestroy.
        SocketManager.RegistListener(CmdServer.Cmd_Connected, OnServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Login_Result, OnServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_Back_Game_Login_Result, OnServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MathcROOM_Login_Result, OnServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_EnterMatch_Result, OnServerHandler);//比赛入场券进入
        SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Kick_User, OnServerHandler);//踢出用户
    }

    /// <summary>
    /// Each case is one step of the startup chain; the task progress step is the last and connects
    /// the socket.
    /// </summary>
    private void OnHttpHandler(IEventData<string> data)
    {
        switch (data.EventKey)
        {
            case "?m=member&p=login":
                XData.needStatistics("php_loginSucc");
                //send stand alone data
                string str = PlayerCache.UserStandAloneData;
                // Offline play data is uploaded Base64-encoded from the system default encoding,
                // keyed by the mid cached before this login's player is stored below.
                if (!string.IsNullOrEmpty(str))
                {
                    LoaderManager.Instance.PhpCaller.SendOffLineSubStandAloneAllData(PlayerCache.UserMid, System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(str)));

                }
                // The login event is expected to be an EventData carrying a PlayerData; any other
                // payload type throws InvalidCastException here.
                Player = ((EventData<string, PlayerData>)data).Data;
                // Level is recomputed locally from Exp through the level config rather than taken
                // from the response.
                Player.Level = XConfig.LevelSets.GetLevelByExp(Player.Exp).Level;
                XData.TempPointName = XConfig.LevelSets.GetTitleByExpAndPoint(Player.Exp, Player.Point);
                PlayerCache.UserMid = Player.Mid;
                PlayerCache.UserMoney = Player.Money;
                Dictionary<string, string> otherInfo = new Dictionary<string, string>();
                otherInfo.Add("name", Player.Name);
                otherInfo.Add("level", Player.Level.ToString());
                otherInfo.Add("ticket", Player.Ticket.ToString());
                // Same title as TempPointName above, stored in the JSON together with name, level
                // and ticket.
                otherInfo.Add("point", XConfig.LevelSets.GetTitleByExpAndPoint(Player.Exp, Player.Point));
                PlayerCache.UserOtherInfo = JSONFXControl.getJsonString(otherInfo);
                // Runs last, after Player and the caches are filled.
                InitGame();

                break;
            case "?m=scenes&p=gateway&cmd=lobby":
                XData.needStatistics("php_lobbySucc");
                LoaderManager.Instance.PhpCaller.CallGoodsConfig();
                LoaderManager.Instance.PhpCaller.CallCueSpriteResourse();
                LoaderManager.Instance.PhpCaller.CallCueIconResourse();
                break;
            case "data/cue_{0}.assetbundle":
                LoaderManager.Instance.PhpCaller.CallUserPropsData();
                break;
            case "?m=props&p=action&cmd=getUserCue":
                LoaderManager.Instance.PhpCaller.CallTasksConfig();
                break;
            case "data/tasks_{0}.assetbundle":
                LoaderManager.Instance.PhpCaller.CallTaskProgress();
                break;
            case "?m=task&p=action&cmd=taskData":

                // The heartbeat is created here and again after hall login; createHeart adds at
                // most one component.
                ConnectServer();
                createHeart();
                break;
        }
    }
    private void InitGame()
    {
        // Cancelling first keeps repeated logins from stacking several callOnline loops; the first
        // call comes after 1 second, then one every 600 seconds (10 minutes).
        CancelInvoke("callOnline");
        InvokeRepeating("callOnline", 1, 600);

        LoaderManager.Instance.PhpCaller.CallHallData();
    }
    public void ConnectServer()
    {
        // Closing an open socket first keeps a single connection; each new connection then raises
        // Cmd_Connected, which sends the hall login.
        if (SocketManager.Instance.IsConnected)
        {
            SocketManager.Instance.Close();
        }
        SocketManager.Instance.Connect(AppConfig.Instance.IP, AppConfig.Instance.Port);
    }

    /**
	 * 检查重连
	 **/
    public void checkReconnect()
    {
        // roomID comes from the last hall login. With 12, the player rejoins room 12. With -2, the
        // match is re-entered using roomLevel as the place id. With 0 or any other value, a
        // go-back-hall broadcast is sent only when the current place is a money, earn-chip or
        // challenge type, which needs GameConfig.gamePlace to be set.
        int roomID = XData.hallLoginData.roomID;


        DebugUtils.Log(new string[] { "checkReconnect roomID=" + roomID });
        if (roomID > 0)
        {
            dealWithGoLogin(roomID);
        }
        else if (roomID == -2)
        {//重连比赛场
            DebugUtils.Log(new string[] { " XData.PlaceData=" + XData.PlaceData });
            GameConfig.gamePlace = XData.PlaceData.GetPlaceById(XData.hallLoginData.roomLevel);
            SocketManager.Instance.Sender.sendRequestMatchEnter(Player, XData.hallLoginData.roomLevel, AppConfig.Instance.Channel, AppConfig.Instance.VersionCode);
        }
        else if (GameConfig.gamePlace.PlaceType == GameType.Money || GameConfig.gamePlace.PlaceType == GameType.EarnChip || GameConfig.gamePlace.PlaceType == GameType.Challenge)
        {
            BackHallAutoEnterData data = new BackHallAutoEnterData();
            data.setNormalData();
            RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, data);
        }
    }

    public void dealWithGoLogin(int roomID)
    {
        DebugUtils.Log(new string[] { "dealWithGoLogin roomID=" + roomID });
        PlayerData player = Player;
        // Room login sends the player's mid, level, name and the app's channel, version and key;
        // the other numeric arguments are fixed literals.
        SocketManager.Instance.Sender.sendLoginRoom(player.Mid, roomID, 1, AppConfig.Instance.Channel, 0, AppConfig.Instance.VersionCode, Player.Level, -1, 0, AppConfig.Instance.Mtkey, player.Name, player);
    }

    public void privateRoomLogin(int roomID, int placeId)
    {
        DebugUtils.Log(new string[] { "privateRoomLogin roomID=" + roomID });
        PlayerData player = Player;
        // Same as dealWithGoLogin, but also sends placeId and omits the -1 argument.
        SocketManager.Instance.Sender.sendPrivateRoomLogin(player.Mid, roomID, placeId, 1, AppConfig.Instance.Channel, 0, AppConfig.Instance.VersionCode, Player.Level, 0, AppConfig.Instance.Mtkey, player.Name, player);
    }
    private void OnServerHandler(IEventData<CmdServer> e)
    {
        switch (e.EventKey)
        {
            case CmdServer.Cmd_Connected:
                // The hall login is sent on every connect, including reconnects, while its
                // statistic is counted once per run through countDict.
                SocketManager.Instance.Sender.sendLoginHall(Player.Mid, 1, AppConfig.Instance.Channel, AppConfig.Instance.Channel, AppConfig.Instance.VersionCode, AppConfig.Instance.ServerVersionCode, Player.Level, Player.Money, 0, 0, 0);
                if (!countDict.ContainsKey("socketConnect"))
                {
                    XData.needStatistics("socketConnect");
                    countDict.Add("socketConnect", true);
                }
                break;
            case CmdServer.Cmd_Back_Hall_Login_Result:
                EventData<CmdServer, HallLoginData> loginHallEvent = ((EventData<CmdServer, HallLoginData>)e);
                // Stored before checkReconnect, which reads roomID and roomLevel from it.
                XData.hallLoginData = loginHallEvent.Data;
                GameConfig.MatchHallID = XData.hallLoginData.roomHallID;
                if (!countDict.ContainsKey("loginHallSucc"))
                {
                    XData.needStatistics("loginHallSucc");
                    countDict.Add("loginHallSucc", true);
                }
                createHeart();
                checkReconnect();
                break;
            case CmdServer.Cmd_Back_Game_Login_Result:
                EventData<CmdServer, RoomLoginData> gameLoginEvent = ((EventData<CmdServer, RoomLoginData>)e);
                RoomLoginData gameLoginData = gameLoginEvent.Data;
                dealWithNormalLoginBack(gameLoginData);
                break;
            case CmdServer.Cmd_EnterMatch_Result:
                intoMatchGame();
                break;
            case CmdServer.Cmd_MathcROOM_Login_Result:
                EventData<CmdServer, MatchRoomRecData> matchLoginEvent = ((EventData<CmdServer, MatchRoomRecData>)e);
                MatchRoomRecData matchLoginData = matchLoginEvent.Data;
                dealWithMatchLoginBack(matchLoginData);
                break;
            case CmdServer.Cmd_Back_Hall_Kick_User:
                EventData<CmdServer, int> kickUserReasonEvent = ((EventData<CmdServer, int>)e);
                // Kick reason 260 is the repeated-login case. The heartbeat is disabled and its loop
                // cancelled so this client stops pinging while the other session is active. The
                // error is shown for every reason.
                if (kickUserReasonEvent.Data == 260)
                {//重复登陆
                    NetHeart netHeart = gameObject.GetComponent<NetHeart>();
                    if (netHeart != null)
                    {
                        netHeart.enabled = false;
                        netHeart.CancelInvoke();
                    }
                }
                ErrorManager.showErrorCode(kickUserReasonEvent.Data, null, null, ErrorManager.ERROR_PLACE.SERVER);
                break;
        }
    }

    private void createHeart()
    {
        DebugUtils.Log(new string[] { "createHeart" });
        if (gameObject.GetComponent<NetHeart>() == null)
        {
            gameObject.AddComponent<NetHeart>();
        }

    }

    /**
	 * 处理登陆返回
	 **/
    private void dealWithLoginBack(int reconnect, int loginSucc, int errorCode, int roomLevel)
    {
        // A user cancel swallows exactly one login result and clears the flag.
        if (XData.userCancelEnterRoom)
        {
            DebugUtils.Log(new string[] { "user cancel enter room return" });
            XData.userCancelEnterRoom = false;
            return;
        }
        if (loginSucc == 1)
        {
            if (reconnect == 0)
            {
                DebugUtils.Log(new string[] { "tips:", "loginSucc" });
            }
            else if (reconnect == 1)
            {
                DebugUtils.Log(new string[] { "tips:", "reconnect loginSucc" });
                // On a reconnect the place is rebuilt from the room level, since the client may
                // not hold it yet.
                GameConfig.gamePlace = XData.PlaceData.GetPlaceById(roomLevel);
            }
            // Loads scene index 2 if another scene is active; otherwise the already loaded scene
            // is told to refresh and init the room.
            if (Application.loadedLevel != 2)
            {
                Application.LoadLevel(2);
            }
            else {
                UIManager.Instance.Message.Boardcast("refresh_room_and_init_room");
            }
        }
        else
        {
            ErrorManager.showErrorCode(errorCode, null, null, ErrorManager.ERROR_PLACE.SERVER);
        }
    }

    /**
	 * 处理普通登陆返回
	 **/
    private void dealWithNormalLoginBack(RoomLoginData data)
    {
        // roomLoginData is kept only on success; roomSession is the value passed on as the room
        // level used for a reconnect.
        int reconnect = data.reconnect;
        int loginSucc = data.successLogin;
        if (loginSucc == 1)
        {
            GameConfig.roomLoginData = data;

        }
        dealWithLoginBack(reconnect, loginSucc, data.errorCode, data.roomSession);
    }

    /**
	 * 处理比赛场登陆返回
	 **/
    private void dealWithMatchLoginBack(MatchRoomRecData data)
    {

        int reconnect = data.reconnection;
        int loginSucc = data.succ;
        // Position is set to 1 whether or not this login succeeded, and intoMatchGame later reads
        // it.
        GameConfig.matchGameData.EnterResult.Position = 1;
        if (loginSucc == 1)
        {
            GameConfig.matchLoginData = data;
			
        }
        dealWithLoginBack(reconnect, loginSucc, data.errorCode, data.roomLevel);
    }

    private void intoMatchGame() {
        // Reads the result stored in GameConfig rather than the event payload, so it must be
        // filled before Cmd_EnterMatch_Result is raised. When the place is a match, Position 1
        // sends a room login for RoomId and any other position loads scene 2 asynchronously; a
        // non-match place only logs an error.
        MatchEnterResult enterResult = GameConfig.matchGameData.EnterResult;
        if (enterResult.Success == 1) {
            int roomHallId = enterResult.RoomHallID;
            GameConfig.MatchHallID = roomHallId;
            if (enterResult.Reconnect == 1) {
                GameConfig.gamePlace = XData.PlaceData.GetPlaceById(enterResult.RoomLevel);
            }
            if (GameConfig.gamePlace.PlaceType == GameType.Match) {
                if (enterResult.Position == 1) {
                    dealWithGoLogin(enterResult.RoomId);
                } else {
                    Application.LoadLevelAsync(2);
                }
            } else {
                DebugUtils.LogError("roomId error:", GameConfig.gamePlace.PlaceId);
            }

        } else {
            DebugUtils.LogError("error:", "into match failed!");
        }

    }

    /// <summary>
    /// Called by name through InvokeRepeating in InitGame, so renaming it silently stops the online
    /// callback.
    /// </summary>
    void callOnline()
    {
        LoaderManager.Instance.PhpCaller.CallbackOnline();
    }

    void OnDestroy()
    {
        // Removes exactly the keys registered in Start, then disposes the socket manager.
        LoaderManager.RemoveListener("?m=member&p=login", OnHttpHandler);
        LoaderManager.RemoveListener("?m=scenes&p=gateway&cmd=lobby", OnHttpHandler);
        LoaderManager.RemoveListener("data/cue_{0}.assetbundle", OnHttpHandler);
        LoaderManager.RemoveListener("?m=props&p=action&cmd=getUserCue", OnHttpHandler);
        LoaderManager.RemoveListener("data/tasks_{0}.assetbundle", OnHttpHandler);
        LoaderManager.RemoveListener("?m=task&p=action&cmd=taskData", OnHttpHandler);

        SocketManager.RemoveListener(CmdServer.Cmd_Connected, OnServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Login_Result, OnServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Game_Login_Result, OnServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MathcROOM_Login_Result, OnServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_EnterMatch_Result, OnServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Kick_User, OnServerHandler);
        SocketManager.Instance.Dispose();
    }

    private void initDebug()
    {
        UnityEngine.Application.RegisterLogCallback(dealWithDebug);
    }

    /// <summary>
    /// Counts error and exception logs; only the first five are sent to the server, and the counter
    /// keeps increasing after that.
    /// </summary>
    int numUnusual = 0;
    private void dealWithDebug(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                // In debug builds errors also appear on screen through NGUIDebug, whether or not
                // they are sent.
                NGUIDebug.Log("Error:\n\tLogString:\n\t\t\t" + logString + "\n\tStackTrace:\n\t\t\t" + stackTrace + "\n\tType:\n\t\t\t" + type);
            }
            if (numUnusual < 5)
            {
                LoaderManager.Instance.PhpCaller.SendUnusual(logString, stackTrace, type.ToString());
            }
            numUnusual++;
        }
    }
}
