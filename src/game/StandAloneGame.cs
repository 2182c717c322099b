/*
 * Plays a stand-alone level whose data (GameConfig.curSAloneLevelData) defines the ball layout,
 * groups of win conditions, punishments and star ranges. setReachConditions derives a cue budget,
 * a time budget and the list of balls still to pocket. After the level-begin event, gameUpdate
 * counts the time budget down once per second. Each bout removes pocketed balls, applies summed
 * punishments and then calls overJudge. A win group whose conditions all hold ends the level as a
 * win; otherwise an exhausted punished budget ends it as a loss. showOverView then computes stars,
 * updates the saved star totals on a win and shows the result panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Events;
using Elvevex.Net;
using room.model;

namespace game
{
    public class StandAloneGame : Game
    {
        #region Feilds

        /// <summary>
        /// 本关数据
        /// </summary>
        private data.StandAloneLevelData curSALevelData;

        /// <summary>
        /// 房间界面
        /// </summary>
        private RoomStandAloneView roomStandAloneView;

        /// <summary>
        /// 游戏是否开始
        /// </summary>
        private bool beginGame = false;

        /// <summary>
        /// 时间最大限制
        /// </summary>
        private int maxCountDown;
        
        /// <summary>
        /// 没有处罚前的时间
        /// </summary>
        private int oriMaxCountDown;
        
        /// <summary>
        /// 杆数最大限制
        /// </summary>
        private int maxCue;
        
        /// <summary>
        /// 没有处罚前的杆数
        /// </summary>
        private int oriMaxCue;
        
        /// <summary>
        /// 剩余球数列表
        /// </summary>
        private ArrayList ballNumList;

        /// <summary>
        /// 是否有时间处罚
        /// </summary>
        private bool hasTimePunish;

        /// <summary>
        /// 是否有杆数处罚
        /// </summary>
        private bool hasCuePunish;
        
        /// <summary>
        ///秒时间戳
        /// </summary>
        private float timeStamp = 0;

        /// <summary>
        /// 计时时间值
        /// </summary>
        private int timeSeconds = 0;

        /// <summary>
        /// 剩余时间
        /// </summary>
        private int leftTimeSeconds = 0;

        /// <summary>
        /// 游戏结束界面
        /// </summary>
        private RoomStandAloneOverView overView;
        #endregion

        /// <summary>
        /// 关键时间值
        /// </summary>
        private List<int> timeList = new List<int>();

        /// <summary>
        /// 处罚数据
        /// </summary>
        private Dictionary<int,int> punishDict = new Dictionary<int,int>();


        #region 构造方法
        
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="msgSender"></param>
        /// <param name="ballControl"></param>
        /// <param name="tableControl"></param>
        /// <param name="uiControl"></param>
        public StandAloneGame(GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl)
            : base(msgSender, ballControl, tableControl, uiControl)
        {
        }
        #endregion


        #region Methods

        /// <summary>
        /// ballList初始化
        /// </summary>
        public override void ballListInit()
        {
            // Replaces the base ball set with the single-mode values held in the shared Table
            // statics: 31 balls, plus the matching ball array and triangle layout.
            Table.BALLS_COUNT = 31;
            Table.BALLS_ARRAY = Table.BALLS_ARRAY_SINGLE;
            Table.TRIANGLE_MATRIX = Table.TRIANGLE_MATRIX_SINGLE;
        }

        #region 游戏阶段的方法

        public override void gameStart()
        {
            // The view, level data and budgets are set before base.gameStart, so they are in place
            // for gameInit, which reads curSALevelData, maxCountDown and maxCue.
            roomStandAloneView = uiControl.roomBaseGameView as RoomStandAloneView;
            curSALevelData = GameConfig.curSAloneLevelData;
            setReachConditions(curSALevelData);
            beginGame = false;
            timeStamp = 0;
            timeSeconds = 0;
            // A fresh punishment dictionary for each level; punishJudge also clears it at every
            // bout.
            punishDict = new Dictionary<int, int>();
            
            base.gameStart();
            // Registers the level-begin and challenge listeners; gameDestroy removes both.
            addEvent();
        }

        public override void gameInit()
        {
            base.gameInit();
            NGUITools.SetActive(roomStandAloneView.myGoodsBtn, false);
            // Shows the level panel with the current budgets. An unlimited budget is passed as
            // int.MaxValue.
            roomStandAloneView.show(curSALevelData, maxCountDown, maxCue);
            // Balls are placed from the level's own ball list instead of a standard rack.
            ballControl.ballControlStandAloneInit(curSALevelData.listBallInfoConditions);
            GameConfig.freePutWhiteBall = 0;
            tableControl.tableInit();
            roomStandAloneView.resetAimPoint(); //将aiming的产生的线去除
            
            NGUITools.SetActive(tableControl.whiteBallClickArea, false);
        }

        public override void gameUpdate()
        {
            base.gameUpdate();
            // The clock runs only after onEvent sets beginGame. overJudge clears it on a win or
            // loss, and gameDestroy clears it on teardown.
            if (beginGame)
            {
                time();
            }
        }

        public override void gameFixedUpdate()
        {
            base.gameFixedUpdate();
        }

        public override void onShotBallClick()
        {
            // Same shot guard as the practice mode, but no undo snapshot is kept here.
            if (!GameConfig.isShutBall)
            {
                tableControl.cueShotBall(roomStandAloneView.getChangPower(-1));
                GameConfig.isShutBall = true;
                GameConfig.freePutWhiteBall = 0;
            }

            roomStandAloneView.setButtonEnabled(false);
        }
        
        public override void hitBall(math.Number3D forceVec, math.Number3D hitPointVec, bool forceToBase = false)
        {
            // forceToBase is ignored and false is always passed.
            base.hitBall(forceVec, hitPointVec, false);
        }

        public override void gameBout()
        {
            roomStandAloneView.setButtonEnabled(true);
            ballControl.setDataAfterAllSleep();
            //将已经打进的球从剩余球数列表中去除
            foreach (int ballNum in GameConfig.curPocketBalls)
            {
                // Pocketed ball numbers leave ballNumList; the cue ball is never in that list.
                if(ballNumList.IndexOf(ballNum)!=-1)
                {
                    ballNumList.Remove(ballNum);
                }
            }
            // Runs after the list update, so the overJudge call inside punishJudge sees the balls
            // just pocketed. It may also take the cue ball out of curPocketBalls and put it back
            // on the table.
            punishJudge();
            GameConfig.isShutBall = false;
            roomStandAloneView.resetAimPoint(); //将aiming的产生的线去除
            tableControl.showBilliardCue(true, false);
            tableControl.setBilliardCuePos(Vector3.zero); 

        }

        public override void gameDestroy()
        {
            base.gameDestroy();
            roomStandAloneView = null;
            GameConfig.selfWinTimes = GameConfig.rivalWinTimes = 0;
            GameConfig.rest();
            beginGame = false;
            data.RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_STAND_ALONE_LEVEL_BEGIN, onEvent);
            SocketManager.RemoveListener(CmdServer.Cmd_Hall_Challenge_Rival, CmdBackEvent);
        }
        #endregion

        /// <summary>
        /// 再来
        /// </summary>
        public void getToAgain()
        {
            base.gameOver();
            gameInit();
            tableControl.setBilliardCuePos(Vector3.zero); 
        }

        /// <summary>
        /// 计时
        /// </summary>
        private void time()
        {
            // Frame times add up until one second has passed. The tick then resets the accumulator
            // to 0, so time beyond the full second is discarded.
            timeStamp += Time.deltaTime;
            if (timeStamp >= 1)
            {
                timeSeconds++;
                timeStamp = 0;
                // The countdown and its checks run only when the level sets a time limit.
                if (hasTimePunish)
                {
                    maxCountDown--;
                    roomStandAloneView.showTime(maxCountDown);
                    // Win and loss are checked only when elapsed time, including time-penalty
                    // seconds, equals a key time. With a 60-second limit, 60 is a key time, so the
                    // tick where maxCountDown reaches 0 calls overJudge and the loss rule applies.
                    foreach (int keyTime in timeList)
                    {
                        if (oriMaxCountDown - maxCountDown == keyTime)
                        {
                            overJudge();
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// 设置该关胜利条件、失败条件、处罚等级
        /// </summary>
        /// <param name="curSALevelData"></param>
        private void setReachConditions(data.StandAloneLevelData curSALevelData)
        {
            // Reads the budgets from the win conditions: id 1 aims are cue counts, and id 2 aims
            // are seconds.
            List<List<data.StandAloneReachData>> listWinCons = curSALevelData.listWinConditions;
            List<data.BallInfoData> listBallCons = curSALevelData.listBallInfoConditions;

            int tempMaxTime = 0;
            int tempMaxCue = 0;
            ballNumList = new ArrayList();
            foreach (List<data.StandAloneReachData> standAloneReachDataList in listWinCons)
            {
                foreach (data.StandAloneReachData standAloneReachData in standAloneReachDataList)
                {
                    // Keeps the largest id-1 aim across all groups as the cue budget.
                    if (standAloneReachData.id == 1 && tempMaxCue <= standAloneReachData.aim)
                    {
                        tempMaxCue = standAloneReachData.aim;
                    }
                    else if (standAloneReachData.id == 2)
                    {
                        if (tempMaxTime <= standAloneReachData.aim)
                        {
                            tempMaxTime = standAloneReachData.aim;
                        }
                        // Each distinct time aim becomes a key time; the largest one becomes the
                        // time budget.
                        if (timeList.IndexOf(standAloneReachData.aim) == -1)
                        {
                            timeList.Add(standAloneReachData.aim);
                        }
                    }
                }
            }
            foreach (data.BallInfoData balldData in listBallCons)
            {
                // Balls still to pocket are those on the table other than ball 0, the cue ball.
                if (balldData.ballState != LogicalBall.nSTATE_OUTSIDE_TABLE && balldData.ballNum !=0)
                {
                    ballNumList.Add(balldData.ballNum);
                }
            }

            maxCountDown = tempMaxTime;
            maxCue = tempMaxCue;
            // A budget of 0 means no condition set one, and it becomes int.MaxValue, read as
            // unlimited.
            if (maxCountDown == 0)
            {
                maxCountDown = int.MaxValue;
            }
            if (maxCue == 0)
            {
                maxCue = int.MaxValue;
            }
            oriMaxCue = maxCue;
            oriMaxCountDown = maxCountDown;
            // A time limit exists only when some id-2 aim was positive.
            if (maxCountDown > 0 && maxCountDown != int.MaxValue)
            {
                hasTimePunish = true;
            }
            // maxCue is positive in every case at this point (a real aim or int.MaxValue), so
            // hasCuePunish is set true on every call.
            if (maxCue > 0)
            {
                hasCuePunish = true;
            }
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private void addEvent()
        {
            // Starting the clock waits for EVENT_STAND_ALONE_LEVEL_BEGIN on the room manager's
            // message.
            data.RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_STAND_ALONE_LEVEL_BEGIN, onEvent);
            SocketManager.RegistListener(CmdServer.Cmd_Hall_Challenge_Rival, CmdBackEvent);
        }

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
        /// <summary>
        /// 事件
        /// </summary>
        /// <param name="data"></param>
        private void onEvent(Elvevex.Events.IEventData<string> data)
        {
            string key = data.EventKey;
            if (key == GameConfig.EVENT_STAND_ALONE_LEVEL_BEGIN)
            {
                // The statistics call is made only when the device reports some network
                // reachability. The clock starts either way.
                if (AppConfig.Instance.NetworkReach != NetworkReachability.NotReachable)
                {
                    LoaderManager.Instance.PhpCaller.SendStatisticsStandAlone(
                        2, curSALevelData.groupID, curSALevelData.levelID);
                }
                beginGame = true;
            }
        }

        /// <summary>
        /// 处理处罚及胜负
        /// </summary>
        private void punishJudge()
        {
            DebugUtils.Log("punishJudge", null);
            // Punishments are summed per bout from scratch, so earlier bouts never add to this
            // bout's totals.
            if(punishDict!= null)
            {
                punishDict.Clear();
            }
            List<List<data.StandAlonePunishData>> listPunishCons = curSALevelData.listPunishConditions;
            foreach (List<data.StandAlonePunishData> listPunishData in listPunishCons)
            {
                foreach (data.StandAlonePunishData punishData in listPunishData)
                {
                    int id = punishData.id;
                    switch (id)
                    {
                        // Case 1 punishes when too few balls go in. The cue ball isn't counted,
                        // which is why the bound is one higher when ball 0 is in the list: with
                        // condition 0, a bout that pockets only the cue ball has count 1 ≤ 1 and
                        // is punished.
                        case 1:
                            //击球数  已经将白球的球数去掉了，故而这里不需要再进行减一操作
                            if (GameConfig.curPocketBalls.Count <= punishData.condition || (GameConfig.curPocketBalls.Contains(0)&&GameConfig.curPocketBalls.Count<=punishData.condition+1))
                            {
                                punishDeal(punishData.punishType, punishData.punish);
                            }
                            break;
                        case 2:
                            //指定球入袋
                            if (GameConfig.curPocketBalls.Contains(punishData.condition))
                            {
                                 punishDeal(punishData.punishType, punishData.punish);
                            }
                            // With condition 0, a pocketed cue ball is taken out of curPocketBalls
                            // and returned to WHITE_POS_ENTER. Later entries in the same pass then
                            // no longer see ball 0.
                            if(GameConfig.curPocketBalls.Contains(0)&&punishData.condition ==0)
                            {
                                GameConfig.curPocketBalls.Remove(0);
                                ballControl.resetBallPos(ballControl.cueBallClass, room.model.Config.WHITE_POS_ENTER);
                            }
                            break;
                        // Case 3 checks the first ball touched, and case 4 checks any ball touched
                        // during the shot; other ids are ignored.
                        case 3:
                            //首先碰到指定球
                            if (GameConfig.firstCollistionBall == punishData.condition)
                            {
                                 punishDeal(punishData.punishType, punishData.punish);
                            }
                            break;
              
                        case 4:
                            //与指定球碰撞
                            if (GameConfig.CollistionBallList.IndexOf(punishData.condition) != -1)
                            {
                                 punishDeal(punishData.punishType, punishData.punish);
                            }
                            break;
                    }
                }
            }
            // Each punishment type present resets the combo count and subtracts its summed value
            // from its budget.
            foreach(KeyValuePair<int,int> item in punishDict)
            {
                GameConfig.comboNum=0;//进行处罚，则连击数设置为0
                int type = item.Key;
                int value = item.Value;
                if (type == 1)
                {
                    // Within this class, maxCue changes only here, so oriMaxCue - maxCue is the
                    // total of cue punishments.
                    maxCue -= value;
                    if(hasCuePunish)
                    {
                        UIManager.ShowSystemTips(string.Format("犯规，扣除{0}杆",value), UIManager.SystemTipType.ErrorType, 2f);
                    }
                    roomStandAloneView.showCue(maxCue);
                }
                else if (type == 2)
                {
                    // showTime is called only from time(), so the displayed time catches up on the
                    // next tick.
                    maxCountDown -= value;
                    if (hasTimePunish)
                    {
                        UIManager.ShowSystemTips(string.Format("犯规，扣除{0}秒", value), UIManager.SystemTipType.ErrorType, 2f);
                    }
                }
            }
            
            //处罚总和胜负判断
            overJudge();
        }

        /// <summary>
        /// 处罚处理
        /// </summary>
        /// <param name="punishType">处罚类型 1.扣杆数2.扣时间</param>
        /// <param name="punish">处罚值</param>
        private void punishDeal(int punishType, int punish)
        {
            // Punishments of the same type add up: type-1 entries of 1 and 2 in one bout give {1:
            // 3}.
            if (punishDict.ContainsKey(punishType))
            {
                int oriPunish = punishDict[punishType];
                punishDict[punishType] = punish + oriPunish;
            }
            else
            {
                punishDict.Add(punishType, punish);
            }
        }

        /// <summary>
        /// 胜负判断
        /// </summary>
        public void overJudge()
        {
            DebugUtils.Log("overJudge", null);
            
            // Groups are alternatives, and the conditions within a group must all hold. The first
            // fully satisfied group wins.
            List<List<data.StandAloneReachData>> listWinCons = curSALevelData.listWinConditions;
            foreach (List<data.StandAloneReachData> listReachData in listWinCons)
            {
                bool isOneReach = true;
                foreach (data.StandAloneReachData reachData in listReachData)
                {
                    int id = reachData.id;
                    // Conditions are: id 1, cue penalty under the aim; id 2, elapsed plus penalty
                    // seconds under the aim; id 3, ball number aim off the remaining list; id 4,
                    // no balls remaining. An unknown id fails its group. For example, a group {id
                    // 3 aim 5, id 2 aim 60} wins once ball 5 is pocketed before 60 seconds have
                    // elapsed.
                    if ((id ==1 && oriMaxCue - maxCue < reachData.aim) || //杆数
                        (id == 2 && oriMaxCountDown - maxCountDown < reachData.aim) || //时间
                        (id == 3 && ballNumList.IndexOf(reachData.aim) == -1) || //指定球
                        id == 4 && ballNumList.Count == 0) //全部球已经入袋
                    {
                        isOneReach = isOneReach&&true;
                    }
                    else
                    {
                        isOneReach = false;
                        break;
                    }
                }
                if (isOneReach)
                {
                    showOverView(true);
                    beginGame = false;
                    return;
                }
            }
            // A loss needs no group satisfied and a punished budget at or below zero; otherwise
            // play simply continues.
            if ((maxCue <= 0&&hasCuePunish) ||( maxCountDown <= 0 && hasTimePunish))
            {
                showOverView(false);
                beginGame = false; 
                return;
            }
        }

        /// <summary>
        /// 显示游戏结束界面
        /// </summary>
        /// <param name="winOrLose">胜负</param>
        private void showOverView(bool winOrLose)
        {
            //告诉游戏结束
            base.gameOver();

            roomStandAloneView.onShowMyGoods(false);
            Debug.Log("----------------------------------------------->showOverView");
            int star = 0;

            // Stars come from the first entry whose range (from, to] contains the remaining cues
            // (id 1) or remaining seconds (id 2). With no match the result is 0, and stars are
            // computed for losses too.
            List<data.StandAloneStarData> listStarCons = curSALevelData.listStarConditions;
            foreach (data.StandAloneStarData starData in listStarCons)
            {
                if (starData.id == 1)
                {
                    if (maxCue > starData.from && maxCue <= starData.to)
                    {
                        star = starData.starNum;
                        break;
                    }
                }
                else if (starData.id == 2)
                {
                    if (maxCountDown > starData.from && maxCountDown <= starData.to)
                    {
                        star = starData.starNum;
                        break;
                    }
                }
            }
            if (winOrLose)
            {
                // The level's saved record is looked up by groupID and then levelID.
                Dictionary<int, data.StandAloneGroupData> standAloneGroupDict = AppController.Instance.XConfig.standAloneConfig.standAloneStandardDict;
                data.StandAloneGroupData standAloneGroupData = standAloneGroupDict[curSALevelData.groupID];
                data.StandAlonePhpData standAlonePhpData = standAloneGroupData.standAlonePhpData;
                data.StandAloneLPhpData standAloneLPhpData = standAlonePhpData.levelPhpDict[curSALevelData.levelID];
                int levelOldStar = standAloneLPhpData.star;
                // Only an equal or better result is saved. An old 2 and a new 3 raise totalStar by
                // 1, and an equal result still broadcasts the win event while adding 0.
                if (star >= levelOldStar)
                {
                    standAloneLPhpData.star = star;
                    standAlonePhpData.totalStar += (star - levelOldStar);
                    data.RoomManager.ShareInstance.Message.Boardcast<data.StandAloneLevelData>(GameConfig.EVENT_STAND_ALONE_LEVEL_WIN, curSALevelData);
                }
            }
            // The result panel is created once and reused for later results on this instance.
            if (overView == null)
            {
                overView = UIManager.Instance.CreateUI<RoomStandAloneOverView>(GameConfig.ROOMSTANDLLONE_OVER_UI_URL, roomStandAloneView.uiPanel.transform, false, UIManager.UILayer.LayerWindow, false);
            }
            overView.show(winOrLose, curSALevelData, star);
        }

        #endregion

    }
}
