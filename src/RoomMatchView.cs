/*
 * Drives the match-room screen on top of RoomPublicView. It holds a self and a rival user panel, a
 * VS panel, an emote/chat panel and a game-over panel, and feeds room events and game state from
 * GameConfig into them. initFace subscribes to reminder and chat events, uiControlInit stops both
 * clocks and fills the player panels, and dealWithReconnect rebuilds the panels and timers from
 * the stored match login data. Turn timing goes through setLeftTime, which runs one side's
 * countdown and pauses the other's. gameDestroy tears down every child panel and nulls the
 * references, so these views are not usable afterward.
 */
using UnityEngine;
using Elvevex;
using data;
using Elvevex.Events;

public class RoomMatchView : RoomPublicView
{
    public RoomMatchUserView rivalUserView;
    public RoomMatchUserView selfUserView;
    public RoomMatchVSView roomVSView;
    /// <summary>
    /// Hidden in the Inspector but still serialized; gameOverModel assigns it each time it builds
    /// the game-over panel.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public RoomMatchOverView gameOverView;

    /// <summary>
    /// Created lazily by onEventChat from a loaded prefab, so it is null until the chat panel is
    /// first opened; gameDestroy sets it back to null.
    /// </summary>
    private RoomExchangeView roomExchangeView;

    private void Start()
    {

    }

    private void Update()
    {
    }

