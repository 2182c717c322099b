/*
 * Runs the online mode of a billiards game on top of Game, sending local shots to a server and
 * applying its replies to the static GameConfig state that the table, ball and UI controllers also
 * read. gameStart subscribes CmdBackEvent to a set of CmdServer commands and gameDestroy
 * unsubscribes the same set, so the handlers only run between those two calls. In online play the
 * local player's shot is not simulated at once: hitBall stores the vectors and sends a prepare
 * request, and the physics starts only when CmdBackHitBall reports agreement. When the balls stop,
 * gameBout reports the outcome, and the server's turn-change message then sets turn, combo, foul,
 * free placement and cue durability. Rival data, match results, chat, cue changes and reconnect
 * resyncs arrive the same way through the switch in CmdBackEvent.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;
using room;
using room.model;
using Elvevex.Net;
using error;
using math;
using Elvevex.Events;

namespace game
{
    /// <summary>
    /// Client-side handler for one room session; the instance keeps only a few session flags and
    /// the pending shot vectors, while game-wide values are read and written through GameConfig.
    /// </summary>
    public class OnLineGame : Game
    {
        /// <summary>
        /// Set when the disconnect dialog is shown, so repeated Cmd_Connecting messages do not open
        /// it again; cleared by ConnectSucc, connectErrorButton, gameStart and gameDestroy.
        /// </summary>
        private bool isConnectErrorTipShow = false;
        /// <summary>
        /// Flipped on each press of the disconnect dialog's button in a match, so the match
        /// re-enter request is sent on the first, third and fifth press and not on the presses in
        /// between.
        /// </summary>
        private bool isReccMatchHall = false;
        /// <summary>
        /// Set true by CmdEnterRoom when a match room is entered and reset by gameDestroy.
        /// </summary>
        private bool isEnterRoom = false;
        private static ConfirmDlg.SubmitEvent ep;
        /// <summary>
        /// Force of the pending shot: written when the local player asks to shoot and when a shot
        /// package arrives, and replayed by CmdBackHitBall once the server agrees.
        /// </summary>
        Number3D tmpForceVec = Number3D.ZERO;
        /// <summary>
        /// Hit point of the pending shot, written and replayed together with tmpForceVec.
        /// </summary>
        Number3D tmpHitPointVec = Number3D.ZERO;

        /// <summary>
        /// Hands the controllers straight to Game; server listeners are not registered here but in
        /// gameStart.
        /// </summary>
        public OnLineGame(GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl)
            : base(msgSender, ballControl, tableControl, uiControl)
        {

        }

        // The older client's online mode (HallManager's game model) and its private-room mode.
        public static int GAME_MODEL = 1;

        /// <summary>
        /// Variant that also passes the global config and room socket to Game; as with the other
        /// constructor, no listeners are registered until gameStart.
        /// </summary>
        public OnLineGame(GameObject msgSender, GlobalConfig globalConfig, GameNet.NetWork.GameRoomSocket gameRoomSocket, BallControl ballControl, BilliardCueControl billiardCue, UIControl uiControl)
            : base(msgSender, globalConfig, gameRoomSocket, ballControl, billiardCue, uiControl)
        {
        }

        // The older room protocol's game-over and reconnect replies (SocketCallback); this game
        // takes both from CmdBackEvent, so a subclass adds to nothing here.
        public virtual void getGameOver(int winerId, int dizhu, int[,] arr, int sharBigNum)
        {
        }

        public virtual void getBackReconnectSucc(int gameLevel, int roomId, int curHitTime, int colorId, int realCombo, int ballsnumFold, int selfWinTimes, int valus, int time, int hasRival, string info, int realComboRival, int ballsnumFoldRival, int rivalWinTimes, int rivalTime)
        {
        }

        //
        //网络回调
        //
        public virtual void CmdBackEvent(IEventData<CmdServer> data)
        {
            // Each handler casts the generic event to its own EventData type with an as-cast, so
            // the socket layer must deliver the matching payload type or the handler reads Data
            // from null. Keys with no case are ignored.
            switch (data.EventKey)
            {
                // Signal that the connection was lost; shows the reconnect dialog once per
                // disconnect.
                case CmdServer.Cmd_Connecting:
                    CmdBackConnecting(data);
                    break;
                case CmdServer.Cmd_Back_Rival_Enter_Room:
                    CmdBackRivalEnterRoom(data);
                    // Once an opponent is seated, any open hall-challenge prompt is closed.
                    UIManager.CloseChallengeTips();
                    break;
                case CmdServer.Cmd_Back_Game_Begin:
                    CmdBackGameBegin(data);
                    break;
                case CmdServer.Cmd_Back_Move_Put_White_Ball:
                    CmdBackMovePutWhiteBall(data);
                    break;
                case CmdServer.Cmd_Back_Put_White_Ball:
                    CmdBackPutWhiteBall(data);
                    break;
                case CmdServer.Cmd_Move_Ball_Arm:
                    CmdBackMoveBallArm(data);
                    break;
                case CmdServer.Cmd_Hit_Ball_Package:
                    CmdBackHitBallPackage(data);
                    break;
                case CmdServer.Cmd_Back_Distinguish_Ball:
                    CmdBackDistinguishBall(data);
                    break;
                case CmdServer.Cmd_Back_Rival_Level_Room:
                    CmdBackRivalLevelRoom(data);
                    break;
                case CmdServer.Cmd_Back_Rival_Drop_Off:
                    CmdBackRivalDropOff(data);
                    break;
                case CmdServer.Cmd_Back_Reconnect:
                    CmdRivalEnterAfterDrop(data);
                    break;
                // Cmd_Back_Game_Over and Cmd_Power_Game_Result share one handler, so both must
                // carry RoomGameOverData.
                case CmdServer.Cmd_Back_Game_Over:
                    CmdBackGameOver(data);
                    break;
                case CmdServer.Cmd_Power_Game_Result:
                    CmdBackGameOver(data);
                    break;
                case CmdServer.Cmd_Back_Hit_Ball:
                    CmdBackHitBall(data);
                    break;
                case CmdServer.Cmd_Back_Begin_Hit:
                    CmdBackBeginHit(data);
                    break;
                case CmdServer.Cmd_Back_Change_Hit:
                    CmdBackChangeHit(data);
                    break;
                case CmdServer.Cmd_Back_Game_Server_Kick_User:
                    CmdBackGameServerKickUser(data);
                    break;
                case CmdServer.Cmd_Real_Multiple:
                    CmdBackRealMultiple(data);
                    break;
                case CmdServer.Cmd_ReccSucc_Table_info:
                    CmdBackReccSuccTableInfo(data);
                    break;
                case CmdServer.Cmd_Back_Chat_Exp:
                    CmdBackChatAndExp(data);
                    break;
                case CmdServer.Cmd_User_Base_Info:
                    CmdBackUserBaseInfo(data);
                    break;
                case CmdServer.Cmd_User_Value_Info:
                    CmdBackValueInfo(data);
                    break;
                case CmdServer.Cmd_User_Equip_Info:
                    CmdBackEquipInfo(data);
                    break;
                case CmdServer.Cmd_Match_Enter_Room:
                    CmdEnterRoom(data);
                    break;
                case CmdServer.Cmd_Match_Game_Over:
                    CmdMatchGameOver(data);
                    break;
                case CmdServer.Cmd_Match_Change_Turn:
                    CmdMatchChangeTurn(data);
                    break;
                // Reply to this client's own cue change: CmdChangeCue updates curSelfCue.
                case CmdServer.Cmd_Back_Change_Cue:
                    CmdChangeCue(data);
                    break;
                // The rival's cue change: CmdRivalChangeCue replaces curRivalCue.
                case CmdServer.Cmd_Change_Cue:
                    CmdRivalChangeCue(data);
                    break;
                case CmdServer.Cmd_Back_Repair_Cue:
                    CmdBackRepair(data);
                    break;
                case CmdServer.Cmd_Hall_Challenge_Rival:
                    // Handled inline: the challenge result is passed straight to the challenge tip
                    // without touching GameConfig.
                    EventData<CmdServer, HallChallengeResultData> challengeEvn = data as EventData<CmdServer, HallChallengeResultData>;
                    UIManager.ShowChallengeTips(challengeEvn.Data);
                    break;
            }
        }

        /// <summary>
        /// Runs the base start, clears the disconnect-tip flag, broadcasts player_enter_room, then
        /// subscribes CmdBackEvent to the same 30 commands the switch handles. gameDestroy removes
        /// exactly this list, so a command added here needs a matching RemoveListener there, or the
        /// destroyed game stays subscribed.
        /// </summary>
        public override void gameStart()
        {
            base.gameStart();
            isConnectErrorTipShow = false;
            UIManager.Instance.Message.Boardcast("player_enter_room");
            ///////////////////////注册服务器消息//////////////////////////////
            SocketManager.RegistListener(CmdServer.Cmd_Connecting, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Rival_Enter_Room, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Game_Begin, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Move_Put_White_Ball, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Put_White_Ball, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Move_Ball_Arm, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Hit_Ball_Package, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Distinguish_Ball, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Rival_Level_Room, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Rival_Drop_Off, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Reconnect, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Game_Over, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Power_Game_Result, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Hit_Ball, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Begin_Hit, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Change_Hit, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Game_Server_Kick_User, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Real_Multiple, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_ReccSucc_Table_info, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Chat_Exp, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_User_Base_Info, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_User_Value_Info, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_User_Equip_Info, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Change_Cue, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Change_Cue, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Back_Repair_Cue, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Match_Enter_Room, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Match_Game_Over, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Match_Change_Turn, CmdBackEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Hall_Challenge_Rival, CmdBackEvent);
        }

        public override void gameInit()
        {
            base.gameInit();
        }
        public override void gameUpdate()
        {
            base.gameUpdate();
        }
        public override void gameFixedUpdate()
        {
            base.gameFixedUpdate();
        }

        /// <summary>
        /// Only in online play on the local turn (curTurn 1) with forceToBase false is the shot
        /// held back for server approval. In every other case base.hitBall runs at once; those
        /// calls pass no forceToBase, so Game gets its default false.
        /// </summary>
        public override void hitBall(Number3D forceVec, Number3D hitPointVec, bool forceToBase = false)
        {
            if (GameConfig.isOnLineGame && !forceToBase)
            {
                if (GameConfig.curTurn == 1)
                {
                    // Stored before getForceInfoData is called, which reads x from tmpForceVec, so
                    // the x that is sent equals forceVec.x.
                    tmpForceVec = forceVec;
                    tmpHitPointVec = hitPointVec;
                    SocketManager.Instance.Sender.sendPrepareHitBall(getForceInfoData(forceVec, hitPointVec), ballControl.getAllBallsData());
                    // The one-second hint is scheduled only for the first request; a second
                    // request while one is pending queues no new Invoke. CmdBackHitBall, the two
                    // turn-change handlers and CmdBackConnecting cancel it.
                    if (!GameConfig.isWaitingHitBallComfirm)
                    {
                        uiControl.Invoke("hitballWaitingBackResultHint", 1f);//防止发送信息后服务器无回应
                    }
                    // While this is true onShotBallClick ignores clicks; CmdBackHitBall,
                    // CmdBackChangeHit and CmdMatchChangeTurn clear it.
                    GameConfig.isWaitingHitBallComfirm = true;
                }
                else
                {
                    // When it is not the local turn, the shot runs locally with no server round
                    // trip.
                    base.hitBall(forceVec, hitPointVec);
                }
            }
            else
            {
                base.hitBall(forceVec, hitPointVec);
            }
        }

        /// <summary>
        /// Packs force into x, y, z and hit point into xW, yW, zW, the layout CmdBackHitBallPackage
        /// unpacks. x comes from tmpForceVec, not the argument, so the caller must store
        /// tmpForceVec first, as hitBall does.
        /// </summary>
        private BallForceInfoData getForceInfoData(Number3D forceVec, Number3D hitPointVec)
        {
            return new BallForceInfoData()
            {
                x = tmpForceVec.x,
                y = forceVec.y,
                z = forceVec.z,
                xW = hitPointVec.x,
                yW = hitPointVec.y,
                zW = hitPointVec.z
            };
        }

        /// <summary>
        /// Called when a bout ends. Online, the client decides nothing about turns: it settles the
        /// pocket data, applies the eight-ball rule and reports, and the next turn comes back as a
        /// turn-change message. Offline, the base bout runs and a pocketed 8 among this bout's
        /// balls restarts the table through gameInit.
        /// </summary>
        public override void gameBout()
        {
            if (GameConfig.isOnLineGame)
            {
                //处理目前落袋的球的信息；
                ballControl.setDataAfterAllSleep();

                // Runs before the report, so the ball layout sent includes any cue ball or eight
                // ball put back on the table.
                firstEnterEightBall();

                gameBoutSendServer();
            }
            else
            {
                // Offline path: GameConfig.curPocketBalls is checked after the base bout for the
                // 8.
                base.gameBout();
                if (GameConfig.curPocketBalls.Contains(8))
                {
                    gameInit();
                }
            }
        }

        //
        //按钮点击
        //
        public override void onShotBallClick()
        {
            // A click is ignored while a shot is in progress or a server confirmation is pending.
            // Online, isShutBall is not set here but by CmdBackHitBall when the server agrees.
            if (!GameConfig.isShutBall && !GameConfig.isWaitingHitBallComfirm)
            {
                tableControl.showBilliardCue(true,false);
                tableControl.cueShotBall(roomPublicView.getChangPower(-1));
                if (!GameConfig.isOnLineGame)
                {
                    GameConfig.isShutBall = true;
                    
                    // Offline, taking the shot also ends any free cue-ball placement.
                    GameConfig.freePutWhiteBall = 0;
                }
            }
        }

        /// <summary>
        /// Base teardown runs first; then the session flags, both win counters and the rest of
        /// GameConfig through rest() are cleared, and the listeners that gameStart added are
        /// removed.
        /// </summary>
        public override void gameDestroy()
        {
            base.gameDestroy();
            isConnectErrorTipShow = false;
            isEnterRoom = false;
            UIManager.Instance.Message.Boardcast("player_exit_room");
            // Win counters are zeroed before rest(), so they start from 0 in the next session.
            GameConfig.selfWinTimes = GameConfig.rivalWinTimes = 0;
            GameConfig.rest();

            SocketManager.RemoveListener(CmdServer.Cmd_Connecting, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Rival_Enter_Room, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Game_Begin, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Move_Put_White_Ball, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Put_White_Ball, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Move_Ball_Arm, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Hit_Ball_Package, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Distinguish_Ball, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Rival_Level_Room, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Rival_Drop_Off, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Reconnect, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Game_Over, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Power_Game_Result, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Hit_Ball, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Begin_Hit, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Change_Hit, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Game_Server_Kick_User, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Real_Multiple, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_ReccSucc_Table_info, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Chat_Exp, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_User_Base_Info, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_User_Value_Info, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_User_Equip_Info, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Change_Cue, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Change_Cue, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Back_Repair_Cue, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Match_Enter_Room, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Match_Game_Over, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Match_Change_Turn, CmdBackEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Hall_Challenge_Rival, CmdBackEvent);
        }

        

        //
        //服务器消息回调函数
        //
        private void CmdBackConnecting(IEventData<CmdServer> data)
        {
            // Later Cmd_Connecting messages do nothing until ConnectSucc or the dialog's button
            // clears the flag; the button calls connectErrorButton.
            if (!isConnectErrorTipShow)
            {
                string content = GameConfig.isOnLineGame ? "网络似乎不给力哦！\n球局仍在进行中，\n请尽快检查网络设置" : "网络似乎不给力哦！\n请返回大厅，\n尽快检查您的网络设置";
                Hashtable args = new Hashtable();
                args.Add("args_sub_delay", 6);
                UIManager.ShowConfirmDlg("您与服务器断开连接\n正在自动重连\n请耐心等待...", "返回大厅", string.Empty, "ku 00", connectErrorButton, null, null, ConfirmDlg.BUTTON_MODEL.CENTER, ConfirmDlg.SIZE.MIDDLE, ConfirmDlg.KIND.HAS_PIC, args);
                isConnectErrorTipShow = true;
                // While the reconnect dialog is up, the pending shot-confirmation hint is
                // cancelled and any system tip is closed.
                uiControl.CancelInvoke("hitballWaitingBackResultHint");
                UIManager.CloseSystemTips();
            }
        }

        private void CmdBackRivalEnterRoom(IEventData<CmdServer> data)
        {
            // The rival is written to rivalPlayerData, lastRivalPlayerData and roomLoginData. The
            // leave, drop-off and reconnect tips read the name from lastRivalPlayerData, which
            // stays set after CmdBackRivalLevelRoom clears rivalPlayerData.
            EventData<CmdServer, PlayerData> evn = data as EventData<CmdServer, PlayerData>;
                        
            GameConfig.rivalPlayerData = evn.Data;
            //缓存挑战
            GameConfig.lastRivalPlayerData = evn.Data;

            GameConfig.roomLoginData.hasRival = 1;
            GameConfig.roomLoginData.rivalInfoData = evn.Data;

            // curRivalCue is built from the cue in the rival's dress data; CmdBackEquipInfo
            // rebuilds it the same way and CmdRivalChangeCue replaces it.
            CueGoodsOwned cue = new CueGoodsOwned();
            cue.createCueGoods(GameConfig.rivalPlayerData.dressData.Cue);
            GameConfig.curRivalCue = cue;
            UIManager.ShowSystemTips(string.Format("您的对手【{0}】进入房间", GameConfig.rivalPlayerData.Name), UIManager.SystemTipType.CommonType, 2f);
        }

        private void CmdBackGameBegin(IEventData<CmdServer> data)
        {
            // Match games skip gameInit here; other modes reset the table on each game begin.
            EventData<CmdServer, GameBeginData> evn = data as EventData<CmdServer, GameBeginData>;
            GameBeginData getdata = evn.Data;
            if (gameType != GameType.Match)
            {
                gameInit();
            }
            foreach (GameBeginDataInfo info in getdata.list)
            {
                // The entry whose mid equals self's Mid sets selfWinTimes and every other entry
                // writes rivalWinTimes, so with more than two entries the last non-self entry is
                // kept.
                if (info.mid == GameConfig.selfPlayerData.Mid)
                {
                    GameConfig.selfWinTimes = info.winTimes;
                }
                else
                {
                    GameConfig.rivalWinTimes = info.winTimes;
                }
            }

            //开始发送自己当前球杆的信息
            CueGoodsOwned cueGoigsOwn = GameConfig.selfPlayerData.getCurrentCue;
            // At game start the currently equipped cue is sent to the server.
            SocketManager.Instance.Sender.sendUserChangeCue(0, 0, cueGoigsOwn.oid, cueGoigsOwn.pnid, 1, GameConfig.selfPlayerData);
            // The only place in this class that sets isOnLineGame; from here on hitBall and
            // gameBout take the server path.
            GameConfig.isOnLineGame = true;
        }
        private void CmdBackMovePutWhiteBall(IEventData<CmdServer> data)
        {
            // Follows a cue ball being moved: the ball tracks the received position while the cue
            // is hidden and reset with false. CmdBackPutWhiteBall is the final placement, which
            // shows the cue at the origin instead.
            EventData<CmdServer, BallInfoData> evn = data as EventData<CmdServer, BallInfoData>;
            BallInfoData getData = evn.Data;
            whiteBallClass.getPutDownWhiteBall(getData.xPos, getData.yPos);

            tableControl.showBilliardCue(false,false);
            tableControl.MovingWhiteResetCue(false);
        }

        private void CmdBackPutWhiteBall(IEventData<CmdServer> data)
        {
            // Dropped while balls roll, so a late placement message cannot move the cue ball
            // during a shot.
            if (GameConfig.isBallRolling)
            { return; }
            EventData<CmdServer, BallInfoData> evn = data as EventData<CmdServer, BallInfoData>;
            BallInfoData getData = evn.Data;
            whiteBallClass.getPutDownWhiteBall(getData.xPos, getData.yPos);
            tableControl.setBilliardCuePos(Vector3.zero);
            tableControl.showBilliardCue(true,false);
            tableControl.MovingWhiteResetCue(true);
        }

        private void CmdBackMoveBallArm(IEventData<CmdServer> data)
        {
            // Ignored while balls roll; otherwise the received float is applied as an aim movement
            // through getMouseMoveData.
            if (GameConfig.isBallRolling)
            { return; }
            EventData<CmdServer, float> evn = data as EventData<CmdServer, float>;
            tableControl.getMouseMoveData(evn.Data);

        }

        private void CmdBackDistinguishBall(IEventData<CmdServer> data)
        {
            // Group assignment: the value becomes myTargetBall, 1 gives the rival 2 and 2 gives
            // the rival 1. With 0 rivalTargetBall is left as it was; any other value also leaves
            // it unchanged.
            EventData<CmdServer, int> evn = data as EventData<CmdServer, int>;
            int distingushBallType = evn.Data;
            GameConfig.myTargetBall = distingushBallType;
            DebugUtils.Log("tips", "GameConfig.myTargetBall="+GameConfig.myTargetBall);
            if (distingushBallType == 1)//我得全色球
            {
                GameConfig.rivalTargetBall = 2;
            }
            else if (distingushBallType == 2)
            {
                GameConfig.rivalTargetBall = 1;
            }
            // The ball recolour runs for every value except 0, including values other than 1 and
            // 2.
            if(distingushBallType!=0)
            {
                ballControl.setPublicLibBallColor();
            }
            else//自由开局
            {
            }
            // Pocket refresh and sound run in every case, with the assignment value passed in the
            // sound payload.
            tableControl.setTableGolfBag();
            RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.ENTER_BALL, new SoundPlayData().Init(1, 1f, 0, 0f, distingushBallType));
        }

        private void CmdBackChangeHit(IEventData<CmdServer> data)
        {
            // If the local simulation is still running when the turn change arrives, secondsToRun
            // finishes it at once, so positions and pocket lists are settled before the server's
            // turn state is applied.
            if (GameConfig.isBallRolling)
            { secondsToRun(); }
            EventData<CmdServer, RoomBroadcastTurnData> evn = data as EventData<CmdServer, RoomBroadcastTurnData>;

            RoomBroadcastTurnData data1 = evn.Data;

            GameConfig.curTurn = data1.selfHit;
            // comboNum is captured before it may be overwritten, so changeHitReminder gets the
            // previous self combo for the combo sound.
            int comboLastNum = GameConfig.comboNum;
            if (GameConfig.curTurn == 1)
            {
                GameConfig.comboNum = data1.currentCombo;
                GameConfig.myHitTime++;
            }
            else
            {
                GameConfig.comboNumRival = data1.currentCombo;
            }
            GameConfig.curHitTime = data1.hitTotalCue;
            GameConfig.starBigID = data1.starHole;
            GameConfig.starBigLevel = data1.starMultiple;
            GameConfig.foulType = data1.foulType;
            GameConfig.isShutBall = false;
            GameConfig.hitTime = data1.curRoundTime;
            // lastTurn still holds the previous turn here and is overwritten only at the end,
            // after changeHitReminder and showBilliardCue compare it with curTurn; updating it
            // earlier would make every turn look unchanged.
            if (GameConfig.lastTurn == 1)//换人击球
            {
                RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_CHANGE_TURN_REST);

                // After a turn that was self's, the server's remaining durability is applied to
                // the self cue; at 0 a switch to the default cue is requested.
                GameConfig.curSelfCue.curDurable = data1.cueLeftUse;
                if (GameConfig.curSelfCue.curDurable == 0)
                {
                    CueGoodsOwned cueGoigsOwn = GameConfig.selfPlayerData.myGoodsData.getDefaultCue;
                    SocketManager.Instance.Sender.sendUserChangeCue(1, 1, cueGoigsOwn.oid, cueGoigsOwn.pnid, 1, GameConfig.selfPlayerData);
                }
                
            }
            RoomManager.ShareInstance.Message.Boardcast<bool>(GameConfig.EVENT_CHANGE_CUE_SUCC, GameConfig.curTurn == 1);
            changeHitReminder(comboLastNum);
            GameConfig.taketurnTargetBall(GameConfig.curTurn);
            tableControl.setBilliardCuePos(Vector3.zero);
            tableControl.showBilliardCue(true, GameConfig.lastTurn != GameConfig.curTurn);
            tableControl.setCueSendZ(0, 0);
            // When the local player takes over with a foulType other than 0 and 7, the same case
            // in which changeHitReminder sets freePutWhiteBall to 2, the aim line is hidden.
            if (GameConfig.curTurn == 1 //玩家不允许动准心
                && GameConfig.foulType != 0
                && GameConfig.foulType != 7)
            {
                tableControl.showAimLine(false);
            }
            tableControl.showStar(data1.starMultiple, data1.starHole);
            GameConfig.lastTurn = data1.selfHit;
            // A turn change also ends any pending shot confirmation and its hint.
            uiControl.CancelInvoke("hitballWaitingBackResultHint");
            UIManager.CloseSystemTips();
            GameConfig.isWaitingHitBallComfirm = false;
        }

        private void CmdBackHitBallPackage(IEventData<CmdServer> data)
        {
            // The package holds the force and hit point in the x, y, z and xW, yW, zW layout that
            // getForceInfoData writes, plus a full ball layout.
            EventData<CmdServer, HitBallInfo> evn = data as EventData<CmdServer, HitBallInfo>;

            HitBallInfo getdata = evn.Data;

            BallForceInfoData con = getdata.ballForceInfoData;

            Number3D forceVector = new Number3D(con.x, con.y, con.z);
            Number3D hitPointVector = new Number3D(con.xW, con.yW, con.zW);
            // The layout is applied with true before the shot starts, so the shot runs from the
            // sender's positions.
            ballControl.setAllBallsData(getdata.list, true);
            // Overwrites the pending shot vectors, so a later CmdBackHitBall would replay this
            // shot.
            tmpForceVec = forceVector;
            tmpHitPointVec = hitPointVector;
            tableControl.getReadToHit(forceVector, hitPointVector);
        }

        private void CmdBackBeginHit(IEventData<CmdServer> data)
        {
            // Start of a round: curTurn and lastTurn are both set to the server's side, so the
            // next turn-change message compares against this value.
            EventData<CmdServer, RoomBroadcastHit> evn = data as EventData<CmdServer, RoomBroadcastHit>;
            RoomBroadcastHit getdata = evn.Data;

            GameConfig.curTurn = getdata.selfHit;
            GameConfig.lastTurn = GameConfig.curTurn;

            // Here myHitTime counts only in Money games; CmdBackChangeHit counts it in every mode
            // when the turn passes to self.
            if (GameConfig.curTurn == 1 && gameType == GameType.Money) //金币场击球开始，我方midnex
            {
                GameConfig.myHitTime++;
            }
            GameConfig.hitTime = getdata.hitTime;
            tableControl.setBilliardCuePos(Vector3.zero);
            tableControl.showBilliardCue(true,false);
            GameConfig.isShutBall = false;
            // Ball state is re-initialised before the round sound and the cue-change broadcast.
            ballControl.ballControlInit();
            RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.ROUND_BEGIN, new SoundPlayData().Init(1, 1f, 0, 0f, GameConfig.curTurn));
            RoomManager.ShareInstance.Message.Boardcast<bool>(GameConfig.EVENT_CHANGE_CUE_SUCC, GameConfig.curTurn == 1);
        }

        private void CmdBackHitBall(IEventData<CmdServer> data)
        {
            // Reply to the prepare request sent by hitBall. On agreement (1) free placement ends,
            // the shot is marked and base.hitBall replays the stored vectors.
            EventData<CmdServer, RoomBackHitBall> evn = data as EventData<CmdServer, RoomBackHitBall>;
            RoomBackHitBall getdata = evn.Data;
            GameConfig.isShowOnlineCountDown = false;
            if (getdata.agreeBeginHit == 1)//服务器成功返回
            {
                GameConfig.freePutWhiteBall = 0;
                GameConfig.isShutBall = true;
                base.hitBall(tmpForceVec, tmpHitPointVec);
            }
            else
            {
                // On refusal the error is shown; the callback passed to showErrorCode requests
                // fresh table info and clears isShutBall.
                ErrorManager.showErrorCode(getdata.errorCode, () =>
                {
                    //获取球状态更新；
                    SocketManager.Instance.Sender.sendGetTableInfo();
                    GameConfig.isShutBall = false;
                }, null, ErrorManager.ERROR_PLACE.SERVER);
            }
            // In both outcomes the hint is cancelled and the waiting flag cleared, which lets
            // onShotBallClick accept clicks again.
            uiControl.CancelInvoke("hitballWaitingBackResultHint");
            UIManager.CloseSystemTips();
            GameConfig.isWaitingHitBallComfirm = false;
        }

        private void CmdBackRivalLevelRoom(IEventData<CmdServer> data)
        {
            // The name comes from lastRivalPlayerData because rivalPlayerData is cleared on the
            // next line.
            UIManager.ShowSystemTips(string.Format("您的对手【{0}】离开房间", GameConfig.lastRivalPlayerData.Name), UIManager.SystemTipType.ErrorType, 2f);

            GameConfig.rivalPlayerData = null;

            // Outside matches the room forgets the rival and the table resets; in a match
            // roomLoginData and the table are kept.
            if (gameType != GameType.Match)
            {
                GameConfig.roomLoginData.hasRival = 0;
                GameConfig.roomLoginData.rivalInfoData = null;
                gameInit();
            }
        }

        private void CmdBackRivalDropOff(IEventData<CmdServer> data)
        {
            // Only a sound and a tip; no game state changes on a rival drop-off.
            RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.DROP_OFF);
            UIManager.ShowSystemTips(string.Format("您的对手【{0}】已经掉线", GameConfig.lastRivalPlayerData.Name), UIManager.SystemTipType.ErrorType, 2f);
        }

        private void CmdRivalEnterAfterDrop(IEventData<CmdServer> data)
        {
            UIManager.ShowSystemTips(string.Format("您的对手【{0}】重新进入房间成功。", GameConfig.lastRivalPlayerData.Name), UIManager.SystemTipType.CommonType, 2f);
        }

        private void CmdBackGameOver(IEventData<CmdServer> data)
        {
            // base.gameOver runs before the result is applied.
            base.gameOver();
            EventData<CmdServer, RoomGameOverData> evn = data as EventData<CmdServer, RoomGameOverData>;
            RoomGameOverData getdata = evn.Data;

            List<GameOverUserData> list = getdata.listPlayer;
            int midNew = getdata.winnerID;
            // Only self's entry is applied: money is replaced by the server total and exp is
            // increased by the added exp. Other entries are skipped.
            foreach (GameOverUserData l in list)
            {
                if (GameConfig.selfPlayerData.Mid == l.userID)
                {
                    PlayerData pda = GameConfig.selfPlayerData;
                    pda.Money = l.userTotalChips;
                    pda.Exp = pda.Exp + l.userAddExp;
                    GameConfig.selfPlayerData = pda;
                }
            }

            dealWithOverFoul(getdata.winnerID, getdata.clearingType);

            // The winner ID decides which counters grow and which sound plays; self's record is
            // counted on both selfPlayerData and the session counters.
            if (GameConfig.selfPlayerData.Mid == midNew)
            {
                GameConfig.selfPlayerData.WinTimes++;
                GameConfig.selfWinTimes++;
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.WIN);
                // Task updates 2, 1 and 3 are skipped in Challenge places; update 3 gets whether
                // self won.
                if (GameConfig.gamePlace.PlaceType != GameType.Challenge)
                {
                    TaskZFunction.updateTaskStatus(new int[] { 2 }, null);
                }
            }
            else
            {
                GameConfig.selfPlayerData.LoseTimes++;
                GameConfig.rivalWinTimes++;
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.LOSE);
            }

            tableControl.showStar(0, 0);
            if (GameConfig.gamePlace.PlaceType != GameType.Challenge)
            {
                TaskZFunction.updateTaskStatus(new int[] { 1 }, null);
                TaskZFunction.updateTaskStatus(new int[] { 3 }, new object[] { GameConfig.selfPlayerData.Mid == midNew });
            }
            // Task update 12 runs in every place type.
            TaskZFunction.updateTaskStatus(new int[] { 12 }, null);
        }

        private void CmdBackGameServerKickUser(IEventData<CmdServer> data)
        {
            //踢出逻辑
            if (gameType != GameType.Match)
            {
                gameInit();
                BackHallAutoEnterData bd = new BackHallAutoEnterData();
                bd.setNormalData();
                RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, bd);
            }
            else
            {
                UIManager.Instance.Message.Boardcast<bool>("show_match_gameview", true);
                SocketManager.Instance.Sender.sendUserOutMatchRoom(GameConfig.gamePlace.PlaceId, GameConfig.MatchHallID);
            }

            // In both cases the kick reason is shown half a second later through a coroutine run
            // on AppController.Instance.
            AppController.Instance.StartCoroutine(delayShowTips(data));
        }

        private void CmdBackRealMultiple(IEventData<CmdServer> data)
        {
        }

        /// <summary>
        /// Resync after a reconnect. The ball layout from the server is applied without the flag
        /// used for a live shot. A pocketed cue ball is put back. The server's turn is applied
        /// before the target balls and the table are refreshed.
        /// </summary>
        private void CmdBackReccSuccTableInfo(IEventData<CmdServer> data)
        {
            EventData<CmdServer, ReSuccBallInfoData> evn = data as EventData<CmdServer, ReSuccBallInfoData>;
            ReSuccBallInfoData getData = evn.Data;
            ballControl.setAllBallsData(getData.list, false);
            // This checks pocketBalls, not the per-bout curPocketBalls, so a cue ball in the
            // synced pocket list is put back at WHITE_POS_ENTER.
            if (GameConfig.pocketBalls.Contains(0))
            {
                ballControl.resetBallPos(ballControl.cueBallClass, Config.WHITE_POS_ENTER);
            }
            GameConfig.curTurn = getData.myTurn;
            GameConfig.taketurnTargetBall(GameConfig.curTurn);
            tableControl.dealWithReconnect();
            UIManager.ShowSystemTips("与服务器同步桌面信息成功", UIManager.SystemTipType.CommonType, 2f);
            UIManager.Instance.Message.Boardcast("set_target_ball");
            ConnectSucc();
        }

        private void CmdBackChatAndExp(IEventData<CmdServer> data)
        {
            DebugUtils.Log("CmdBackChatAndExp GameConfig.isNoTalk=" + GameConfig.isNoTalk, null);
            // With isNoTalk set, incoming chat and expressions are dropped before parsing.
            if (GameConfig.isNoTalk)
            {
                return;
            }
            EventData<CmdServer, string> evn = data as EventData<CmdServer, string>;
            string getData = evn.Data;
            // The payload is type_content with an optional third number as sound type. For "2_abc"
            // type is 2, content is "abc" and soundType is 0, because only two parts exist.
            // Content holding an underscore is cut there, and the next piece is parsed as the
            // sound type. Convert.ToInt32 throws on non-numeric parts.
            string[] tempString = getData.Split('_');
            int type = Convert.ToInt32(tempString[0]);

            int soundType = (tempString.Length >= 3) ? Convert.ToInt32(tempString[2]) : 0;
            // Each of the three types is recorded against the rival's Mid, so rivalPlayerData must
            // be set; any other type is ignored.
            if (type == (int)GameConfig.EXCHANGE_TYPE.TALK) //talk
            {
                RoomManager.ShareInstance.setChatHisData(GameConfig.EXCHANGE_TYPE.TALK, GameConfig.rivalPlayerData.Mid, tempString[1], soundType);
            }
            else if (type == (int)GameConfig.EXCHANGE_TYPE.EXPRESS) //face
            {
                RoomManager.ShareInstance.setChatHisData(GameConfig.EXCHANGE_TYPE.EXPRESS, GameConfig.rivalPlayerData.Mid, tempString[1], soundType);
            }
            else if (type == (int)GameConfig.EXCHANGE_TYPE.SELF_TALK) //self talk
            {
                RoomManager.ShareInstance.setChatHisData(GameConfig.EXCHANGE_TYPE.SELF_TALK, GameConfig.rivalPlayerData.Mid, tempString[1], soundType);
            }
        }

        private void CmdBackUserBaseInfo(IEventData<CmdServer> data)
        {
            // Base, value and equipment info each merge only their own field group into the
            // existing rivalPlayerData, creating one if none exists, so they can arrive in any
            // order without erasing each other. Each then points lastRivalPlayerData and
            // roomLoginData at the same object and sets hasRival to 1.
            EventData<CmdServer, PlayerData> evn = data as EventData<CmdServer, PlayerData>;
            PlayerData getData = evn.Data;
            PlayerData rivalPlayerData = GameConfig.rivalPlayerData;
            if (rivalPlayerData == null)
            {
                rivalPlayerData = new PlayerData();
            }
            rivalPlayerData.Mid = getData.Mid;
            rivalPlayerData.Sitemid = getData.Sitemid;
            rivalPlayerData.Name = getData.Name;
            rivalPlayerData.Icon = getData.Icon;
            rivalPlayerData.Homepage = getData.Homepage;
            rivalPlayerData.Sex = getData.Sex;
            rivalPlayerData.Vip = getData.Vip;
            GameConfig.rivalPlayerData = rivalPlayerData;
            GameConfig.lastRivalPlayerData = rivalPlayerData;
            GameConfig.roomLoginData.hasRival = 1;
            GameConfig.roomLoginData.rivalInfoData = rivalPlayerData;
        }

        private void CmdBackValueInfo(IEventData<CmdServer> data)
        {
            // Value group: level, exp, points, money, tickets, skin, avatar, rate and win and loss
            // counts.
            EventData<CmdServer, PlayerData> evn = data as EventData<CmdServer, PlayerData>;
            PlayerData getData = evn.Data;
            PlayerData rivalPlayerData = GameConfig.rivalPlayerData;
            if (rivalPlayerData == null)
            {
                rivalPlayerData = new PlayerData();
            }
            rivalPlayerData.Level = getData.Level;
            rivalPlayerData.Exp = getData.Exp;
            rivalPlayerData.Point = getData.Point;
            rivalPlayerData.Money = getData.Money;
            rivalPlayerData.Ticket = getData.Ticket;
            rivalPlayerData.Skin = getData.Skin;
            rivalPlayerData.Avator = getData.Avator;
            rivalPlayerData.Rate = getData.Rate;
            rivalPlayerData.WinTimes = getData.WinTimes;
            rivalPlayerData.LoseTimes = getData.LoseTimes;
            GameConfig.rivalPlayerData = rivalPlayerData;
            GameConfig.lastRivalPlayerData = rivalPlayerData;
            GameConfig.roomLoginData.hasRival = 1;
            GameConfig.roomLoginData.rivalInfoData = rivalPlayerData;
        }

        private void CmdBackEquipInfo(IEventData<CmdServer> data)
        {
            // Equipment group: cue, ornament, table appearance, cue list and device.
            EventData<CmdServer, PlayerData> evn = data as EventData<CmdServer, PlayerData>;
            PlayerData getData = evn.Data;
            PlayerData rivalPlayerData = GameConfig.rivalPlayerData;
            if (rivalPlayerData == null)
            {
                rivalPlayerData = new PlayerData();
            }
            rivalPlayerData.dressData.Cue = getData.dressData.Cue;
            rivalPlayerData.dressData.Ornament = getData.dressData.Ornament;
            rivalPlayerData.dressData.TableBg = getData.dressData.TableBg;
            rivalPlayerData.dressData.TableFigure = getData.dressData.TableFigure;
            rivalPlayerData.dressData.TableEdge = getData.dressData.TableEdge;
            rivalPlayerData.dressData.CueList = getData.dressData.CueList;
            rivalPlayerData.Device = getData.Device;
            GameConfig.rivalPlayerData = rivalPlayerData;
            GameConfig.lastRivalPlayerData = rivalPlayerData;

            GameConfig.roomLoginData.hasRival = 1;
            GameConfig.roomLoginData.rivalInfoData = rivalPlayerData;

            // Because the equipped cue may have changed, curRivalCue is rebuilt from it.
            CueGoodsOwned cue = new CueGoodsOwned();
            cue.createCueGoods(GameConfig.rivalPlayerData.dressData.Cue);
            GameConfig.curRivalCue = cue;
        }

        private void CmdEnterRoom(IEventData<CmdServer> data)
        {
            // Two-payload event: the match data and the player data are forwarded together as
            // EVENT_MATCH_ENTER_ROOM.
            EventData<CmdServer, MatchAroundBaseData, PlayerData> evn = data as EventData<CmdServer, MatchAroundBaseData, PlayerData>;
            MatchAroundBaseData getData1 = evn.Data1;
            RoomManager.ShareInstance.Message.Boardcast<MatchAroundBaseData, PlayerData>(GameConfig.EVENT_MATCH_ENTER_ROOM, getData1, evn.Data2);
            // The room sound starts only after the entry broadcast.
            isEnterRoom = true;
            gameSound();
		}

        private void CmdMatchGameOver(IEventData<CmdServer> data)
        {
            //先不跳结算界面
            base.gameOver();
            // Same steps as CmdBackGameOver with the match fields, plus added points; no task
            // updates run for matches.
            EventData<CmdServer, MatchEndGameOverData> evn = data as EventData<CmdServer, MatchEndGameOverData>;
            MatchEndGameOverData getData = evn.Data;

            List<MatchOverUserData> list = getData.overUserList;

            int midNew = getData.winnerMid;
            foreach (MatchOverUserData m in list)
            {
                if (GameConfig.selfPlayerData.Mid == m.mid)
                {
                    PlayerData pda = GameConfig.selfPlayerData;
                    pda.Money = m.totalChips;
                    pda.Exp = pda.Exp + m.addExp;
                    pda.Point = pda.Point + m.addPoint;
                    GameConfig.selfPlayerData = pda;
                }
            }

            dealWithOverFoul(getData.winnerMid, getData.type);

            if (GameConfig.selfPlayerData.Mid == midNew)
            {
                GameConfig.selfPlayerData.WinTimes++;
                GameConfig.selfWinTimes++;
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.WIN);
            }
            else
            {
                GameConfig.selfPlayerData.LoseTimes++;
                GameConfig.rivalWinTimes++;
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.LOSE);
            }
        }

        private void CmdMatchChangeTurn(IEventData<CmdServer> data)
        {
            // Same sequence as CmdBackChangeHit with match fields: currentLinkage as combo and
            // selfTotalLeftTime. It does not count myHitTime, update or show stars, broadcast
            // EVENT_CHANGE_TURN_REST or hide the aim line.
            if (GameConfig.isBallRolling)
            {
                secondsToRun();
            }
            EventData<CmdServer, MatchChangTurnData> evn = data as EventData<CmdServer, MatchChangTurnData>;
            MatchChangTurnData getData = evn.Data;
            GameConfig.curTurn = getData.turn;
            // The previous self combo is kept for changeHitReminder, as in CmdBackChangeHit.
            int comboLastNum = GameConfig.comboNum;
            if (GameConfig.curTurn == 1)
            {
                GameConfig.comboNum = getData.currentLinkage;
            }
            else
            {
                GameConfig.comboNumRival = getData.currentLinkage;
            }
            GameConfig.curHitTime = getData.hitTotalCue;
            GameConfig.foulType = getData.foulType;
            GameConfig.hitTime = getData.hitTime;
            GameConfig.selfTotalLeftTime = getData.currentLeftTotalTime;
            GameConfig.isShutBall = false;
            // Cue durability is updated only after a turn that was self's; at 0 the default cue is
            // requested.
            if (GameConfig.lastTurn == 1)//换人击球
            {
                GameConfig.curSelfCue.curDurable = getData.cueLeftUse;
                if (GameConfig.curSelfCue.curDurable == 0)
                {
                    CueGoodsOwned cueGoigsOwn = GameConfig.selfPlayerData.myGoodsData.getDefaultCue;
                    SocketManager.Instance.Sender.sendUserChangeCue(1, 1, cueGoigsOwn.oid, cueGoigsOwn.pnid, 1, GameConfig.selfPlayerData);
                }
            }
            RoomManager.ShareInstance.Message.Boardcast<bool>(GameConfig.EVENT_CHANGE_CUE_SUCC, GameConfig.curTurn == 1);
            changeHitReminder(comboLastNum);
            GameConfig.taketurnTargetBall(GameConfig.curTurn);
            tableControl.setBilliardCuePos(Vector3.zero);
            tableControl.showBilliardCue(true, GameConfig.lastTurn != GameConfig.curTurn);
            tableControl.setCueSendZ(0, 0);
            // Updated after the comparisons above, for the same reason as in CmdBackChangeHit.
            GameConfig.lastTurn = getData.turn;
            uiControl.CancelInvoke("hitballWaitingBackResultHint");
            UIManager.CloseSystemTips();
            // A turn change also ends any pending shot confirmation.
            GameConfig.isWaitingHitBallComfirm = false;
        }

        private void CmdMatchKickUser(IEventData<CmdServer> data)
        {
            //踢出逻辑
            UIManager.Instance.Message.Boardcast<bool>("show_match_gameview", true);
            // Same as the match branch of CmdBackGameServerKickUser: match view shown, leave
            // request sent and a delayed reason tip.
            SocketManager.Instance.Sender.sendUserOutMatchRoom(GameConfig.gamePlace.PlaceId, GameConfig.MatchHallID);
            AppController.Instance.StartCoroutine(delayShowTips(data));
        }

        private IEnumerator delayShowTips(IEventData<CmdServer> data)
        {
            // Waits 0.5 seconds before reading the reason; the payload must be KickUserToHallData.
            yield return new WaitForSeconds(0.5f);
            EventData<CmdServer, KickUserToHallData> eventData = data as EventData<CmdServer, KickUserToHallData>;
            int reason = eventData.Data.kickReason;
            ErrorManager.showErrorCode(reason, null, null, ErrorManager.ERROR_PLACE.SERVER);
        }

        private void CmdChangeCue(IEventData<CmdServer> data)
        {
            EventData<CmdServer, ChangeCueData> evn = data as EventData<CmdServer, ChangeCueData>;
            ChangeCueData getdata = evn.Data;

            // On success the owned cue with the returned oid becomes curSelfCue with the server's
            // remaining uses. The change event is broadcast only on self's turn or offline, and
            // the tip names the cue.
            if (getdata.succ == 1)
            {
                GameConfig.curSelfCue = AppController.Instance.Player.myGoodsData.getCueByOid(getdata.oid);
                GameConfig.curSelfCue.curDurable = getdata.leftUse;
                if (GameConfig.curTurn == 1 || !GameConfig.isOnLineGame)
                {
                    RoomManager.ShareInstance.Message.Boardcast<bool>(GameConfig.EVENT_CHANGE_CUE_SUCC, true);
                }
                UIManager.ShowSystemTips(string.Format("成功切换[FFF000]【{0}】[-]球杆,一杆在手，天下我有！", GameConfig.curSelfCue.name), UIManager.SystemTipType.CommonType, 2f);
            }
            else
            {
                ErrorManager.showErrorCode(getdata.errorCode, null, null, ErrorManager.ERROR_PLACE.SERVER);
            }
        }

        private void CmdRivalChangeCue(IEventData<CmdServer> data)
        {
            EventData<CmdServer, CueGoodsOwned> evn = data as EventData<CmdServer, CueGoodsOwned>;
            // The payload object itself becomes curRivalCue; the broadcast uses false for the
            // rival side.
            GameConfig.curRivalCue = evn.Data;
            DebugUtils.Log("name" + GameConfig.curRivalCue.cueImageName, null);
            RoomManager.ShareInstance.Message.Boardcast<bool>(GameConfig.EVENT_CHANGE_CUE_SUCC, false);
        }

        private void CmdBackRepair(IEventData<CmdServer> data)
        {
            EventData<CmdServer, RepairCueData> evn = data as EventData<CmdServer, RepairCueData>;
            RepairCueData getdata = evn.Data;
            // On success the first owned cue with a matching oid gets the new uses, self's money
            // is set to the post-repair total and the value info is sent. With no matching oid
            // nothing changes, money included.
            if (getdata.succ == 1)
            {
                CueGoodsOwned[] list = AppController.Instance.Player.myGoodsData.getMyCueList;
                foreach (CueGoodsOwned cue in list)
                {
                    DebugUtils.Log("cue oid=" + cue.oid + " oid=" + getdata.oid, null);
                    if (cue.oid == getdata.oid)
                    {
                        cue.curDurable = getdata.leftUseTimes;
                        GameConfig.selfPlayerData.Money = getdata.afterRepairTotalMoney;

                        SocketManager.Instance.Sender.sendUserValueInfo(GameConfig.selfPlayerData);
                        break;
                    }
                }
            }
            else
            {
                ErrorManager.showErrorCode(getdata.errorCode, null, null, ErrorManager.ERROR_PLACE.SERVER);
            }
        }

        private void firstEnterEightBall()
        {
            // A cue ball pocketed this bout is put back at WHITE_POS_ENTER.
            if (GameConfig.curPocketBalls.Contains(0))
            {
                ballControl.resetBallPos(ballControl.cueBallClass, Config.WHITE_POS_ENTER);
            }
            // While curHitTime is zero or less, a pocketed 8 is put back at
            // BALL_LAYOUT_START_POS_ENTER and removed from the pocket lists. With curHitTime 0 and
            // curPocketBalls {3, 8}, the 8 returns and 3 stays pocketed. The loop stops at the
            // first 8.
            if (GameConfig.curHitTime <= 0)
            {
                foreach (int ballNum in GameConfig.curPocketBalls)
                {
                    if (ballNum == 8)
                    {
                        ballControl.resetBallPos(ballControl.eightBallClass, Config.BALL_LAYOUT_START_POS_ENTER);
                        // The eight ball is taken from every list that holds it.
                        if (GameConfig.pocketBalls.Contains(8))
                        {
                            GameConfig.pocketBalls.Remove(8);
                        }
                        if (GameConfig.leftPocketBalls.Contains(8))
                        {
                            GameConfig.leftPocketBalls.Remove(8);
                        }
                        if (GameConfig.rightPocketBalls.Contains(8))
                        {
                            GameConfig.rightPocketBalls.Remove(8);
                        }
                        break;
                    }
                }
            }
        }

        private void gameBoutSendServer()
        {
            // Builds the bout report from GameConfig and the ball layout and sends it; the server
            // answers with the turn-change message.
            BallHitInfoData sendData = getBallHitInfoData();
            DebugUtils.Log("gamebout", "gameBoutSendServer sendHitBallInfo");
            SocketManager.Instance.Sender.sendHitBallInfo(sendData);
        }

        private void dealWithOverFoul(int winnerMid, int foul)
        {
            string tips = string.Empty;
            // isWin is from self's view and picks the wording of each tip.
            bool isWin = winnerMid == GameConfig.selfPlayerData.Mid;
            // Clearing types 1 and 2 share the eight-ball message, 3 is accumulated timeouts, 4
            // repeated fouls and 5 time up. Any other value shows no tip.
            switch (foul)
            {
                case 1:
                case 2:
                    tips = isWin ? "对方黑8失误落袋，您胜出" : "您黑8失误落袋，比赛结束";
                    break;
                case 3:
                    tips = isWin ? "对方累积5次超时，您胜出" : "您累积5次超时，输掉比赛";
                    break;
                case 4:
                    tips = isWin ? "对方连续3次犯规" : "您连续3次犯规，输掉比赛";
                    break;
                case 5:
                    tips = "比赛时间到，比赛结束";
                    break;
            }

            if (!String.IsNullOrEmpty(tips))
            {
                UIManager.ShowSystemTips(tips, UIManager.SystemTipType.ErrorType, 2f);
            }
            // The settle sound plays for every type, with the winner's Mid and the clearing type
            // in its payload.
            RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.GAME_SETTLE, new SoundPlayData().Init(1, 1f, winnerMid, 1f, foul));
        }

        private BallHitInfoData getBallHitInfoData()
        {
            // hitSideNum is clamped to 255, so 300 side collisions are sent as 255. The star
            // fields are fixed at 1 and 255, enterBallNum is the bout's pocket count, and the
            // layout is read after firstEnterEightBall's changes.
            return new BallHitInfoData()
            {
                firstHitBallNum = GameConfig.firstCollistionBall,
                hitSideNum = GameConfig.CollistionSideNum > 255 ? 255 : GameConfig.CollistionSideNum,
                enterBallNum = GameConfig.curPocketBalls.Count,
                listEnterBallN0 = getEnterHoleBallNum(),
                hitCue = GameConfig.curHitTime,
                starMultiple = 1,
                starEnterHole = 255,
                listBallInfo = ballControl.getAllBallsData()
            };
        }

        private List<int> getEnterHoleBallNum()
        {
            // Returns a new list holding the bout's pocketed numbers in order, so the message does
            // not share the GameConfig list object.
            List<int> temp = new List<int>();
            foreach (int ballNum in GameConfig.curPocketBalls)
            {
                temp.Add(ballNum);
            }

            return temp;
        }

        /// <summary>
        /// 重连成功
        /// </summary>
        public void ConnectSucc()
        {
            // Closes the reconnect dialog and clears the flag, so the next disconnect shows the
            // dialog again.
            UIManager.Instance.CloseUI("systemDlg/ConfirmDlg");
            isConnectErrorTipShow = false;
        }

        private void changeHitReminder(int comboLastNum)
        {
            // Free placement after a turn change: with foulType 3 and curTurn 1 it is 2; with
            // foulType 7 and curTurn 1, no foul, or the rival's turn it is 0.
            if (GameConfig.foulType == 0)
            {
                GameConfig.freePutWhiteBall = 0;
            }
            else
            {
                if (GameConfig.curTurn == 1)
                {
                    if (GameConfig.foulType != 7)
                    {
                        GameConfig.freePutWhiteBall = 2;
                    }
                    else
                    {
                        GameConfig.freePutWhiteBall = 0;
                    }
                }
                else
                {
                    GameConfig.freePutWhiteBall = 0;
                }
            }

            // A foul sound takes priority; the round-title sound plays only when there was no foul
            // and the turn actually changed.
            if (GameConfig.foulType != 0)
            {
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.FOUL_INFOMATION, new SoundPlayData().Init(1, 1f, 0, 0f, GameConfig.foulType));
            }
            else if (GameConfig.curTurn != GameConfig.lastTurn)
            {
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.ROUND_TITLE, new SoundPlayData().Init(1, 1f, 0, 0f, GameConfig.curTurn));
            }
            // Plays when the turn passes from self to the rival with comboNum at 3 or more.
            // Because comboNum is not overwritten on the rival's turn, it still holds self's
            // streak: a streak of 4 plays the combo sound with 4.
            if (GameConfig.curTurn != 1 && GameConfig.comboNum >= 3 && GameConfig.curTurn != GameConfig.lastTurn)
            {
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.COMBO_SOUND, new SoundPlayData().Init(1, 1f, 0, 0f, comboLastNum));
            }
        }

        private void taketurnDiffValus(int foul, int valus, int ballsnumFold)
        {
            // With valus 1, maxComboNumSelf is raised to ballsnumFold if that is larger: max 2 and
            // ballsnumFold 5 give 5.
            if (valus == 1)//		2=slid 1=other  me
            {
                if (GameConfig.maxComboNumSelf < ballsnumFold)
                {
                    GameConfig.maxComboNumSelf = ballsnumFold;
                }
            }
            else//	other
            {
                // Otherwise the rival's maximum is raised the same way, and both current combo
                // counters return to 0.
                if (GameConfig.maxComboNumRival < ballsnumFold)
                {
                    GameConfig.maxComboNumRival = ballsnumFold;
                }
                GameConfig.comboNum = 0;
                GameConfig.comboNumRival = 0;
            }
        }

        private void connectErrorButton()
        {
            // Button of the disconnect dialog: it clears the tip flag and sets
            // backToHallWhenGaming in both branches.
            isConnectErrorTipShow = false;
            GameConfig.backToHallWhenGaming = true;
            // In a match the re-enter request goes out on alternate presses, as kept by
            // isReccMatchHall.
            if (gameType == GameType.Match)
            {
                isReccMatchHall = !isReccMatchHall;
                if (isReccMatchHall)
                {
                    SocketManager.Instance.Sender.sendRequestMatchEnter(GameConfig.selfPlayerData, GameConfig.gamePlace.PlaceId, AppConfig.Instance.Channel, AppConfig.Instance.VersionCode);
                }
            }
            else
            {
                // Outside matches the table resets and a return to the hall is broadcast, as in
                // the kick path.
                gameInit();
                BackHallAutoEnterData bd = new BackHallAutoEnterData();
                bd.setNormalData();
                RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, bd);
            }
        }

        private void secondsToRun()
        {
            // Steps the simulation in a tight loop within one call until ballCollision returns
            // false, with no frame passing in between.
            while (GameConfig.isBallRolling)
            {
                GameConfig.isBallRolling = ballControl.ballCollision();
            }
            // The same settling as gameBout's online branch, without the report: views are synced,
            // pocket data settled and the eight-ball rule applied.
            ballControl.setAllBallViewTran();
            ballControl.setDataAfterAllSleep();
            firstEnterEightBall();
        }
    }
}
