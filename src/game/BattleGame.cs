/*
 * Drives the online match panel (RoomOnlineView) from server commands, while game flow, physics
 * and networking stay in the OnLineGame base class. gameStart has to run before any server message
 * arrives, because it takes the base's roomPublicView as a RoomOnlineView and the handlers below
 * call methods on that field. CmdBackEvent lets the base handle each message first, then switches
 * on the command key and passes it to a private cmd helper. Each helper casts the payload to its
 * expected EventData type and updates timers, tips, ball ownership, goods and new-player hints.
 * The helpers read shared static GameConfig state such as curTurn, foulType and the combo counts,
 * and changeHitReminder also writes GameConfig.freePutWhiteBall.
 */
using UnityEngine;
using Elvevex.Events;
using Elvevex.Net;

namespace game
{
    public class BattleGame : OnLineGame
    {
        /// <summary>
        /// 房间玩家信息面板
        /// </summary>
        private RoomOnlineView roomOnlineView;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="msgSender"></param>
        /// <param name="ballControl"></param>
        /// <param name="tableControl"></param>
        /// <param name="uiControl"></param>
        public BattleGame(GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl)
            : base(msgSender, ballControl, tableControl, uiControl)
        {

        }

        /// <summary>
        /// Runs the base start first, then caches the view that the base has prepared, so the
        /// server handlers can reach it.
        /// </summary>
        public override void gameStart()
        {
            base.gameStart();

            // The "as" cast yields null when roomPublicView is not a RoomOnlineView, and every
            // later call on roomOnlineView would then throw NullReferenceException.
            roomOnlineView = roomPublicView as RoomOnlineView;
        }

        /// <summary>
        /// 初始化游戏逻辑
        /// </summary>
        public override void gameInit()
        {
            // This override and the game-loop, physics, hit, bout, shot-button and destroy
            // overrides below only forward to OnLineGame and add no behaviour of their own.
            base.gameInit();
        }

        /// <summary>
        /// 整体逻辑刷新
        /// </summary>
        public override void gameUpdate()
        {
            base.gameUpdate();
        }

        /// <summary>
        /// 物理分帧
        /// </summary>
        public override void gameFixedUpdate()
        {
            base.gameFixedUpdate();
        }

        /// <summary>
        /// 母球受力碰撞物理
        /// </summary>
        /// <param name="forceVec"></param>
        /// <param name="hitPointVec"></param>
        /// <param name="forceToBase">是否发包</param>
        public override void hitBall(math.Number3D forceVec, math.Number3D hitPointVec, bool forceToBase = false)
        {
            // forceToBase defaults to false and is passed through unchanged, so callers of this
            // class get the same send behaviour as they would from the base.
            base.hitBall(forceVec, hitPointVec, forceToBase);
        }

        /// <summary>
        /// 每一轮击打后事件
        /// </summary>
        public override void gameBout()
        {
            base.gameBout();
        }

        /// <summary>
        /// 击球按钮点击事件
        /// </summary>
        public override void onShotBallClick()
        {
            base.onShotBallClick();
        }

        /// <summary>
        /// 游戏销毁(事件解绑)
        /// </summary>
        public override void gameDestroy()
        {
            base.gameDestroy();
        }

