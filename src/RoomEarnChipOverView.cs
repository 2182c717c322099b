/*
 * Shows the end-of-match result panel for two players and animates the chip payout. show fills
 * names, win tallies, photos, frame masks and the base chip amount from RoomGameOverData and
 * GameConfig, updates task progress, and starts dealWithWLSign. NGUI tween callbacks then chain
 * frameHaveLight into tweenMove. tweenMove counts the amount across with iTween while chip sprites
 * fly from the base point to the winner's point, and the end of the count reveals the continue
 * button. The back-to-hall and play-again handlers broadcast a room event, send a socket request
 * and call gameDestroy, which removes listeners, stops tweens and destroys the panel.
 */
using System;
using UnityEngine;
using System.Collections;
using Elvevex;
using System.Collections.Generic;
using Elvevex.Events;
using data;

public class RoomEarnChipOverView: MonoBehaviour
{
    public UIPhoto rivalFrame;
    public UISprite rivalFrameMask;
    public UISprite rivalWLSign;
    public UISprite rivalFrameLight;
    public UILabel rivalNameLabel;
    public UILabel rivalWinLoseMoneyLabel;
    public Transform rivalChipPoint;

    public UIPhoto selfFrame;
    public UISprite selfFrameMask;
    public UISprite selfWLSign;
    public UISprite selfFrameLight;
    public UILabel selfNameLabel;
    public UILabel selfWinLoseMoneyLabel;
    public Transform selfChipPoint;

    public UILabel VsCount1;
    public UILabel VsCount2;
    public UILabel baseChipsLabel;
    public UISprite baseChipsSpr;
    public Transform baseChipPoint;

    public Transform CountSymbolTran;

    public GameObject rivalWinLoseGroup;
    public GameObject selfWinLoseGroup;
    public UILabel tipWords;

    public GameObject chipsGO;

    public GameObject continuePlayBtn;
    public UILabel earnChipOverTipLabel;
    public UILabel btnLabel;
    private RoomGameOverData overData;
    private bool isWin = false;
    /// <summary>
    /// The amount counted in tweenMove; show sets it from the room's base chip, not from the
    /// winner's total.
    /// </summary>
    private long winLoseMoney = 0;
    private string[] tipStr;
    /// <summary>
    /// Chip sprites hidden in Awake and flown from the base point to the winner on each onFlashEnd.
    /// </summary>
    public UISprite[] listChips = new UISprite[10];
    /// <summary>
    /// Start and end of each chip's flight, filled in onFlashEnd from baseChipPoint and the
    /// winner's chip point.
    /// </summary>
    private Vector3 startChipPos = Vector3.zero;
    private Vector3 currentChipPos = Vector3.zero;
    private Vector3 currentCenterPos = Vector3.zero;
    private RoomGameOverMulView overMulView;
    /// <summary>
    /// Natural scale of the winner sign, taken after MakePixelPerfect so the pop-in tween can end
    /// on it.
    /// </summary>
    private Vector3 winSignScale = Vector3.one;
    private string winLoseSign = string.Empty;
    /// <summary>
    /// The winner's total chip gain, set only when the local player wins; the win message shows it.
    /// </summary>
    long winChips = 0;

    void Awake()
    {
        // Gameplay tip strings; setTipsContent shows one chosen at random.
        tipStr = new string[]{
                                 "误入黑八或最后击入黑八时母球同时落袋，都将判输",
                                 "开球后第二杆将区分花色（非同时击入不同花色）。全色球（1~7号），花色球（9~15号）",
                                 "区分花色后，需将己方球组全部落袋后（不论球序），方可击打8号球",
                                 "善于使用左侧的微调及加塞，可以更好地控制出杆方向及母球走位",
                             };
        // These labels stay empty until show and the count tween fill them.
        VsCount1.text = string.Empty;
        VsCount2.text = string.Empty;
        rivalWinLoseMoneyLabel.text = string.Empty;
        selfWinLoseMoneyLabel.text = string.Empty;
        foreach (UISprite sp in listChips)
        {
            sp.gameObject.SetActive(false);
        }
        NGUITools.SetActive(selfWLSign.gameObject, false);
        NGUITools.SetActive(rivalWLSign.gameObject, false);
    }


