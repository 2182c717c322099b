/*
 * Extends the shared room view for a two-player online match. It keeps a user view for each side
 * plus a VS panel, fills them from GameConfig player and room data on start and on reconnect, and
 * routes the turn timer to whichever side is active. Chat and reminder events from the room
 * message bus arrive through listeners registered in initFace, and chat lines and expressions are
 * shown on the sender's user view. Every tap down or up first closes the chat panel, info popups
 * and multiple view unless the hit tag belongs to them. gameDestroy tears down each child view and
 * drops the references.
 */
using System;
using UnityEngine;
using Elvevex.Events;


public class RoomOnlineView:RoomPublicView
{
    public RoomUserView rivalUserView;
    public RoomUserView selfUserView;
    public RoomVSView roomVSView;
    [HideInInspector]
    public RoomGameOverView gameOverView;

    /// <summary>
    /// Chat panel created by onEventChat; it stays null until first use.
    /// </summary>
    private RoomExchangeView roomExchangeView;
    #region 初始化基础UI界面设置

   /// <summary>
    /// 初始化界面
    /// </summary>
    override public void initFace()
    {
        base.initFace();
        // Removing before adding keeps a single registration if initFace runs more than once.
        data.RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_REMINDER, nextReminderShow);
        data.RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_REMINDER, nextReminderShow);

        data.RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
        data.RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
    }

    override public void uiControlInit()
    {
        base.uiControlInit();
        // maxTime 0 puts both timers into the no-countdown branch of setLeftTime.
        setLeftTime(GameConfig.curTurn, 0, 0);
        setUserInfo();
        setVSInfo(null);
    }

    /// <summary>
    /// The hit tag spares the panel being touched: ChatTag keeps the chat panel open and
    /// LookInfoTag keeps the info popups. Any other tap closes them before the base handler sees
    /// the input.
    /// </summary>
    override public void inputHitDownHandle(Vector3 worldPoint)
    {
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
        if (roomVSView != null && roomVSView.roomMultipleView != null)
        {
            roomVSView.roomMultipleView.autoDis();
        }
        base.inputHitDownHandle(worldPoint);
    }

    /// <summary>
    /// Same closing rules as on press, applied on release.
    /// </summary>
    override public void inputHitUpHandle()
    {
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
        if (roomVSView != null && roomVSView.roomMultipleView != null)
        {
            roomVSView.roomMultipleView.autoDis();
        }
        base.inputHitUpHandle();
    }
    #endregion

    /// <summary>
    /// With no target ball group assigned, -1 is passed to both sides' colour markers.
    /// </summary>
    override public void showPlayerBallLib(bool isHasTargetBall = false)
    {
        base.showPlayerBallLib(isHasTargetBall);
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

    //重连
    override public void dealWithReconnect()
    {
        // The login data reference is taken before the base reconnect runs; its loseHitBallTime
        // restores the running turn timer below.
        var reconnectData = GameConfig.roomLoginData;
        base.dealWithReconnect();
        setUserInfo();
        setLeftTime(GameConfig.curTurn, reconnectData.loseHitBallTime, GameConfig.hitTime);
        setVSInfo(null);
    }

    /// <summary>
    /// The order of checks matters. maxTime 0 wins and passes -1 to both sides; loseTime -1 then
    /// ends both countdown tweens. Otherwise currentTurn 1 gives loseTime to the own side and any
    /// other value gives it to the rival, with -1 for the other side. Example: (2, 8, 15) gives the
    /// rival 8 of 15 and self -1.
    /// </summary>
    public void setLeftTime(int currentTurn, int loseTime,int maxTime)
    {
        DebugUtils.Log("---------------setLeftTime ", "currentTurn=" + currentTurn + " maxTime=" + maxTime + " loseTime=" + loseTime + " time=" + Time.realtimeSinceStartup);
        if (maxTime == 0)
        {
            selfUserView.setLeftTime(-1, maxTime);
            rivalUserView.setLeftTime(-1, maxTime);
            return;
        }
        if (loseTime == -1)
        {
            selfUserView.itweenEnd();
            rivalUserView.itweenEnd();
            return;
        }
        if (currentTurn == 1)
        {
            selfUserView.setLeftTime(loseTime, maxTime);
			rivalUserView.setLeftTime(-1, maxTime);
        }
        else
        {
            selfUserView.setLeftTime(-1, maxTime);
			rivalUserView.setLeftTime(loseTime, maxTime);
        }
    }

    /// <summary>
    /// dropOff reaches only the rival view; the own view always gets false.
    /// </summary>
    public void setUserInfo(bool dropOff=false)
    {
		
        DebugUtils.Log("setUserInfo selfUserView=" + selfUserView + " rivalUserView=" + rivalUserView + " info=" + GameConfig.rivalPlayerData, null);
		rivalUserView.setUserInfo(GameConfig.rivalPlayerData,dropOff);
		selfUserView.setUserInfo(GameConfig.selfPlayerData,false);
    }

    /// <summary>
    /// null shows the default panel with the room base chip. Any other value must be
    /// RealTimeMultipleListData, or the cast throws.
    /// </summary>
    public void setVSInfo(object data)
    {
        if (data == null)
        {
            roomVSView.showDefault(GameConfig.roomLoginData.roomBaseChip);
        }
        else
        {
            roomVSView.show((data.RealTimeMultipleListData)data, GameConfig.roomLoginData.roomBaseChip);
        }
    }

    /// <summary>
    /// Resets the VS panel, then places the game-over prefab under uiPanel at z -5 and hands it the
    /// result. If the resource does not load, nothing is shown and gameOverView keeps its previous
    /// value.
    /// </summary>
    public void gameOverModel(data.RoomGameOverData data)
    {
        setVSInfo(null);
        GameObject gameoverobj = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.GAMEOVER_UI_URL, true);
        if (gameoverobj != null)
        {

            gameoverobj.transform.parent = uiPanel.transform;
            gameoverobj.transform.localPosition = new Vector3(0, 0, -5);
            gameoverobj.transform.localScale = Vector3.one;
            gameoverobj.transform.name = "GameOverPanel";

            gameOverView = gameoverobj.GetComponent<RoomGameOverView>();
            gameOverView.showFace();
            gameOverView.show(data);
        }
    }
    /// <summary>
    /// Each child view is destroyed only if present. The references are then cleared, so the input
    /// handlers see null and skip them.
    /// </summary>
    override public void gameDestroy()
    {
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
        data.RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
        roomExchangeView = null;
        gameOverView = null;
        rivalUserView = null;
        selfUserView = null;
        roomVSView = null;
    }

    #region Private Functions
    /// <summary>
    /// Toggles the chat panel. When no reference is held, the prefab is loaded at the fixed offset
    /// (319.4, 187.68) and shown; otherwise the held panel is destroyed.
    /// </summary>
    private void onEventChat()
    {
        SoundEffect.PlayBtnEffect();
        if (roomExchangeView == null)
        {
            GameObject exchangeObj = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.ROOMEXCHANGE_UI_URL, true);
            if (exchangeObj != null)
            {
                exchangeObj.transform.parent = uiPanel.transform;
                exchangeObj.transform.localPosition = new Vector3(319.4f, 187.68f, -2f);
                exchangeObj.transform.localScale = Vector3.one;
                exchangeObj.transform.name = "ExchangePanel";
                roomExchangeView = exchangeObj.GetComponent<RoomExchangeView>();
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
    /// Data1 picks the kind: 0 or SELF_TALK shows a text bubble, EXPRESS shows an expression, and
    /// other kinds are ignored. The sender is matched by comparing useMid with the own Mid; the
    /// player's own messages also close the chat panel. The event must be this three-part
    /// EventData, or the cast throws.
    /// </summary>
    private void showUseInfoExchange(IEventData<string> e)
    {
        var chatData = (EventData<string, GameConfig.EXCHANGE_TYPE, data.ChatHisData>)e;
        data.ChatHisData data = chatData.Data2;
        if (chatData.Data1 == 0 || chatData.Data1 == GameConfig.EXCHANGE_TYPE.SELF_TALK)
        {
            DebugUtils.Log("selfUserView=" + selfUserView + " rivalUserView=" + rivalUserView, null);
            if (data.useMid == GameConfig.selfPlayerData.Mid)
            {
                selfUserView.roomChatUInfoView.showTalk(data.content, data.id, GameConfig.selfPlayerData.Sex);
                if (roomExchangeView != null)
                {
                    roomExchangeView.disappear();
                }
            }
            else
            {
                // The rival bubble takes Sex from lastRivalPlayerData rather than rivalPlayerData.
                rivalUserView.roomChatUInfoView.showTalk(data.content, data.id, GameConfig.lastRivalPlayerData.Sex);
            }
        }
        else if (chatData.Data1 == GameConfig.EXCHANGE_TYPE.EXPRESS)
        {
            if (data.useMid == GameConfig.selfPlayerData.Mid)
            {
                selfUserView.roomChatUInfoView.showExpress(data.content);
                if (roomExchangeView != null)
                {
                    roomExchangeView.disappear();
                }
            }
            else
            {
                rivalUserView.roomChatUInfoView.showExpress(data.content);
            }
        }
    }
    #endregion
}
