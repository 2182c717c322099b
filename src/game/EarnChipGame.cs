/*
 * Drives the chip-earning room panel (RoomEarnChipView) from server commands, following the same
 * pattern as BattleGame: the base OnLineGame does the game work and this class adds view updates.
 * gameStart caches the view and has to run before messages arrive, since every handler calls
 * methods on it. CmdBackEvent forwards to the base, then routes each command to a private helper
 * that casts the payload and updates timer, tips, ball set, goods and user info. Unlike BattleGame
 * it shows no new-player hints and no versus/multiple display, and it also routes the power-game
 * result to the game-over handler.
 */
using UnityEngine;
using Elvevex.Events;
using Elvevex.Net;

namespace game
{
    public class EarnChipGame : OnLineGame
    {
        /// <summary>
        /// 玩斯玩（自己定义）
        /// </summary>
        private RoomEarnChipView roomEarnChipView;

        public EarnChipGame(GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl)
            : base(msgSender, ballControl, tableControl, uiControl)
        {

        }

        /// <summary>
        /// Caches the base's roomPublicView as a RoomEarnChipView; the "as" cast leaves the field
        /// null for any other view type, and every handler would then throw.
        /// </summary>
        public override void gameStart()
        {
            base.gameStart();

            roomEarnChipView = roomPublicView as RoomEarnChipView;
        }