    public void showFace()
    {
        NGUITools.SetActive(rivalFrameLight.gameObject, false);
        NGUITools.SetActive(selfFrameLight.gameObject, false);
        // The lights and the continue button stay hidden until frameHaveLight and tweenMoveEnd
        // reveal them during the animation chain.
        NGUITools.SetActive(continuePlayBtn, false);
        addEvent();
    }


    public void show(RoomGameOverData data)
    {
        overData = data;
        VsCount1.text = GameConfig.rivalWinTimes.ToString();
        VsCount2.text = GameConfig.selfWinTimes.ToString();
        checkLevelChange();
        List<GameOverUserData> listData = data.listPlayer;
        int result = data.winnerID;
        // isWin depends only on whether the local player's Mid equals winnerID, so every loop pass
        // sets the same value; each entry then decides which frame mask to show.
        isWin = false;
        winLoseSign = "-";
        foreach (GameOverUserData userData in listData)
        {

            if (GameConfig.selfPlayerData.Mid == result)
            {
                isWin = true;
                winLoseSign = "+";
                // The winner's entry hides the self mask and keeps its win total; any other entry
                // dims the rival frame.
                if (result == userData.userID)
                {
                    // A concession win also raises the self Clearup count and updates task 4.
                    if (data.broatcastType == 3) //对方认输
                    {
                        GameConfig.selfPlayerData.Clearup++;
                        TaskZFunction.updateTaskStatus(new int[] { 4 });
                    }

                    NGUITools.SetActive(selfFrameMask.gameObject, false);
                    winChips = userData.userWinTotalChips;
                    TaskZFunction.updateTaskStatus(new int[] { 2 });

                }
                else
                {
                    NGUITools.SetActive(rivalFrameMask.gameObject, true);
                }
            }
            else
            {
                isWin = false;
                winLoseSign = "-";
                if (result == userData.userID)
                {

                    NGUITools.SetActive(rivalFrameMask.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(selfFrameMask.gameObject, true);
                }
            }
        }
        // The on-screen count uses the base chip; for example, a base of 500 counts from 0 to 500
        // toward the winner.
        winLoseMoney = data.roomBaseChip;

        rivalNameLabel.text = GameConfig.rivalPlayerData.Name;
        selfNameLabel.text = GameConfig.selfPlayerData.Name;
        baseChipsLabel.text = winLoseMoney.ToString();
        setPhoto(GameConfig.selfPlayerData);
        // The photo uses lastRivalPlayerData, while the rival name above comes from
        // rivalPlayerData.
        setPhoto(GameConfig.lastRivalPlayerData);
        dealWithWLSign(isWin);
        setTipsContent();
        TaskZFunction.updateTaskStatus(new int[] { 1, 12 });
        TaskZFunction.updateTaskStatus(new int[] { 3 }, new object[] { isWin });
    }
    /// <summary>
    /// 加倍结束后一局结算处理
    /// </summary>
    /// <param name="data"></param>
    private void onListerMulEnd(Elvevex.Events.IEventData<string> data)
    {
        dealWithWLSign(isWin);
    }
    /// <summary>
    /// 设置提示的文字
    /// </summary>
    private void setTipsContent()
    {
        tipWords.gameObject.SetActive(true);
        // Picks a random index into tipStr through NGUITools.RandomRange with the bounds 0 and
        // Length-1.
        int index = NGUITools.RandomRange(0, (tipStr.Length - 1));
        tipWords.text = tipStr[index];
    }

    /// <summary>
    /// 输赢标志处理
    /// </summary>
    private void dealWithWLSign(bool isWin)
    {
        // The winner's side gets the win sprite popping in from five times its scale, and the
        // loser's side gets the lose sprite fading in; both take 0.2 s.
        UISprite haveSp = isWin ? selfWLSign : rivalWLSign;
        UISprite noSp = isWin ? rivalWLSign : selfWLSign;
        NGUITools.SetActive(haveSp.gameObject, true);
        haveSp.spriteName = "roomUIYouWin";
        haveSp.MakePixelPerfect();
        winSignScale = haveSp.transform.localScale;
        haveSp.transform.localScale = 5 * winSignScale;
        TweenScale st = TweenScale.Begin(haveSp.gameObject, 0.2f, winSignScale);
        st.method = UITweener.Method.EaseInOut;
        st.eventReceiver = gameObject;
        // Only the win sign's tween continues the chain, calling frameHaveLight by name on this
        // object.
        st.callWhenFinished = "frameHaveLight";

        NGUITools.SetActive(noSp.gameObject, true);
        noSp.spriteName = "roomUIOverLoseSign";
        noSp.MakePixelPerfect();
        noSp.alpha = 0;
        TweenAlpha.Begin(noSp.gameObject, 0.2f, 1);
        // winChips is 0 here unless the local player won and its winner entry was matched in show.
        earnChipOverTipLabel.text = isWin ? string.Format("恭喜您赚取{0}筹码，把失去的赢回来吧！", winChips) : "很遗憾您挑战失败了，加油吧！";
        btnLabel.text = isWin ? "我会努力的" : "继续挑战";
    }
    /// <summary>
    /// 框周围亮光出现
    /// </summary>
    private void frameHaveLight()
    {

        // Lights the winner's frame; the end of its fade-in calls tweenMove.
        UISprite lightSp = isWin ? selfFrameLight : rivalFrameLight;
        lightSp.alpha = 0;
        NGUITools.SetActive(lightSp.gameObject, true);
        TweenAlpha ta2 = TweenAlpha.Begin(lightSp.gameObject, 0.1f, 1);

        ta2.eventReceiver = gameObject;
        ta2.callWhenFinished = "tweenMove";
    }

    public void gameDestroy()
    {
        removeEvent();
        // Stops the iTween value count running on this object before it is destroyed.
        iTween.Stop(gameObject);
        NGUITools.SetActive(gameObject, false);
        rivalFrame = null;
        rivalNameLabel = null;
        selfFrame = null;
        selfNameLabel = null;
        baseChipsLabel = null;
        NGUITools.Destroy(gameObject);
    }
    private void removeEvent()
    {
        // Removes the level-up listener in case its response has not arrived, and removes the
        // double-end listener.
        LoaderManager.RemoveListener("?m=member&p=gateway&cmd=levelup", onLevelUpHandler);
        RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_OVER_MUL_END, onListerMulEnd);
    }
    private void addEvent()
    {
    }

