/*
 * Keeps the on-screen balls (BallView) in step with the logical table model and with the shared
 * pocket lists in GameConfig. The init methods run Table.replay, clear the GameConfig pocket lists
 * and the local queue, then re-initialize each view. During a shot, ballCollision advances
 * CollisionEngine by one cycle of TIME and redraws moving balls. It sends each newly pocketed ball
 * through a roll-in effect whose callback calls ballInPocket. ballInPocket files the ball number
 * by group, moves the view to a ball library point and queues it, and Update drains that queue one
 * ball per interval. getAllBallsData and setAllBallsData convert between ballList and BallInfoData
 * snapshots, while setDataBeforeMoveing and setDataAfterAllSleep bracket a shot around the static
 * CollisionEngine results.
 */
using UnityEngine;
using System.Collections;
using collision;
using data;
using math;
using System.Collections.Generic;

public class BallControl : MonoBehaviour {
    /// <summary>
    /// 引擎运算周期时间
    /// </summary>
    double TIME = GameConfig.ENGINE_CYCLE_TIME;
    /// <summary>
    /// 进袋后球的公共坐标点，用于进袋时的运算
    /// </summary>
    Vector3 ballLibPublic = GameConfig.BALL_LIB_PUBLIC_LONG;
    /// <summary>
    /// 白球
    /// </summary>
    public WhiteBallView whiteBallView;
    /// <summary>
    /// 母球
    /// </summary>	
    public BallView cueBallClass;
    /// <summary>
    /// 8号球
    /// </summary>
    public BallView eightBallClass;
    /// <summary>
    /// 球列表
    /// </summary>	
    public BallView[] ballList;
    /// <summary>
    /// 母球
    /// </summary>
    GameObject cueball;
    /// <summary>
    /// FIFO queue of BallViews filled by ballInPocket; ballWaitInPocket always takes index 0, so
    /// balls finish in the order they were pocketed.
    /// </summary>
    ArrayList waitInPocketArr = new ArrayList();
    /// <summary>
    /// While true, Update keeps draining the queue. It goes false only once an interval passes and
    /// the queue is found empty.
    /// </summary>
    bool isballWaitInPocket = false;
    /// <summary>
    /// Seconds accumulated since the last dequeue; it is reset to 0 each time it exceeds
    /// ballInPocketInterval.
    /// </summary>
    float timeNum = 0;
    void Start()
    {



    }

    void Update()
    {

        // Runs every frame so that the queued pocket animations advance in real time, independent
        // of the engine cycle.
        ballWaitInPocket();
    }
    /// <summary>
    /// 初始化球
    /// </summary>
    public void initBall()
    {
        // The i-th view is bound to the i-th logical ball, so ballList needs at least
        // onTableBalls.Count entries in the same order.
        room.model.Table.instanse().initBalls();
        for (int i = 0, l = room.model.Table.onTableBalls.Count; i < l; i++)
        {
            ballList[i].Ball = (room.model.LogicalBall)room.model.Table.onTableBalls[i];
        }
    }
    /// <summary>
    /// 球相关初始化
    /// </summary>
    public bool ballControlInit()
    {
        room.model.Table.replay();
        GameConfig.pocketBalls.Clear();
        GameConfig.leftPocketBalls.Clear();
        GameConfig.rightPocketBalls.Clear();
        GameConfig.curPocketBalls.Clear();
        waitInPocketArr.Clear();
        // Null slots are skipped rather than initialized, and b records that one was seen. For
        // example, a single null entry makes the method return true.
        bool b = false;
        for (int i = 0; i < ballList.Length; i++)
        {
            if (ballList[i] != null)
            {

                ballList[i].initBall();
                ballList[i].inRotation();

            }
            else
            {
                b = true;
            }
        }
        return b;
    }
    /// <summary>
    /// 将1-15号球的位置设到1000，使其不参与碰撞
    /// </summary>
    public void ballControlNewHandInit()
    {
        // After replay, logical balls 1 to 15 are moved to (1000, 1000). Index 0 keeps whatever
        // position replay gave it.
        room.model.Table.replay();
        //把无关的球设置到屏幕以外
        ((room.model.LogicalBall)room.model.Table.onTableBalls[1]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[2]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[3]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[4]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[5]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[6]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[7]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[8]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[9]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[10]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[11]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[12]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[13]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[14]).position =
        ((room.model.LogicalBall)room.model.Table.onTableBalls[15]).position = new Number2D(1000, 1000);

        GameConfig.pocketBalls.Clear();
        GameConfig.leftPocketBalls.Clear();
        GameConfig.rightPocketBalls.Clear();
        GameConfig.curPocketBalls.Clear();
        waitInPocketArr.Clear();
        // Unlike ballControlInit, this loop has no null check, so every slot of ballList must be
        // filled.
        for (int i = 0; i < ballList.Length; i++)
        {
            ballList[i].initBall();
            ballList[i].inRotation();
        }
    }