        /// <summary>
        /// 接收服务器发来消息  public-imp IGame
        /// </summary>
        /// <param name="data"></param>
        public override void CmdBackEvent(IEventData<CmdServer> data)
        {
            // The base handler runs before the switch, so the GameConfig fields read below
            // (curTurn, hitTime, the win and combo counts) hold whatever the base has done with
            // the same message.
            base.CmdBackEvent(data);

            // Command keys not listed below get no view update here beyond what the base did.
            switch (data.EventKey)
            {
                case CmdServer.Cmd_Back_Rival_Enter_Room:        //对方进入房间消息
                    {
                        // Entering and reconnecting pass false to setUserInfo, while leaving and
                        // dropping off pass true.
                        roomOnlineView.setUserInfo(false);
                    }
                    break;
                case CmdServer.Cmd_Back_Rival_Level_Room:
                    {
                        roomOnlineView.setUserInfo(true);
                        // Only a rival who leaves the room also clears the versus/multiple
                        // display; a rival who drops off keeps it.
                        roomOnlineView.setVSInfo(null);
                    }
                    break;
                case CmdServer.Cmd_Back_Rival_Drop_Off:
                    {
                        roomOnlineView.setUserInfo(true);
                    }
                    break;
                case CmdServer.Cmd_Back_Reconnect:
                    {
                        roomOnlineView.setUserInfo(false);
                    }
                    break;
                case CmdServer.Cmd_Back_Game_Begin:                  //进入游戏时收到的包
                	cmdBackGameBegin(data);
                    break;
                case CmdServer.Cmd_Back_Distinguish_Ball:            //辨明子母球消息
                    cmdBackDistinguishBall(data);
                    break;
                case CmdServer.Cmd_Back_Change_Hit:                  //切换回合击球权消息
                	cmdBackChangeHit(data);
                    break;
                case CmdServer.Cmd_Hit_Ball_Package:                 //进入击打阶段时收到的包(第一次）
                    // This first hit-phase packet passes -1 as the middle timer argument, where
                    // the change-hit and begin-hit handlers pass 0.
                    roomOnlineView.setLeftTime(GameConfig.curTurn, -1, GameConfig.hitTime);
                    break;
                case CmdServer.Cmd_Back_Begin_Hit:                   //进入击打阶段时收到的包（第二次）
                	cmdBackBeginHit(data);
                    break;
                case CmdServer.Cmd_Back_Hit_Ball:                    //击打返回消息
                    cmdBackHitBall(data);
                    break;
                case CmdServer.Cmd_Back_Game_Over:                   //游戏结束消息
					cmdBackGameOver(data);
                    break;
                case CmdServer.Cmd_Real_Multiple:
                    cmdRealMultiple(data);
                    break;
                case CmdServer.Cmd_ReccSucc_Table_info:             //断线重连玩家与重连成功后的一方增加处理拿到各种需要的最新数据
                    cmdReccSuccTableInfo(data);
                    break;
                case CmdServer.Cmd_User_Base_Info:
                case CmdServer.Cmd_User_Value_Info:
				case CmdServer.Cmd_User_Equip_Info:
                    // All three user-info commands lead to the same refresh of the player panel.
                    roomOnlineView.setUserInfo(false);
                    break;
                case CmdServer.Cmd_Back_Change_Cue:
                    // Our own cue change refreshes goods with resetDura set to true; the rival's
                    // change (Cmd_Change_Cue below) uses the default.
                    roomOnlineView.refreshMyGoods(resetDura: true);                    
                    break;
                case CmdServer.Cmd_Change_Cue:
                    // The explicit cast throws InvalidCastException if this command's payload is
                    // not a CueGoodsOwned event.
                    EventData<CmdServer, CueGoodsOwned> changeCueData =
                        (EventData<CmdServer, CueGoodsOwned>)data;
                    roomOnlineView.refreshMyGoods();
                    // The rival's cue name is wrapped in [FFF000]…[-] colour tags inside the
                    // warning tip.
                    UIManager.ShowSystemTips(string.Format("对手成功切换[FFF000]【{0}】[-]球杆,一大波猛烈的攻击即将来临！",changeCueData.Data.name));
                    break;
                case CmdServer.Cmd_Back_Repair_Cue:
                    EventData<CmdServer, data.RepairCueData> repairBackData =
                        (EventData<CmdServer, data.RepairCueData>)data;
                    // Only succ == 1 triggers the refresh and success tip; any other value is
                    // ignored without feedback.
                    if (repairBackData.Data.succ == 1)
                    {
                        roomOnlineView.refreshMyGoods(resetDura: true);
                        roomOnlineView.setUserInfo(false);
                        UIManager.ShowSystemTips("您的球杆修复成功，快用它来战斗吧！");
                    }
                    break;
            }
        }