    private void checkLevelChange()
    {
        LevelConfig lc = AppController.Instance.XConfig.LevelSets;
        // The level is recomputed from experience; if Exp now maps to level 6 while the stored
        // level is 5, the stored level is raised and the level-up call is sent.
        int curLv = lc.GetLevelByExp(GameConfig.selfPlayerData.Exp).Level;
        if (curLv > GameConfig.selfPlayerData.Level)
        {
            GameConfig.selfPlayerData.Level = curLv;
            UIManager.CheckLevelUpChange();
            TaskZFunction.updateTaskStatus(new int[] { 14 });
            // The listener is registered before the call so the response is caught, and
            // onLevelUpHandler unregisters it.
            LoaderManager.RegistListener("?m=member&p=gateway&cmd=levelup", onLevelUpHandler);
            LoaderManager.Instance.PhpCaller.CallLevelUp();
        }
    }

    private void onLevelUpHandler(IEventData<string> e)
    {
        LoaderManager.RemoveListener("?m=member&p=gateway&cmd=levelup", onLevelUpHandler);
    }

    private void onGameOverBackHall()
    {
        GameConfig.isInitiativaLeave = true;
        SoundEffect.PlayBtnEffect();
        // isInitiativaLeave is set before the server is asked to leave this table; the return is
        // then broadcast with normal enter data.
        SocketManager.Instance.Sender.sendBackHall(GameConfig.hallAllotRoomData.tableID);
        BackHallAutoEnterData data = new BackHallAutoEnterData();
        data.setNormalData();
        RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, data);
        gameDestroy();
    }
    private void onGameOverAgain()
    {
        SoundEffect.PlayBtnEffect();
        // Disabling the button blocks a second click while the broadcast and request run.
        UIButton.setIsEnabled(continuePlayBtn, false);
        if (isWin)//如果赢了，续局送筹码
        {
            BackHallAutoEnterData data = new BackHallAutoEnterData();
            data.setNormalData();
            RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, data);
        }
        else
        {
            RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_GO_AGAIN);
            SocketManager.Instance.Sender.sendAgain();//请求续局
        }
        gameDestroy();
    }

    /// <summary>
    /// 金额数字增减效果
    /// </summary>
    private void tweenMove()
    {
        // With a zero base chip no count runs. tweenMoveEnd, which shows the continue button, is
        // then called directly.
        if (winLoseMoney != 0)
        {
            // Counts from 0 to winLoseMoney over 1 s, calling onFlashUpdate on each step and
            // tweenMoveEnd at the end; Math.Min keeps the long within int range so Convert.ToInt32
            // cannot throw.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", 0,
                "to", Convert.ToInt32(Math.Min(int.MaxValue, winLoseMoney)),
                "time", 1.0f,
                "onupdate", "onFlashUpdate",
                "oncomplete", "tweenMoveEnd"
            ));
        }
        else
        {
            tweenMoveEnd();
        }
        // The chips start flying at the same time as the count, not after it.
        onFlashEnd();
    }

    private IEnumerator move(UISprite sp)
    {
        // Each chip waits a random delay in tenths of a second, then flies in a random time, so
        // the chips arrive spread out.
        yield return new WaitForSeconds(NGUITools.RandomRange(0, 10) / 10f);
        Vector3[] paths = new Vector3[2];
        paths[0] = startChipPos;
        paths[1] = currentChipPos;
        Hashtable args = new Hashtable();
        args.Add("path", paths);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("movetopath", true);
        args.Add("time", NGUITools.RandomRange(0, 6) / 10f);
        args.Add("oncomplete", "chipDisappear");
        // The sprite itself is passed to chipDisappear, so each chip hides when it arrives.
        args.Add("oncompleteparams", sp);
        args.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(sp.gameObject, args);
    }

    private void onFlashUpdate(int value)
    {

        // value rises from 0 to winLoseMoney, and the loser's label stays at +0.
        if (isWin)
        {
            selfWinLoseMoneyLabel.text = "+" + value.ToString();
            rivalWinLoseMoneyLabel.text = "+" + 0;
        }
        else
        {
            rivalWinLoseMoneyLabel.text = "+" + value.ToString();
            selfWinLoseMoneyLabel.text = "+" + 0;
        }
        // The base label shows what is left; with a base of 500 and a value of 200 it reads 300,
        // and it reaches 0 at the end.
        baseChipsLabel.text = (winLoseMoney - value).ToString();
    }

    private void tweenMoveEnd()
    {
        NGUITools.SetActive(continuePlayBtn, true);
    }
    private void onFlashEnd()
    {
        SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndeffectMoveChips, 1.0f, false);
        // Positions are read in world space when the flight starts.
        startChipPos = baseChipPoint.position;
        if (isWin)
        {
            currentChipPos = selfChipPoint.position;
        }
        else
        {
            currentChipPos = rivalChipPoint.position;
        }
        foreach (UISprite sp in listChips)
        {
            // Each chip is reset to the base point and shown again before its coroutine starts.
            sp.transform.position = startChipPos;
            sp.gameObject.SetActive(true);
            StartCoroutine(move(sp));
        }
    }

    private void chipDisappear(UISprite sp)
    {
        NGUITools.SetActive(sp.gameObject, false);
    }

    private void setPhoto(PlayerData info)
    {
        // Sends the photo to the self or rival frame by comparing Mid with the local player's.
        bool isMine = info.Mid == GameConfig.selfPlayerData.Mid;
        if (isMine)
        {
            selfFrame.SetPlayer(info);
        }
        else
        {
            rivalFrame.SetPlayer(info);
        }
    }
}
