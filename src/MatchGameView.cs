/*
 * Runs the match bracket screen for the current GameConfig.gamePlace. Start requests match info,
 * and each info, update or new-player message from the server redraws the bracket items from the
 * site pairs in GameConfig.matchGameData. A start or VS message, or a positive GameStatus, starts
 * a once-a-second countdown that swaps the close button for a number sprite and hides the view
 * when it runs out. Give-up, over and end messages set the countdown to zero and the game status
 * to -1. After that, each handler either shows the champion, shows a tip or leaves the scene.
 * Listeners are added in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using data;
using Elvevex;
using Elvevex.Events;
using Elvevex.Net;
using UnityEngine;

public class MatchGameView : MonoBehaviour
{
    /// <summary>
    /// Champion area. It is shown in place of the last bracket item, never together with it.
    /// </summary>
    public GameObject championItem;//冠军区
    public UIPhoto championPhoto;
    public UILabel championName;

    public UISprite CupSprite;
    public UILabel LbAwardValue;

    /// <summary>
    /// Always shown or hidden opposite to ObjCountdown: the close button is visible exactly when no
    /// countdown is on screen.
    /// </summary>
    public GameObject ObjClose; //Close 本身，左上角关闭位置
    public UISmartLayout CloseBtnLayout;
    public GameObject ObjCountdown;//倒计时图片
    public UISprite NumSprite;
    /// <summary>
    /// Bracket cells. Item i draws sites 2i and 2i+1 of MatchInfo.Sites, and the last item is the
    /// final pair.
    /// </summary>
    public MatchGameItem[] MatchItems;


    private AppController app;
    private GamePlace place;
    private CmdSender sender;
    /// <summary>
    /// Seconds left while ticking. Zero means the match is over, and onClickClose then quits
    /// without asking. Any other value, including -1 after a countdown finishes or when GameStatus
    /// is 0, makes onClickClose ask for confirmation unless GetMyStatus returns 1.
    /// </summary>
    private int countdown;

    /// <summary>
    /// Player details keyed by Mid, filled by the user info dialog's callback so a second look at
    /// the same player needs no new fetch. It is emptied on every full match info message.
    /// </summary>
    private Dictionary<int, PlayerData> _matchTempInfo;

    /// <summary>
    /// Awake runs before Start, so sender is set before Start sends its first request.
    /// </summary>
    private void Awake()
    {
        app = AppController.Instance;
        place = GameConfig.gamePlace;
        sender = SocketManager.Instance.Sender;
        _matchTempInfo = new Dictionary<int, PlayerData>();    
    }

    private void Start()
    {
        // Listeners go in before the first request, so its reply has a handler.
        addEvent();
        sender.sendRequestMatchInfo(place.PlaceId, GameConfig.MatchHallID);
        // The view starts visible only when the stored enter result has Position 0.
        setViewVisible(GameConfig.matchGameData.EnterResult.Position == 0);

        // The cup sprite uses the 1-based index of this place in MatchPlaces. The second place
        // gives "cup_2", and a place missing from the list gives IndexOf -1 and so "cup_0".
        int pos = app.XData.PlaceData.MatchPlaces.IndexOf(place);
        CupSprite.spriteName = string.Format("cup_{0}", pos + 1);
        LbAwardValue.text = place.ChipsAward.ToString();

        ObjCountdown.SetActive(false);
        ObjClose.SetActive(true);
    }

    /// <summary>
    /// Calling this again within 0.2 s cancels the pending call and restarts the delay, so
    /// delaySetPos runs once per burst of calls.
    /// </summary>
    private void setCloseBtnPosition() 
    {
        if(CloseBtnLayout == null)
        {
            // Falls back to the layout component on ObjClose when none was assigned.
            CloseBtnLayout = ObjClose.GetComponent<UISmartLayout>();
        }
        CancelInvoke("delaySetPos");
        Invoke("delaySetPos", 0.2f);
    }

    /// <summary>
    /// Pins the close button to the top-left corner, 60 units right and 60 units down.
    /// </summary>
    private void delaySetPos() 
    {
        CloseBtnLayout.Align = UISmartLayout.Side.TopLeft;
        CloseBtnLayout.Offset = new Vector2(60, -60);
        CloseBtnLayout.setPosition();
    }

    private void OnDestroy()
    {
        // The listeners live in static registries on SocketManager and UIManager, so they must be
        // removed here or events would keep reaching this destroyed view.
        removeEvent();
        CancelInvoke("delaySetPos");
    }

    private void addEvent()
    {
        SocketManager.RegistListener(CmdServer.Cmd_EnterMatch_Result, onServerHandler);

        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_Info, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_Start, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_Update, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_NewPlayer, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_VS, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGiveUp_Result, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_Over, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_Rival_GiveUp_Game, onServerHandler);
        SocketManager.RegistListener(CmdServer.Cmd_MatchGame_End, onServerHandler);

        UIManager.RegistListener("show_match_gameview", onUIManagerHandler);
        UIManager.RegistListener("match_new_game",     onUIManagerHandler);
        UIManager.RegistListener("seeUserInfoByMid",    onUIManagerHandler);
    }

    /// <summary>
    /// Must mirror addEvent entry for entry; each registration left behind keeps a handler bound to
    /// this object.
    /// </summary>
    private void removeEvent()
    {
        SocketManager.RemoveListener(CmdServer.Cmd_EnterMatch_Result, onServerHandler);

        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_Info, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_Start, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_Update, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_NewPlayer, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_VS, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGiveUp_Result, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_Over, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Rival_GiveUp_Game, onServerHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_MatchGame_End, onServerHandler);

        UIManager.RemoveListener("show_match_gameview", onUIManagerHandler);
        UIManager.RemoveListener("match_new_game",      onUIManagerHandler);
        UIManager.RemoveListener("seeUserInfoByMid",    onUIManagerHandler);
    }

    /// <summary>
    /// Each case casts e to the payload shape that its command carries. A payload of another shape
    /// makes the cast throw InvalidCastException.
    /// </summary>
    private void onServerHandler(IEventData<CmdServer> e)
    {
        switch (e.EventKey)
        {
            case CmdServer.Cmd_EnterMatch_Result:
                // The enter result carries the hall to use. It is stored globally before match
                // info for that hall is requested, which links match_new_game to a redraw.
                EventData<CmdServer, MatchEnterResult> _resultData = (EventData<CmdServer, MatchEnterResult>)e;
                int roomHallId = _resultData.Data.RoomHallID;
                GameConfig.MatchHallID = roomHallId;
                sender.sendRequestMatchInfo(place.PlaceId, roomHallId);
                break;

            case CmdServer.Cmd_MatchGame_Info:
                _matchTempInfo.Clear();
                setMatchItems();
                break;

            case CmdServer.Cmd_MatchGame_Update:
            case CmdServer.Cmd_MatchGame_NewPlayer:
                    setMatchItems();
                    break;

            case CmdServer.Cmd_MatchGame_Start:
            case CmdServer.Cmd_MatchGame_VS:
                // The payload is the number of seconds. Any scheduled tick is cancelled before the
                // first tick runs now, so only one tick chain is ever live.
                EventData<CmdServer, int> data = (EventData<CmdServer, int>)e;
                countdown = data.Data;
                CancelInvoke("onCountdown");
                onCountdown();
                break;

            case CmdServer.Cmd_MatchGiveUp_Result:
                // Data1 holds this player's result and Data2 the Mid of the player who gave up.
                EventData<CmdServer, MatchOverUserData, int, int> competeResult = (EventData<CmdServer, MatchOverUserData, int, int>)e;
                countdown = 0;
                GameConfig.matchGameData.SetGameStatus(-1);

                int giveupMid = competeResult.Data2;
                if (giveupMid == app.Player.Mid)
                { //自己放弃
                    // When the player gives up with winnings, money is set to the total, points
                    // and experience are raised, a tip is shown and the scene closes after 8 s.
                    // Without winnings it closes at once.
                    if (competeResult.Data1.winChips > 0)
                    {//返回奖励
                        app.Player.Money = competeResult.Data1.totalChips;
                        app.Player.Point += competeResult.Data1.addPoint;
                        app.Player.Exp += competeResult.Data1.addExp;

                        UIManager.ShowSystemTips(string.Format("您比赛获得{0}，奖励{1}筹码", getMatchRankString(competeResult.Data1.ranking), competeResult.Data1.winChips),
                            UIManager.SystemTipType.CommonType, 7);
                        Invoke("onClose", 8);
                    }
                    else
                    {//不返回奖励
                        onClose();
                    }

                }
                else
                {//对手放弃,返回获得的奖励　
                    // When the rival gives up, the player only sees a tip and stays on the
                    // bracket.
                    UIManager.ShowSystemTips(string.Format("您的对手放弃比赛,您获得{0}，奖励{1}筹码", getMatchRankString(competeResult.Data1.ranking), competeResult.Data1.winChips), UIManager.SystemTipType.CommonType, 2);
                }
                break;

            case CmdServer.Cmd_MatchGame_End:
                countdown = 0;
                GameConfig.matchGameData.SetGameStatus(-1);

                setChampionItem(true);
                PlayerData championData = getChampionData();
                // Counts as champion only when a champion can be resolved and its Mid equals the
                // local player's. In that case tasks 5, 6 and 12 are updated, and task 7 with
                // true.
                bool isChampion = championData != null && championData.Mid == GameConfig.selfPlayerData.Mid;
                if (isChampion)
                {
                    // 比赛冠军
                    TaskZFunction.updateTaskStatus(
                        new int[] { 5, 6, 12 },
                        null);
                    // 名侦探猪可洛1-牌局结束分享
                    TaskZFunction.updateTaskStatus(
                        new int[] { 7 },
                        new object[] { isChampion });
                }
                DebugUtils.Log("winner mid " + (championData == null ? 0 : championData.Mid));
                break;


            case CmdServer.Cmd_MatchGame_Over:
                countdown = 0;
                GameConfig.matchGameData.SetGameStatus(-1);
                onClose();
                break;


            // The rival gave up before play began. The countdown is stopped and the close button
            // restored, but the view is left visible, unlike when the countdown runs out.
            case CmdServer.Cmd_Rival_GiveUp_Game:
                countdown = 0;
                GameConfig.matchGameData.SetGameStatus(-1);
                CancelInvoke("onCountdown");
                ObjCountdown.SetActive(false);
                ObjClose.SetActive(true);
                UIManager.ShowSystemTips("对手弃权，您获得晋级比赛资格", UIManager.SystemTipType.CommonType, 2);
                break;
        }
    }


    private void onUIManagerHandler(IEventData<string> e)
    {
        switch (e.EventKey)
        {
            case "show_match_gameview"://没有在比赛中
                // The payload says whether to show the view. Showing it also asks for fresh match
                // info.
                bool visible = ((EventData<string, bool>)e).Data;
                setViewVisible(visible);

                if (visible)
                {
                    sender.sendRequestMatchInfo(place.PlaceId, GameConfig.MatchHallID);
                }
                break;

            case "match_new_game"://开始新一轮
                // Clears the bracket data and redraws before sending the enter request. Its reply
                // (Cmd_EnterMatch_Result) then requests info for the hall it names.
                GameConfig.matchGameData.MatchInfo.reset();
                setMatchItems();
         
                sender.sendRequestMatchEnter(app.Player, place.PlaceId, AppConfig.Instance.Channel, AppConfig.Instance.VersionCode);
                setViewVisible(true);
                break;

            case "seeUserInfoByMid":
                // A null player opens no dialog.
                PlayerData player = ((EventData<string, PlayerData>)e).Data;
                if (player != null)
                {
                    showTempPlayer(player);
                }
                break;
        }//switch
    }

    /// <summary>
    /// Sites must hold at least 2 × MatchItems.Length entries. With 4 items, sites 0–7 are read:
    /// item 2 draws sites 4 and 5, and the final pair is sites 6 and 7. After drawing, the champion
    /// area is shown when the last item reports a nonzero winner. GameStatus is then mapped onto
    /// countdown: a positive value starts ticking from that value, 0 becomes -1, and a negative
    /// value becomes 0.
    /// </summary>
    private void setMatchItems()
    {
        MatchGameData matchData = GameConfig.matchGameData;
        MatchSite[] sites = matchData.MatchInfo.Sites;
        MatchSite site1, site2;
        PlayerData player1, player2;

        int count = MatchItems.Length;
        for (int index = 0; index < count; index++)
        {
            MatchGameItem item = MatchItems[index];

            site1 = sites[index * 2];
            site2 = sites[index * 2 + 1];

            player1 = matchData.GetPlayerBySite(site1);
            player2 = matchData.GetPlayerBySite(site2);

            item.SetPlayerView(player1, player2);
            item.SetSiteView(site1, site2);
        }

        //冠军改变
        int lastIndex = count - 1;
        site1 = sites[lastIndex * 2];
        site2 = sites[lastIndex * 2 + 1];
        int winner = MatchItems[lastIndex].getWinner(site1, site2);
        setChampionItem(winner != 0);

        if (matchData.MatchInfo.GameStatus > 0)
        {
            countdown = matchData.MatchInfo.GameStatus;
            CancelInvoke("onCountdown");
            onCountdown();
        }
        else if (matchData.MatchInfo.GameStatus == 0)
        {
            countdown = -1;
        }
        else if (matchData.MatchInfo.GameStatus < 0)
        {
            countdown = 0;
        }
    }

    //退出关闭
    private void onClickClose()
    {
        SoundEffect.PlayBtnEffect();

        MatchGameData _matchData = GameConfig.matchGameData;
        int myStatus = GetMyStatus();
        // Asks for confirmation while a countdown is nonzero and this player's site status is not
        // 1. Otherwise it sends the quit request and leaves at once.
        if (countdown != 0 && myStatus != 1)
        {//在比赛中
            onCloseConfirm();
        }
        else
        {//已经结束了
            sender.sendRequestMatchQuit(place.PlaceId, GameConfig.MatchHallID);
            onClose();
        }
    }

    private void onClose()
    {
        // The back-hall data is stored before scene 1 starts loading, so the hall scene can read
        // it when it comes up.
        BackHallAutoEnterData backHallData = new BackHallAutoEnterData();
        backHallData.setNormalData();
        AppController.Instance.XData.backHallAutoEnterData = backHallData;

        Application.LoadLevelAsync(1);
    }

    private void onCloseConfirm()
    {
        // One of the dialog callbacks sends the quit request, updates task 5 and task 7 (with
        // false), and then leaves after 3 s.
        UIManager.ShowConfirmDlg("比赛正在进行中,确定要退出吗？",
                "继续比赛",
                "我要退出",
                 string.Empty,
                 null,
                () =>
                {
                    sender.sendRequestMatchQuit(place.PlaceId, GameConfig.MatchHallID);
                    //退出比赛任务
                    TaskZFunction.updateTaskStatus(new int[] { 5 }, null);
                    //退出比赛任务
                    TaskZFunction.updateTaskStatus(new int[] { 7 }, new object[]{false});
                    Invoke("onClose", 3);
                },
                null,
                ConfirmDlg.BUTTON_MODEL.BOTH,
                ConfirmDlg.SIZE.BIG,
                ConfirmDlg.KIND.NO_PIC);
    }

    /// <summary>
    /// Each tick plays the sound for the current value, writes it to the game status, shows sprite
    /// "Num_Blue_N", subtracts one and schedules the next tick 1 s later. Starting from 3 it shows
    /// 3, 2, 1 and 0 over four ticks. At -1 it restores the close button and hides the view,
    /// leaving countdown at -1.
    /// </summary>
    private void onCountdown()
    {
        if (countdown >= 0)
        {
            SoundEffect sound = SoundEffect.Instance;
            sound.PlayCountDown(countdown);
            GameConfig.matchGameData.SetGameStatus(countdown);

            ObjCountdown.SetActive(true);
            ObjClose.SetActive(false);

            // Closes any open confirm dialog on every tick, so a pending quit question cannot
            // outlive a running countdown.
            UIManager.Instance.CloseAndDispose("systemDlg/ConfirmDlg");

            NumSprite.spriteName = "Num_Blue_" + countdown.ToString();
            countdown--;

            Invoke("onCountdown", 1);
        }
        else
        {
            ObjCountdown.SetActive(false);
            ObjClose.SetActive(true);

            setViewVisible(false);
        }
    }

    /// <summary>
    /// Ranks 1 to 3 each have their own label. Every other value, including 0 and negative values,
    /// shares the fallback label.
    /// </summary>
    private string getMatchRankString(int rank)
    {
        switch (rank)
        {
            case 1:
                return "第一名";
            case 2:
                return "第二名";
            case 3:
                return "第三名";
            default:
                return "第三名以外";
        }
    }

    /**
     *  更新视图可见
     */
    private void setViewVisible(bool visible)
    {
        // Hiding moves the view to x = 10000 instead of deactivating it, so the object stays
        // active while off screen.
        Vector3 pos = transform.localPosition;
        pos.x = visible ? 0 : 10000;
        transform.localPosition = pos;


        //show/hide other
        if (Camera.main != null)
        {
            // While the view is shown, the main camera renders no layers. When it is hidden, the
            // camera renders only layer 0 (Default).
            Camera.main.cullingMask = visible ? 0 : 1;
        }
        
        if (!visible)
		{
			// Hiding also closes the confirm and user info dialogs and switches back to room
			// music. Showing switches to match music and re-pins the close button.
			UIManager.Instance.CloseAndDispose("systemDlg/ConfirmDlg");
			UIManager.Instance.CloseAndDispose("matchGame/MatchUserInfoView");
            SoundEffect.PlayRoomMusic(0.6f);
        }
        else
        {
            SoundEffect.PlayMatchMusic();
            setCloseBtnPosition();
        }
    }

    /// <summary>
    /// Searching from the last site means that when this player's Mid occupies several sites, the
    /// highest-index one decides. Returns 0 when no match info has arrived or the player is not
    /// found.
    /// </summary>
    public int GetMyStatus()
    {
        MatchSite[] sites = GameConfig.matchGameData.MatchInfo.Sites;
        if (sites == null)
        { //尚未收到比赛信息
            return 0;
        }

        int siteLvl = sites.Length;
        for (int i = siteLvl - 1; i >= 0; i--)
        { //倒序查找
            MatchSite data = sites[i];
            if (data.Mid == app.Player.Mid)
            {
                return data.Status;
            }
        }
        return 0;
    }

    /**
     *  冠军区域
     */
    private void setChampionItem(bool show)
    {
        // The champion area and the final bracket item are always toggled opposite to each other.
        // Labels are filled only when showing with a resolved champion, so hiding leaves the old
        // name in place.
        championItem.SetActive(show);

        PlayerData championData = getChampionData();
        if (show && championData != null)
        {
            championName.text = championData.Name;
            championPhoto.SetPlayer(championData);
        }
        MatchItems[MatchItems.Length - 1].gameObject.SetActive(!show);
    }

    private void showTempPlayer(PlayerData player)
    {
        // A new dialog is created on every call.
        MatchUserInfoView dlg = UIManager.Instance.CreateUI<MatchUserInfoView>("matchGame/MatchUserInfoView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerDialog, true);
        
        // A cached player opens straight from the cache. Otherwise the dialog fetches the details
        // itself and hands them back to be cached.
        if (_matchTempInfo.ContainsKey(player.Mid))
        {
            player = _matchTempInfo[player.Mid];
            dlg.Show(player);
        }
        else
        {
            dlg.ShowAndCall(player,
                (PlayerData tempPlayer) =>
                {
                    //load finished
                    addToDict(tempPlayer);
                });
        }
    }

    private void addToDict(PlayerData player)
    {
        // Null results are not cached. A repeated Mid replaces the earlier entry.
        if (player != null)
        {
            _matchTempInfo[player.Mid] = player;
        }
    }

    private void showChampionInfo()
    {
        // Opens the user info dialog only when a champion can be resolved.
        PlayerData championData = getChampionData();
        if (championData != null)
        {
            showTempPlayer(championData);
        }
    }

    /// <summary>
    /// Looks only at the final pair, sites 2(n-1) and 2(n-1)+1 for n bracket items. The player on
    /// the first site is returned when that site's Status is 0, otherwise the player on the second
    /// site. The result can be null, and callers check for that.
    /// </summary>
    private PlayerData getChampionData()
    {
        MatchSite[] sites = GameConfig.matchGameData.MatchInfo.Sites;
        int count = MatchItems.Length;
        MatchSite site1, site2, vsSite;
        PlayerData vsPlayer;
        site1 = sites[(count - 1) * 2];//slot1
        site2 = sites[(count - 1) * 2 + 1];//slot2

        if (site1.Status == 0)
        {
            vsSite = site1;
            vsPlayer = GameConfig.matchGameData.GetPlayerBySite(vsSite);
        }
        else
        {
            vsSite = site2;
            vsPlayer = GameConfig.matchGameData.GetPlayerBySite(vsSite);
        }
        return vsPlayer;
    }

}
