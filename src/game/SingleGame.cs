/*
 * Runs the single-player practice table on top of Game and adds an undo that restores the ball
 * layout and shot counters saved before the last shot. gameStart creates the snapshot holder and
 * registers the challenge-result listener that gameDestroy removes. gameInit and each accepted
 * shot overwrite the snapshot, and getToLastStep copies it back into the balls and GameConfig.
 * Pocketing the 8 ball ends the round and re-racks at once.
 */
using UnityEngine;
using System;
using game;
using Elvevex.Events;
using Elvevex.Net;

namespace game
{
    public class SingleGame : Game
    {
        #region 成员变量
        
        /// <summary>
        /// 当前打球的上次击球状态
        /// </summary>
        private data.LastStepData lastStepData;

        /// <summary>
        /// 房间界面
        /// </summary>
         private RoomSingleView roomSingleView;
        #endregion


        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="msgSender"></param>
        /// <param name="ballControl"></param>
        /// <param name="tableControl"></param>
        /// <param name="uiControl"></param>
        public SingleGame(GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl)
            : base(msgSender, ballControl, tableControl, uiControl)
        {
        }

        public SingleGame(GameObject msgSender, GlobalConfig globalConfig, GameNet.NetWork.GameRoomSocket gameRoomSocket, BallControl ballControl, BilliardCueControl billiardCue, UIControl uiControl)
            : base(msgSender, globalConfig, gameRoomSocket, ballControl, billiardCue, uiControl)
        {
        }
        #endregion


        #region 方法

        #region 游戏阶段的方法
        public override void gameStart()
        {
            base.gameStart();
            // The snapshot must exist before gameInit writes into it; GameControl calls gameInit
            // after gameStart.
            lastStepData = new data.LastStepData();
            roomSingleView = uiControl.roomBaseGameView as RoomSingleView;
            // The mode buttons start switched off; gameBout switches them on once curHitTime is
            // positive.
            roomSingleView.setSingleModeBtns(false);
            SocketManager.RegistListener(CmdServer.Cmd_Hall_Challenge_Rival, CmdBackEvent);
        }
        /// <summary>
        /// Handles only Cmd_Hall_Challenge_Rival and shows the challenge result carried in the
        /// event data.
        /// </summary>
        void CmdBackEvent(IEventData<CmdServer> data)
        {
            CmdServer cmd = data.EventKey;
            switch (cmd)
            {
                case CmdServer.Cmd_Hall_Challenge_Rival:
                    var evt = data as EventData<CmdServer, data.HallChallengeResultData>;
                    UIManager.ShowChallengeTips(evt.Data);
                    break;
            }
        }

        public override void gameInit()
        {
            base.gameInit();
            // Snapshots the fresh layout, so an undo before the first shot returns to the rack.
            lastStepData.setStepData(ballControl.getAllBallsData(),
                                     GameConfig.curHitTime,
                                     GameConfig.freePutWhiteBall,
                                     GameConfig.comboNum,
                                     GameConfig.maxComboNumSelf);
        }
 
        public override void gameUpdate()
        {
            base.gameUpdate();
        }

        public override void gameFixedUpdate()
        {
            base.gameFixedUpdate();
        }

        public override void onShotBallClick()
        {
            // A click while a shot is still marked as running only disables the buttons. The
            // snapshot and the shot happen only when isShutBall is false.
            if (!GameConfig.isShutBall)
            {
                // The snapshot is taken before freePutWhiteBall is set to zero, so an undo brings
                // back the free-placement state from before the shot.
                lastStepData.setStepData(ballControl.getAllBallsData(),
                GameConfig.curHitTime,
                GameConfig.freePutWhiteBall,
                GameConfig.comboNum,
                GameConfig.maxComboNumSelf);
                tableControl.showBilliardCue(true, false);
                tableControl.cueShotBall(roomSingleView.getChangPower(-1));
                GameConfig.isShutBall = true;
                GameConfig.freePutWhiteBall = 0;
            }
            roomSingleView.setSingleBtnState(false);
        }
        
        public override void hitBall(math.Number3D forceVec, math.Number3D hitPointVec, bool forceToBase = false)
        {
            // The caller's forceToBase is ignored; false is always passed on.
            base.hitBall(forceVec, hitPointVec, false);
        }
        
         public override void gameBout()
        {
            base.gameBout();
            // Pocketing ball 8 ends the game, and gameInit immediately re-racks and replaces the
            // snapshot.
            if (GameConfig.curPocketBalls.Contains(8))
            {
                base.gameOver();
                gameInit();
            }
            // Mode buttons come on only after a counted hit, while setSingleBtnState re-enables
            // the shot buttons after every bout.
            if (GameConfig.curHitTime > 0)
            {
                roomSingleView.setSingleModeBtns(true);
            }
            roomSingleView.setSingleBtnState(true);
        }

        public override void gameDestroy()
        {
            base.gameDestroy();
            // Resets win counters and GameConfig and removes the listener added in gameStart, so a
            // later start doesn't register a second handler.
            GameConfig.selfWinTimes = GameConfig.rivalWinTimes = 0;
            GameConfig.rest();
            SocketManager.RemoveListener(CmdServer.Cmd_Hall_Challenge_Rival, CmdBackEvent);

        }
        #endregion

        /// <summary>
        /// 悔棋
        /// </summary>
        public void getToLastStep()
        {
            // Restores the balls and the four counters from the snapshot, then clears isClickUI
            // and moves the cue back to Vector3.zero.
            ballControl.setAllBallsData(lastStepData.lastBallInfoList,true);
            GameConfig.curHitTime=lastStepData.curHitTime;
            GameConfig.freePutWhiteBall = lastStepData.freePutWhiteBall;
            GameConfig.comboNum=lastStepData.comboNum;
            GameConfig.maxComboNumSelf=lastStepData.maxComboNumSelf;
            GameConfig.isClickUI = false;
            tableControl.setBilliardCuePos(Vector3.zero); 
        }
        /// <summary>
        /// 再来
        /// </summary>
        public void getToAgain()
        {
            // Re-lays the table and replaces the snapshot, so a later undo returns to this new
            // rack.
            gameInit();
            tableControl.setBilliardCuePos(Vector3.zero); 
        }

        #endregion
    }
}