    /// <summary>
    /// 初始化UI界面
    /// </summary>
    public override void initFace()
    {
        base.initFace();

        // Removing before adding keeps repeated initFace calls from registering nextReminderShow
        // twice.
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_REMINDER, nextReminderShow);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_REMINDER, nextReminderShow);

        // Same remove-then-add pairing for the chat event; gameDestroy removes this listener.
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
        RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
    }

    /// <summary>
    /// ui控件初始化
    /// </summary>
    public override void uiControlInit()
    {
        base.uiControlInit();
        // Both countdowns are paused with hide true before the player info is filled in; a turn's
        // clock is started later through setLeftTime.
        pauseTime(true);
        setUserInfo();
    }

    /// <summary>
    /// 监听区域判断
    /// </summary>
    public override void inputHitDownHandle(Vector3 worldPoint)
    {
        // A press on anything not tagged ChatTag closes the emote panel, and a press on anything
        // not tagged LookInfoTag closes both players' info popups, before the base handler runs.
        if (roomExchangeView != null && inputHitTag != "ChatTag")
        {
            roomExchangeView.disappear();
        }
        if (selfUserView != null && selfUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag")
        {
            selfUserView.roomLookInfoView.gameDestroy();
        }
        if (rivalUserView != null && rivalUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag")
        {
            rivalUserView.roomLookInfoView.gameDestroy();
        }

        base.inputHitDownHandle(worldPoint);
    }

    /// <summary>
    /// 监听区域判断
    /// </summary>
    public override void inputHitUpHandle()
    {
        // Same dismissal rules as inputHitDownHandle, applied when the press is released.
        if (roomExchangeView != null && inputHitTag != "ChatTag")
        {
            roomExchangeView.disappear();
        }
        if (selfUserView != null && selfUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag")
        {
            selfUserView.roomLookInfoView.gameDestroy();
        }
        if (rivalUserView != null && rivalUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag")
        {
            rivalUserView.roomLookInfoView.gameDestroy();
        }

        base.inputHitUpHandle();
    }
    /// <summary>
    /// dual mode show mark ball
    /// </summary>
    public override void showPlayerBallLib(bool isHasTargetBall = false)
    {
        base.showPlayerBallLib(isHasTargetBall);

        // With target balls assigned, each panel shows its own side's ball from GameConfig;
        // otherwise -1 is passed to both panels instead.
        if (isHasTargetBall)
        {
            rivalUserView.setColorSpr(GameConfig.rivalTargetBall);
            selfUserView.setColorSpr(GameConfig.myTargetBall);
        }
        else
        {
            rivalUserView.setColorSpr(-1);
            selfUserView.setColorSpr(-1);
        }
    }

    /// <summary>
    /// 断线重连恢复
    /// </summary>
    public override void dealWithReconnect()
    {
        base.dealWithReconnect();
        // The turn clock is restored from the login snapshot's loseHitTime, and isBegin is set so
        // the waiting side's total time is also written.
        MatchRoomRecData data = GameConfig.matchLoginData;
        setUserInfo();
        setLeftTime(GameConfig.curTurn, data.loseHitTime, GameConfig.hitTime, GameConfig.selfTotalLeftTime, GameConfig.rivalTotalLeftTime, true);
        setVSInfo(GameConfig.matchAroundBaseData);
    }

    /// <summary>
    /// 设置剩余时间
    /// </summary>
    public void setLeftTime(int currentTurn, int loseTime, int maxTime, int selfTotalLeftTime, int rivalTotalLeftTime, bool isBegin = false)
    {
        DebugUtils.Log("setLeftTime currentTurn=" + currentTurn + " loseTime=" + loseTime + " maxTime=" + maxTime + " selfTotalLeftTime=" + selfTotalLeftTime + " rivalTotalLeftTime=" + rivalTotalLeftTime + " isBegin=" + isBegin);
        // A turn value of 1 runs the self panel's countdown and pauses and hides the rival clock;
        // any other value is treated as the rival's turn. For example setLeftTime(2, 5, 30, 200,
        // 180, true) pauses self, starts the rival countdown with total 180, and writes 200 as the
        // self total.
        if (currentTurn == 1)
        {
            selfUserView.setLeftTime(currentTurn, loseTime, maxTime, selfTotalLeftTime);
            rivalUserView.pauseTime(true);
            if (isBegin)
            {
                rivalUserView.setLeftTotalTime(rivalTotalLeftTime);
            }
        }
        else
        {
            selfUserView.pauseTime(true);
            rivalUserView.setLeftTime(currentTurn, loseTime, maxTime, rivalTotalLeftTime);
            if (isBegin)
            {
                selfUserView.setLeftTotalTime(selfTotalLeftTime);
            }
        }
    }
    /// <summary>
    /// 停止倒数
    /// </summary>
    public void pauseTime(bool hide)
    {
        // hide is forwarded unchanged to both panels; uiControlInit passes true and gameOverModel
        // passes false.
        selfUserView.pauseTime(hide);
        rivalUserView.pauseTime(hide);
    }

    /// <summary>
    /// 设置玩家信息
    /// </summary>
    public void setUserInfo(bool dropOff = false)
    {
        DebugUtils.Log("setUserInfo selfUserView=" + selfUserView + " rivalUserView=" + rivalUserView + " info=" + GameConfig.rivalPlayerData);
        // dropOff is forwarded only to the rival panel; the self panel is called with its own
        // default.
        rivalUserView.setUserInfo(GameConfig.rivalPlayerData, dropOff);
        selfUserView.setUserInfo(GameConfig.selfPlayerData);
    }


    /// <summary>
    /// 设置VS信息
    /// </summary>
    public void setVSInfo(MatchAroundBaseData data)
    {
        roomVSView.show(data);
    }


    /// <summary>
    /// 显示出比赛场的结束界面
    /// </summary>
    public void gameOverModel(MatchEndGameOverData data)
    {
        // A new game-over panel is created under uiPanel on every call and replaces the
        // gameOverView reference; the clocks are then paused with hide false.
        gameOverView = UIManager.Instance.CreateView<RoomMatchOverView>(GameConfig.ROOMMATCH_OVER_UI_URL, uiPanel.transform, UIManager.UILayer.LayerWindow, "MatchGameOverPanel");
        gameOverView.show(data);
        pauseTime(false);
    }

    /// <summary>
    /// UI销毁
    /// </summary>
    public override void gameDestroy()
    {
        // Each child panel is torn down only if its reference is set, and all references are
        // cleared afterward so the null checks in the hit handlers skip them.
        base.gameDestroy();
        if (roomVSView != null)
        {
            roomVSView.gameDestroy();
        }
        if (selfUserView != null)
        {
            selfUserView.gameDestroy();
        }
        if (rivalUserView != null)
        {
            rivalUserView.gameDestroy();
        }
        if (roomExchangeView != null)
        {
            roomExchangeView.gameDestroy();
        }
        if (gameOverView != null)
        {
            gameOverView.gameDestroy();
        }
        // The chat listener is removed here; the reminder listener added in initFace is removed by
        // base.gameDestroy.
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
        roomExchangeView = null;
        gameOverView = null;
        rivalUserView = null;
        selfUserView = null;
        roomVSView = null;
    }

    /// <summary>
    /// 聊天按钮打开表情窗口
    /// </summary>
    private void onEventChat()
    {
        SoundEffect.PlayBtnEffect();
        // Toggles the emote panel: the first click loads the prefab, parents it to uiPanel at a
        // fixed local position, names it and shows it; a click while the reference exists calls
        // gameDestroy on it.
        if (roomExchangeView == null)
        {
            GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.ROOMEXCHANGE_UI_URL);
            if (go != null)
            {
                go.transform.parent = uiPanel.transform;
                go.transform.localPosition = new Vector3(319.4f, 187.68f, -2.0f);
                go.transform.localScale = Vector3.one;
                go.transform.name = "ExchangePanel";
                roomExchangeView = go.GetComponent<RoomExchangeView>();
                // showFace is called only right after the panel is created; show follows on every
                // opening.
                roomExchangeView.showFace();
            }
            roomExchangeView.show();

        }
        else
        {
            roomExchangeView.gameDestroy();
        }
    }

    /// <summary>
    /// 显示使用记录
    /// </summary>
    private void showUseInfoExchange(IEventData<string> e)
    {
        // The event is cast to the three-value form, Data1 being the exchange type and Data2 the
        // chat record; any other payload type throws InvalidCastException here.
        EventData<string, GameConfig.EXCHANGE_TYPE, ChatHisData> data = (EventData<string, GameConfig.EXCHANGE_TYPE, ChatHisData>)e;
        ChatHisData cinfo = data.Data2;
        if (data.Data1 == GameConfig.EXCHANGE_TYPE.ALL || data.Data1 == GameConfig.EXCHANGE_TYPE.SELF_TALK)
        {

            DebugUtils.Log("selfUserView=" + selfUserView + " rivalUserView=" + rivalUserView);
            // The sender is matched by useMid against the local player's Mid; a message from the
            // local player also closes the emote panel, and any other sender goes to the rival
            // panel with lastRivalPlayerData supplying the sex argument.
            if (cinfo.useMid == GameConfig.selfPlayerData.Mid)
            {
                selfUserView.roomChatUInfoView.showTalk(cinfo.content, cinfo.id, GameConfig.selfPlayerData.Sex);
                if (roomExchangeView != null)
                {
                    roomExchangeView.disappear();
                }
            }
            else
            {
                rivalUserView.roomChatUInfoView.showTalk(cinfo.content, cinfo.id, GameConfig.lastRivalPlayerData.Sex);
            }

        }
        else if (data.Data1 == GameConfig.EXCHANGE_TYPE.EXPRESS)
        {
            // Expressions follow the same sender routing without a sex argument; exchange types
            // other than ALL, SELF_TALK and EXPRESS are ignored.
            if (cinfo.useMid == GameConfig.selfPlayerData.Mid)
            {
                selfUserView.roomChatUInfoView.showExpress(cinfo.content);
                if (roomExchangeView != null)
                {
                    roomExchangeView.disappear();
                }
            }
            else
            {
                rivalUserView.roomChatUInfoView.showExpress(cinfo.content);
            }
        }
    }
}