        /// <summary>
        /// 服务器广播信息进入房间,对手数据
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackGameBegin(IEventData<CmdServer> data)
        {
            // A new game starts with no versus/multiple data and with the player's ball-set
            // display hidden until ownership is decided.
            roomOnlineView.setVSInfo(null);
            roomOnlineView.showPlayerBallLib(false);
            EventData<GameConfig.UI_REMINDER, int> realsndData = new EventData<GameConfig.UI_REMINDER, int>();
            realsndData.EventKey = GameConfig.UI_REMINDER.ROUND;
            // The round number counts finished games plus one, for example 2 own wins and 1 rival
            // win show round 4.
            realsndData.Data = GameConfig.selfWinTimes + GameConfig.rivalWinTimes + 1;
            roomOnlineView.showUIReminder(realsndData);
        }

        /// <summary>
        /// 辨别归属数据
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackDistinguishBall(IEventData<CmdServer> data)
        {
            // The payload must be an int event; the cast throws for any other payload type.
            EventData<CmdServer, int> result = (EventData<CmdServer, int>)data;
            int distinguishType = result.Data;

            EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
            tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
            // 1 means the low-numbered group, 2 the high-numbered group; any other value shows no
            // tip.
            if (distinguishType == 1)
            {
                tipSndData.Data1 = GameConfig.TIPS.BALL_SINGLE;
                tipSndData.Data2 = "您打小号球";
                roomOnlineView.showUIReminder(tipSndData);
            }
            else if (distinguishType == 2)
            {
                tipSndData.Data1 = GameConfig.TIPS.BALL_DOUBLE;
                tipSndData.Data2 = "您打大号球";
                roomOnlineView.showUIReminder(tipSndData);
            }

            // The ball set is shown for every non-zero value, so an unexpected value such as 3
            // shows it without a tip.
            if (distinguishType != 0)
            {
                roomOnlineView.showPlayerBallLib(true);
            }
            else
            {
                roomOnlineView.showPlayerBallLib(false);
            }

            // The colour-hit hint is requested after every distinguish message, whatever the
            // value.
            roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.colorHit);
        }