        /// <summary>
        /// 初始化游戏逻辑
        /// </summary>
        public override void gameInit()
        {
            // This override and the loop, physics, hit, bout, shot and destroy overrides below
            // only call the OnLineGame versions.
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
            // forceToBase keeps its default of false and reaches the base unchanged.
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
            // The base processes the message first, so the GameConfig values read by the helpers
            // reflect its handling.
            base.CmdBackEvent(data);
            switch (data.EventKey)
            {
                ///真人对战时，进入房间等
                case CmdServer.Cmd_Back_Rival_Enter_Room:        //RivalEnterRoomEvent
                    {
                        // Entering and reconnecting pass false to setUserInfo, while leaving and
                        // dropping off pass true; the view decides what the flag changes.
                        roomEarnChipView.setUserInfo(false);
                    }
                    break;
                case CmdServer.Cmd_Back_Rival_Level_Room:
                    {
                        // Unlike BattleGame, a rival leaving does not clear any versus info, since
                        // this view is never given any.
                        roomEarnChipView.setUserInfo(true);
                    }
                    break;
                case CmdServer.Cmd_Back_Rival_Drop_Off:
                    {
                        roomEarnChipView.setUserInfo(true);
                    }
                    break;
                case CmdServer.Cmd_Back_Reconnect:
                    {
                        roomEarnChipView.setUserInfo(false);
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
                    // The first hit-phase packet passes -1 as the middle timer argument, and the
                    // begin-hit packet passes 0.
                    roomEarnChipView.setLeftTime(GameConfig.curTurn, -1, GameConfig.hitTime);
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
                case CmdServer.Cmd_ReccSucc_Table_info:             //断线重连玩家与重连成功后的一方增加处理拿到各种需要的最新数据
                    cmdReccSuccTableInfo(data);
                    break;
                case CmdServer.Cmd_User_Value_Info:
                case CmdServer.Cmd_User_Base_Info:         //收到玩家基本信息
                case CmdServer.Cmd_User_Equip_Info:        //收到玩家装备等级信息
                    // Base, value and equipment info all lead to the same player-panel refresh.
                    roomEarnChipView.setUserInfo(false);
                    break;
                case CmdServer.Cmd_Power_Game_Result:    //玩家功率赛游戏结果
                	// The power-game result goes through the game-over path, so its payload must
                	// also be a RoomGameOverData event or the cast throws.
                	cmdBackGameOver(data);
                    break;
                case CmdServer.Cmd_Back_Change_Cue:
                // Our own cue change resets durability in the goods display; the rival's change
                // below refreshes with the default.
                roomEarnChipView.refreshMyGoods(resetDura:true);                    
                break;
            case CmdServer.Cmd_Change_Cue:
                // Throws InvalidCastException if the payload is not a CueGoodsOwned event.
                EventData<CmdServer, CueGoodsOwned> changeCueData =
                    (EventData<CmdServer, CueGoodsOwned>)data;
                roomEarnChipView.refreshMyGoods();
                UIManager.ShowSystemTips(string.Format("对手成功切换[FFF000]【{0}】[-]球杆,一大波猛烈的攻击即将来临！",changeCueData.Data.name));
                break;
            case CmdServer.Cmd_Back_Repair_Cue:
                EventData<CmdServer, data.RepairCueData> repairBackData =
                    (EventData<CmdServer, data.RepairCueData>)data;
                // Only succ == 1 refreshes goods and user info and shows the repair tip; other
                // values do nothing.
                if(repairBackData.Data.succ == 1)
                {
                    roomEarnChipView.refreshMyGoods(resetDura:true);
                    roomEarnChipView.setUserInfo(false);
                    UIManager.ShowSystemTips("您的球杆修复成功，快用它来战斗吧！");
                }
                break;
            }

        }

        /// <summary>
        /// 服务器广播信息进入房间信息对手数据
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackGameBegin(IEventData<CmdServer> data)
        {
            // No versus reset here; the ball set is hidden until ownership is decided.
            roomEarnChipView.showPlayerBallLib(false);
            EventData<GameConfig.UI_REMINDER, int> realsndData = new EventData<GameConfig.UI_REMINDER, int>();
            realsndData.EventKey = GameConfig.UI_REMINDER.ROUND;
            // Round shown is total finished games plus one, for example 0 and 0 wins show round 1.
            realsndData.Data = GameConfig.selfWinTimes + GameConfig.rivalWinTimes + 1;
            roomEarnChipView.showUIReminder(realsndData);

        }

        /// <summary>
        /// 辨别归属数据
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackDistinguishBall(IEventData<CmdServer> data)
        {
            // The payload must be an int event: 1 is the low-numbered group, 2 the high-numbered
            // group, and 0 means not yet decided.
            EventData<CmdServer, int> result = (EventData<CmdServer, int>)data;
            int distinguishType = result.Data;

            EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
            tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
            if (distinguishType == 1)
            {
                tipSndData.Data1 = GameConfig.TIPS.BALL_SINGLE;
                tipSndData.Data2 = "您打小号球";
                roomEarnChipView.showUIReminder(tipSndData);
            }
            else if (distinguishType == 2)
            {
                tipSndData.Data1 = GameConfig.TIPS.BALL_DOUBLE;
                tipSndData.Data2 = "您打大号球";
                roomEarnChipView.showUIReminder(tipSndData);
            }

            // Any non-zero value shows the ball set, including values that produced no tip above.
            if (distinguishType != 0)
            {
                roomEarnChipView.showPlayerBallLib(true);
            }
            else
            {
                roomEarnChipView.showPlayerBallLib(false);
            }
        }

        /// <summary>
        /// 切换回合击球权
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackChangeHit(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.RoomBroadcastTurnData> result = (EventData<CmdServer, data.RoomBroadcastTurnData>)data;
            data.RoomBroadcastTurnData broadTurnData = result.Data;

            // The reminder runs before the timer restart and may set GameConfig.freePutWhiteBall.
            // The countdown then restarts from the full hitTime and the aim point is cleared.
            changeHitReminder(broadTurnData);

            roomEarnChipView.setLeftTime(GameConfig.curTurn, 0, GameConfig.hitTime);
            roomEarnChipView.resetAimPoint();
        }

        /// <summary>
        /// 开始击打
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackBeginHit(IEventData<CmdServer> data)
        {
            // Starts the break countdown with 0 as the middle argument and enables the back
            // button.
            roomEarnChipView.setLeftTime(GameConfig.curTurn, 0, GameConfig.hitTime);
            roomEarnChipView.setBackBtn(true);

            EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
            tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
            // curTurn == 1 means this client breaks; any other value shows the rival tip.
            tipSndData.Data1 = GameConfig.curTurn == 1 ? GameConfig.TIPS.CUR_TURN : GameConfig.TIPS.RIVAL_TURN;
            tipSndData.Data2 = GameConfig.curTurn == 1 ? "由您开球" : "对方开球";
            roomEarnChipView.showUIReminder(tipSndData);
        }

        /// <summary>
        /// 击球消息返回
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackHitBall(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.RoomBackHitBall> realRspData = (EventData<CmdServer, data.RoomBackHitBall>)data;
            data.RoomBackHitBall roomBackHitBall = realRspData.Data;

            // When the server accepts the shot, the timer switches to -1; a refusal resets the
            // power slider so the player can hit again.
            if (roomBackHitBall.agreeBeginHit == 1)
            {
                roomEarnChipView.setLeftTime(GameConfig.curTurn, -1, GameConfig.hitTime);
            }
            else
            {
                roomEarnChipView.ResetPowerSlider();
            }

        }

        /// <summary>
        /// 游戏结束消息
        /// </summary>
        /// <param name="data"></param>
        private void cmdBackGameOver(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.RoomGameOverData> result = (EventData<CmdServer, data.RoomGameOverData>)data;
            data.RoomGameOverData roomGameOverData = result.Data;

            // The game-over view receives the whole payload and the goods panel is hidden.
            roomEarnChipView.gameOverModel(roomGameOverData);
            roomEarnChipView.onShowMyGoods(false);
        }

        /// <summary>
        /// 断线重连成功后与服务器商定的断线重连成功的包：桌子信息的包
        /// </summary>
        /// <param name="data"></param>
        private void cmdReccSuccTableInfo(IEventData<CmdServer> data)
        {
            EventData<CmdServer, data.ReSuccBallInfoData> result = (EventData<CmdServer, data.ReSuccBallInfoData>)data;
            data.ReSuccBallInfoData reSuccBallInfoData = result.Data;


            roomEarnChipView.ResetPowerSlider();
            // The timer is rebuilt from the reconnect payload's turn and remaining time, while the
            // maximum still comes from GameConfig.hitTime.
            roomEarnChipView.setLeftTime(reSuccBallInfoData.myTurn, reSuccBallInfoData.loseHitTime, GameConfig.hitTime);
        }

        /// <summary>
        /// Same reminder logic as BattleGame.changeHitReminder: with no foul it shows the turn tip
        /// or combo count; with a foul it sets free placement and a foul tip. In both cases it
        /// warns when the cue's uses reach 0.
        /// </summary>
        private void changeHitReminder(data.RoomBroadcastTurnData broadTurnData)
        {
            if (GameConfig.foulType == 0)
            {
                // && is evaluated before ||, so the turn tip appears only when the side taking the
                // shot has a combo count of 0. Otherwise its count is shown, for example
                // comboNumRival = 2 gives COMBO 2.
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
                    roomEarnChipView.showUIReminder(tipSndData);
                }
                else
                {
                    EventData<GameConfig.UI_REMINDER, int> comboSndData = new EventData<GameConfig.UI_REMINDER, int>();
                    comboSndData.EventKey = GameConfig.UI_REMINDER.COMBO;
                    comboSndData.Data = broadTurnData.selfHit == 1 ? GameConfig.comboNum : GameConfig.comboNumRival;
                    roomEarnChipView.showUIReminder(comboSndData);
                }
            }
            else
            {
                GameConfig.TIPS reminderType = GameConfig.TIPS.ENTER_EIGHT;
                string reminderTxt = string.Empty;

                // The foul side is read from GameConfig.curTurn, not broadTurnData.selfHit.
                if (GameConfig.curTurn == 1)
                {
                    if (GameConfig.foulType != 7)
                    {
                        // The rival fouled (not black 8), so this player may place the cue ball
                        // freely, stored as 2; every other path in this branch stores 0.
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
                    // Types 3 and any unlisted value set no text, so no foul tip is shown.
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
                            // The black-8 foul tip is shown only when curTurn differs from
                            // lastTurn.
                            if (GameConfig.curTurn != GameConfig.lastTurn)       //最后一回合黑八进袋无电阻时此处不进行提示
                            {
                                reminderType = GameConfig.TIPS.ENTER_EIGHT;
                                reminderTxt = "黑8落袋";
                            }
                            break;
                    }
                }

                // An empty text suppresses the tip entirely, which happens for the black-8 case on
                // our own turn.
                if (!string.IsNullOrEmpty(reminderTxt))
                {
                    EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipSndData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>();
                    tipSndData.EventKey = GameConfig.UI_REMINDER.TIPS;
                    tipSndData.Data1 = reminderType;
                    tipSndData.Data2 = reminderTxt;
                    roomEarnChipView.showUIReminder(tipSndData);
                }

            }

            // Checked after every turn change: 0 remaining uses triggers a tip naming the default
            // cue from the player's goods data.
            if (broadTurnData.cueLeftUse == 0)
            {
                UIManager.ShowSystemTips(string.Format("当前球杆耐久度已为0，已切换成[FFF000]【{0}】[-]！",GameConfig.selfPlayerData.myGoodsData.getDefaultCue.name));
            }
        }

    }
}