    /// <summary>
    /// 单机练习模式，球初始化
    /// </summary>
    /// <param name="listBallInfo"></param>
    public void ballControlStandAloneInit(List<BallInfoData> listBallInfo)
    {
        // setInit runs first so that the queue, the timer and the interval are fresh before
        // setStandAloneBallsData places or pockets balls through setPosInfo.
        setInit();
        room.model.Table.replay();
        setStandAloneBallsData(listBallInfo);
        GameConfig.pocketBalls.Clear();
        GameConfig.leftPocketBalls.Clear();
        GameConfig.rightPocketBalls.Clear();
        GameConfig.curPocketBalls.Clear();
        waitInPocketArr.Clear();
        for (int i = 0; i < ballList.Length; i++)
        {
            ballList[i].initBall();
            ballList[i].inRotation();
        }
    }



    /// <summary>
    /// 单机练习模式，初始化
    /// </summary>
    private void setInit()
    {
        isballWaitInPocket = false;
        TIME = GameConfig.ENGINE_CYCLE_TIME;
        ballLibPublic = GameConfig.BALL_LIB_PUBLIC_LONG;
        // A new ArrayList is created here instead of clearing the existing one.
        waitInPocketArr = new ArrayList();
        timeNum = 0;
        // Compared against Time.deltaTime sums, so 1 means one queued ball is finished about every
        // second.
        ballInPocketInterval = 1;
    }
    /// <summary>
    /// 球碰撞
    /// </summary>
    /// <returns></returns>
    public bool ballCollision()
    {

        room.model.LogicalBall ball;
        // One engine step of TIME. The result is stored in Table.hasBallMoveOnTable and is also
        // this method's return value.
        bool b = CollisionEngine.runBallCollision(TIME);
        room.model.Table.hasBallMoveOnTable = b;
        for (int i = 0, l = ballList.Length; i < l; i++)
        {
            ball = ballList[i].Ball;
            // In-play balls are redrawn only while moving or spinning. Resting balls are left
            // untouched.
            if (ball.state == room.model.LogicalBall.nSTATE_IN_PLAY)
            {
                if (ball.isMovingOrSpinning)
                {
                    ball.updateVisualBall(TIME);
                }
            }
            else if (ball.state == room.model.LogicalBall.nSTATE_IN_POCKET)
            {
                RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.BALL_INTO_POCKET);
                ball.dropPocket();
                GameConfig.curPocketBalls.Add((int)ball.number);
                // The local copy gives the delegate its own reference to this ball. The loop
                // variable i is shared across iterations and would have changed by the time the
                // effect finishes.
                BallView tempball = ballList[i];
                tempball.RollInEffect(delegate()
                {
                    // Number 0 never reaches ballInPocket, so it is not added to pocketBalls or
                    // the queue. It uses whiteInPocket instead.
                    if (tempball.Ball.number != 0)
                    {

                        ballInPocket(tempball);
                    }
                    else
                    {
                        tempball.whiteInPocket();
                    }
                });
            }
        }
        return b;
    }
    /// <summary>
    /// 每次停止后，设置球的旋转情况
    /// </summary>
    public void setAllBallViewTran()
    {
        foreach (BallView ball in ballList)
        {
            // Null slots and balls that are in or past the pocket keep their current transform.
            if (ball != null && ball.Ball.state != room.model.LogicalBall.nSTATE_IN_POCKET && ball.Ball.state != room.model.LogicalBall.nSTATE_POCKETED)
            {
                ball.updateBallTrans();
            }
        }
    }
    /// <summary>
    /// 球进袋
    /// </summary>
    /// <param name="ball">球</param>
    public void ballInPocket(BallView ball, bool isPlaySound = true)
    {
        int number = (int)ball.Ball.number;
        GameConfig.pocketBalls.Add(number);
        // The public library point is the default, used when no target group is set yet.
        ballLibPublic = GameConfig.BALL_LIB_PUBLIC_LONG;
        //归属划分
        if (GameConfig.myTargetBall != 0)
        {
            // The number is sorted by group. With myTargetBall 1, ball 3 has flag 1, goes to
            // leftPocketBalls and is shown at BALL_LIB_RIGHT, while ball 8 or 12 goes to
            // rightPocketBalls at BALL_LIB_LEFT.
            if (getBallFlag(number) == GameConfig.myTargetBall)
            {
                GameConfig.leftPocketBalls.Add(number);
                ballLibPublic = GameConfig.BALL_LIB_RIGHT;
            }
            else
            {
                GameConfig.rightPocketBalls.Add(number);
                ballLibPublic = GameConfig.BALL_LIB_LEFT;
            }
        }
        else
        {
            // With no target group, the ball stays at BALL_LIB_PUBLIC_LONG and the room is
            // notified.
            RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_SET_PUB_BALL);
        }
        ball.transform.localPosition = ballLibPublic;
        //在线游戏中只有一颗球（非白球、非8号球）进袋时，就打广播
        if (GameConfig.isOnLineGame && GameConfig.pocketBalls.Count == 1 && number != 0 && number != 8)
        {
            RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_UI_ENTER_ONE_BALL);
        }
        // Sound is skipped when the caller passes false, as setPublicLibBallColor does, during
        // either reconnect flag, or on a Single place.
        if (isPlaySound && GameConfig.roomLoginData.reconnect != 1
            && GameConfig.matchLoginData.reconnection!=1
            && GameConfig.gamePlace.PlaceType != GameType.Single)
        {
            SoundPlayData data = new SoundPlayData();
            data.otherParm = 0.6f;
            data.otherParm2 = number;
           RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.BALL_ENTER_SPEEK_NUMBER,data);

        }

        // inPocket is not called here. ballWaitInPocket calls it later, one ball per interval.
        waitInPocketArr.Add(ball);
        isballWaitInPocket = true;
        ball.inWaitPocket();

    }
    /// <summary>
    /// The pause, in seconds, between finishing one queued ball and the next. setInit resets it to
    /// 1.
    /// </summary>
    float ballInPocketInterval = 1;
    /// <summary>
    /// 让球依次进袋
    /// </summary>
    void ballWaitInPocket()
    {
        if (isballWaitInPocket)
        {
            timeNum += Time.deltaTime;
            if (timeNum > ballInPocketInterval)
            {
                timeNum = 0;
                // An empty queue ends draining only after one more full interval has elapsed.
                if (waitInPocketArr.Count <= 0)
                {
                    isballWaitInPocket = false;
                    return;
                }
                BallView ball = (BallView)waitInPocketArr[0];
                // The ball is dequeued either way. It gets inPocket only if it is still pocketed,
                // so a ball that setPosInfo put back on the table meanwhile is just dropped from
                // the queue.
                if (ball.Ball.state == room.model.LogicalBall.nSTATE_POCKETED)
                {
                    ball.inPocket();
                }
                waitInPocketArr.RemoveAt(0);
            }
        }
    }
    /// <summary>
    /// 球的归属
    /// </summary>
    public static int getBallFlag(int ballNum)
    {
        // Every int matches one of the three tests. Balls 1 to 7 give 1, balls 9 to 15 give 2 and
        // ball 8 gives 8, and 0 or negatives also give 1.
        if (ballNum < 8)
            return 1;
        if (ballNum > 8)
            return 2;
        if (ballNum == 8)
            return 8;
        return -1;
    }
    /// <summary>
    /// 重置位置
    /// </summary>
    /// <param name="ball">球</param>
    /// <param name="point">目标点</param>
    public void resetBallPos(BallView ball, Number2D point)
    {

        // The logical ball is initialized first, then moved to the point ResetBall.getNearPoint
        // returns for the request, and only then is the view re-initialized from it.
        ball.Ball.init();
        ball.Ball.position.copyFrom(ResetBall.getNearPoint(ball.Ball, point, false));
        ball.initBall();
    }
    /// <summary>
    /// 设置球的位置，此方法在修球时被调用
    /// </summary>
    /// <param name="ball">球</param>
    /// <param name="point">目标点</param>
    public void SetBallPosition(BallView ball, Number2D point)
    {
        // Unlike resetBallPos, the point is used as given, with no nearest-point search and no
        // init of the logical ball.
        ball.Ball.position = point;
        ball.initBall();
        ball.inRotation();
    }
    /// <summary>
    /// 设置第一接触球
    /// </summary>
    public void setDataAfterAllSleep()
    {
        // Meant to be read after all balls stop: the engine's first-hit ball, cushion count and
        // hit list are copied to GameConfig for rule checks.
        GameConfig.firstCollistionBall = CollisionEngine.firstCollistionBall;
        GameConfig.CollistionSideNum = CollisionEngine.collistionSideNum;
        GameConfig.CollistionBallList = CollisionEngine.collistionBallList;
    }
    /// <summary>
    /// 必要数据清空操作
    /// </summary>
    public void setDataBeforeMoveing()
    {
        // Called before a shot. It zeroes the engine counters and their GameConfig mirrors, and
        // the cushion array is cleared in place rather than replaced.
        GameConfig.firstCollistionBall = CollisionEngine.firstCollistionBall = 0;

        System.Array.Clear(CollisionEngine.collistionCushionList, 0, CollisionEngine.collistionCushionList.Length);
        GameConfig.CollistionSideNum = CollisionEngine.collistionSideNum = 0;
        GameConfig.curPocketBalls.Clear();
        GameConfig.CollistionBallList.Clear();
    }
    /// <summary>
    /// 将已进袋的球重新放入球库
    /// </summary>
    public void setPublicLibBallColor()
    {
        // The numbers are copied and the lists cleared first, because ballInPocket appends each
        // number to them again.
        ArrayList pocketed = new ArrayList(GameConfig.pocketBalls);
        GameConfig.pocketBalls.Clear();
        GameConfig.leftPocketBalls.Clear();
        GameConfig.rightPocketBalls.Clear();
        int l = pocketed.Count;
        int number = 0;
        // Each number indexes ballList directly, so ballList[n] must be ball n. Re-running
        // ballInPocket with sound off re-sorts each ball by the current myTargetBall and queues it
        // again.
        for (int i = 0; i < l; i++)
        {
            number = (int)pocketed[i];
            ballList[number].inWaitPocket();
            ballInPocket(ballList[number],false);
        }
    }

    /// <summary>
    /// 获取所有球数据
    /// </summary>
    /// <returns></returns>
    public List<BallInfoData> getAllBallsData()
    {
        // The snapshot carries state and position in ballList order but never sets ballNum, so
        // readers map entries by index.
        int l = ballList.Length;
        List<BallInfoData> list = new List<BallInfoData>();
        data.BallInfoData posdata;
        BallView ball = null;
        room.model.LogicalBall logicalBall;
        for (int i = 0; i < l; i++)
        {
            ball = ballList[i];
            logicalBall = ball.Ball;
            posdata = new data.BallInfoData();
            posdata.ballState = logicalBall.state;
            posdata.xPos = logicalBall.position.x;
            posdata.yPos = logicalBall.position.y;
            list.Add(posdata);
        }
        return list;
    }
    /// <summary>
    /// 设置当前房间所有球信息
    /// </summary>
    /// <param name="list"></param>
    public void setAllBallsData(List<BallInfoData> list,bool isPlaySound =true)
    {
        // List entry i is applied to ballList[i]. A list longer than ballList would index past its
        // end.
        GameConfig.isBallRolling = false;
        data.BallInfoData ballInfo;
        BallView ball = null;
        for (int i = 0, l = list.Count; i < l; i++)
        {
            ballInfo = (BallInfoData)list[i];
            ball = ballList[i];
            setPosInfo(ball, ballInfo, isPlaySound);
        }
    }

    /// <summary>
    /// 设置练习场的球数据
    /// </summary>
    /// <param name="list"></param>
    void setStandAloneBallsData(List<BallInfoData> list)
    {
        BallInfoData ballInfo;
        BallView ball = null;
        for (int i = 0, l = list.Count; i < l; i++)
        {
            ballInfo = (BallInfoData)list[i];
            // Here ballNum picks the view, unlike setAllBallsData, so the list may be in any order
            // or partial.
            ball = ballList[ballInfo.ballNum];
            setPosInfo(ball, ballInfo);
        }
    }
    /// <summary>
    /// 设置球信息
    /// </summary>
    /// <param name="ball">球</param>
    /// <param name="ballInfo">球数据</param>
    public void setPosInfo(BallView ball, BallInfoData ballInfo, bool isPlaySound = true)
    {
        int ballState = ballInfo.ballState;
        if (ballState == room.model.LogicalBall.nSTATE_POCKETED)
        {
            // A ball already pocketed is not pocketed again, which keeps its number from being
            // added to the lists or queued twice.
            if (ball.Ball.state != room.model.LogicalBall.nSTATE_POCKETED)
            {
                ball.Ball.state = room.model.LogicalBall.nSTATE_POCKETED;
                ballInPocket(ball,isPlaySound);
            }

        }
        else
        {

            // A non-pocketed entry sets logical position and state, places the view at a fixed z
            // of BALL_LOCZ, and re-initializes both view and model before the pocket lists are
            // updated.
            double x = ballInfo.xPos;
            double y = ballInfo.yPos;
            ball.Ball.position.x = x;
            ball.Ball.position.y = y;
            ball.Ball.state = ballState;
            Vector3 pos = new Vector3((float)x, (float)y, GameConfig.BALL_LOCZ);
            ball.transform.localPosition = pos;
            ball.initBall();
            ball.Ball.initPos();
            int number = (int)ball.Ball.number;
            // Every pocket list that holds the number has it removed.
            if (GameConfig.pocketBalls.Contains(number))
            {
                GameConfig.pocketBalls.Remove(number);
            }
            if (GameConfig.leftPocketBalls.Contains(number))
            {
                GameConfig.leftPocketBalls.Remove(number);
            }
            if (GameConfig.rightPocketBalls.Contains(number))
            {
                GameConfig.rightPocketBalls.Remove(number);
            }
        }
    }
    /// <summary>
    /// 退出 ，销毁该类时执行
    /// </summary>
    public void gameDestroy()
    {

    }
}