        /// <summary>
        /// 切换回合击球权
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackChangeHit(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.RoomBroadcastTurnData> result = (EventData<CmdServer, data.RoomBroadcastTurnData>)data;
            data.RoomBroadcastTurnData broadTurnData = result.Data;

            // The hints depend on how many times this player has hit, with curTurn == 1 taken as
            // this client's turn: on hit 1 the countdown, fine-adjust and cue-change hints are
            // shown, on hit 2 the spin hint, and from hit 3 on nothing new.
            if (GameConfig.curTurn == 1)
            {
                if (GameConfig.myHitTime == 1)
                {
                    roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.countDown);
                    roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.tinyModify);
                    roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.cueChange);
                }
                if (GameConfig.myHitTime == 2)
                {
                    roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.spinHit);
                }
            }
            else
            {
                // When the turn is not ours, the fine-adjust and spin controls are hidden.
                roomOnlineView.hideModifyAndSpin();
            }

            // The turn/combo/foul tip is built before the timer is restarted, and it may set
            // GameConfig.freePutWhiteBall.
            changeHitReminder(broadTurnData);

            // Restarts the countdown with the full GameConfig.hitTime for whoever holds the turn,
            // then clears the aim point left from the previous shot.
            roomOnlineView.setLeftTime(GameConfig.curTurn, 0, GameConfig.hitTime);
            roomOnlineView.resetAimPoint();
        }

        /// <summary>
        /// 开始击打
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackBeginHit(IEventData<CmdServer> data)
        {
            // Same three hints as on the first hit in cmdBackChangeHit, but shown whenever this
            // client breaks, without checking myHitTime.
            if (GameConfig.curTurn == 1)
            {
                roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.countDown);
                roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.tinyModify);
                roomOnlineView.showNewHandHint(NewHandHint.NewHandHintType.cueChange);
            }
            roomOnlineView.setLeftTime(GameConfig.curTurn, 0, GameConfig.hitTime);
            roomOnlineView.setBackBtn(true);

            EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
            tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
            // curTurn == 1 picks the "you break" tip, and any other value picks the "rival breaks"
            // tip.
            tipSndData.Data1 = GameConfig.curTurn == 1 ? GameConfig.TIPS.CUR_TURN : GameConfig.TIPS.RIVAL_TURN;
            tipSndData.Data2 = GameConfig.curTurn == 1 ? "由您开球" : "对方开球";
            roomOnlineView.showUIReminder(tipSndData);
        }

        /// <summary>
        /// 击球消息返回
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackHitBall(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.RoomBackHitBall> realRspData = (EventData<CmdServer, data.RoomBackHitBall>)data;
            data.RoomBackHitBall roomBackHitBall = realRspData.Data;

            // agreeBeginHit == 1 means the server accepted the shot: hints are hidden on our own
            // turn and the timer gets -1. Any other value resets the power slider so the shot can
            // be tried again.
            if (roomBackHitBall.agreeBeginHit == 1)
            {
                if (GameConfig.curTurn == 1)
                {
                    roomOnlineView.hideAllNewHandHint();
                }
                roomOnlineView.setLeftTime(GameConfig.curTurn, -1, GameConfig.hitTime);
            }
            else
            {
                roomOnlineView.ResetPowerSlider();
            }

        }

        /// <summary>
        /// 游戏结束消息
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackGameOver(IEventData<CmdServer> data)
        {
            // The payload must be a RoomGameOverData event; gameOverModel receives it, then hints
            // and the goods panel are hidden.
            EventData<CmdServer, data.RoomGameOverData> result = (EventData<CmdServer, data.RoomGameOverData>)data;
            data.RoomGameOverData roomGameOverData = result.Data;

            roomOnlineView.gameOverModel(roomGameOverData);
            roomOnlineView.hideAllNewHandHint();
            roomOnlineView.onShowMyGoods(false);
        }

        private void cmdRealMultiple(IEventData<CmdServer> data)
        {
            // The multiple list replaces the versus display that game begin and rival leave
            // cleared with null.
            EventData<CmdServer, data.RealTimeMultipleListData> result = (EventData<CmdServer, data.RealTimeMultipleListData>)data;
            data.RealTimeMultipleListData realTimeMultipleListData = result.Data;
            roomOnlineView.setVSInfo(realTimeMultipleListData);
        }

        /// <summary>
        /// 断线重连成功后与服务器商定的断线重连成功的包：桌子信息的包
        /// </summary>
        /// <param name="data"></param>
        private void cmdReccSuccTableInfo(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.ReSuccBallInfoData> result = (EventData<CmdServer, data.ReSuccBallInfoData>)data;
            data.ReSuccBallInfoData reSuccBallInfoData = result.Data;


            roomOnlineView.ResetPowerSlider();
            // After reconnect the timer uses the turn and remaining hit time sent in the
            // table-info payload, not GameConfig.curTurn, because local state may be stale.
            roomOnlineView.setLeftTime(reSuccBallInfoData.myTurn, reSuccBallInfoData.loseHitTime, GameConfig.hitTime);
        }

        /// <summary>
        /// Chooses one reminder for a turn change. With no foul it shows the new hitter's turn tip
        /// or combo count; after a foul it sets the free-placement state and shows a foul or
        /// free-ball tip. In both cases it also warns when the cue's durability is used up.
        /// </summary>
        private void changeHitReminder(data.RoomBroadcastTurnData broadTurnData)
        {
            if (GameConfig.foulType == 0)
            {
                // && binds tighter than ||, so the turn tip shows only when the new hitter's own
                // combo count is 0. For example selfHit = 1 with comboNum = 3 instead shows a
                // COMBO reminder of 3.
                if (broadTurnData.selfHit == 1 && GameConfig.comboNum == 0 ||
                    broadTurnData.selfHit != 1 && GameConfig.comboNumRival == 0)
                {
                    EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
                    tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
                    if (broadTurnData.selfHit == 1)
                    {
                        tipSndData.Data1 = GameConfig.TIPS.SELF_TURN;
                        tipSndData.Data2 = "换您击球";
                    }
                    else
                    {
                        tipSndData.Data1 = GameConfig.TIPS.RIVAL_TURN;
                        tipSndData.Data2 = "换对方击球";
                    }
                    roomOnlineView.showUIReminder(tipSndData);
                }
                else
                {
                    EventData<GameConfig.UI_REMINDER, int> comboSndData = new EventData<GameConfig.UI_REMINDER, int>();
                    comboSndData.EventKey = GameConfig.UI_REMINDER.COMBO;
                    comboSndData.Data = broadTurnData.selfHit == 1 ? GameConfig.comboNum : GameConfig.comboNumRival;
                    roomOnlineView.showUIReminder(comboSndData);
                }
            }
            else
            {
                // The defaults give no tip; only a non-empty reminderTxt later produces one.
                GameConfig.TIPS reminderType = GameConfig.TIPS.ENTER_EIGHT;
                string reminderTxt = string.Empty;

                // The foul branch decides the side from GameConfig.curTurn, while the no-foul
                // branch uses broadTurnData.selfHit.
                if (GameConfig.curTurn == 1)
                {
                    if (GameConfig.foulType != 7)
                    {
                        // When the rival fouled (any type except 7), this player gets free
                        // placement with the value 2; a black-8 foul, or any foul while the rival
                        // holds the turn, clears it to 0.
                        GameConfig.freePutWhiteBall = 2;
                        reminderType = GameConfig.TIPS.ENTER_EIGHT;
                        reminderTxt = "您获得自由击球";
                    }
                    else
                    {
                        GameConfig.freePutWhiteBall = 0;
                    }
                }
                else
                {
                    GameConfig.freePutWhiteBall = 0;
                    // Foul types 1, 2, 4, 5, 6 and 7 have texts; 3 and any unlisted value leave
                    // reminderTxt empty, so no tip appears.
                    switch (GameConfig.foulType)
                    {
                        case 1:
                            reminderType = GameConfig.TIPS.BEYOND_TIME;
                            reminderTxt = "犯规！击球超时";
                            break;
                        case 2:
                            reminderType = GameConfig.TIPS.DEFAULT;
                            reminderTxt = "犯规！没有碰触任何球";
                            break;
                        case 4:
                            reminderType = GameConfig.TIPS.DEFAULT;
                            reminderTxt = "首碰不是目标球";
                            break;
                        case 5:
                            reminderType = GameConfig.TIPS.DEFAULT;
                            reminderTxt = "无球碰边";
                            break;
                        case 6:
                            reminderType = GameConfig.TIPS.ENTER_ZERO;
                            reminderTxt = "母球落袋";
                            break;
                        case 7:
                            // The black-8 foul tip is skipped when curTurn equals lastTurn.
                            if (GameConfig.curTurn != GameConfig.lastTurn)       //最后一回合黑八进袋无电阻时此处不进行提示
                            {
                                reminderType = GameConfig.TIPS.ENTER_EIGHT;
                                reminderTxt = "黑8落袋";
                            }
                            break;
                    }
                }

                if (!string.IsNullOrEmpty(reminderTxt))
                {
                    EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
                    tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
                    tipSndData.Data1 = reminderType;
                    tipSndData.Data2 = reminderTxt;
                    roomOnlineView.showUIReminder(tipSndData);
                }

            }
            // Runs after either branch: when the broadcast reports 0 uses left on the cue, the tip
            // names the default cue from the player's goods data. It throws if that data chain is
            // null.
            if (broadTurnData.cueLeftUse == 0)
            {
                UIManager.ShowSystemTips(string.Format("当前球杆耐久度已为0，已切换成[FFF000]【{0}】[-]！",GameConfig.selfPlayerData.myGoodsData.getDefaultCue.name));
            }
        }

    }
}
