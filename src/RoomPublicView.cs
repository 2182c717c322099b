/*
 * Runs the shared in-room shot controls: it locates its UI objects by name, reads touch input each
 * update, and turns drags on the aim panel and on the fine-adjust scroll into an aim offset and a
 * z value on the cue control, while the power slider passes through a remapping curve before
 * reaching the cue. onUpDate polls input first and then onUIJudge, which slides the panels in or
 * out by whose turn it is and re-enables the colliders from global flags every frame. Combo, tips
 * and round reminders are queued and shown one at a time, gated by the shared
 * GameConfig.isReminderShow flag. initFace must run before uiControlInit and onUpDate, since both
 * use the objects it finds, and gameDestroy tears down the child views and listeners.
 */
using System.Collections.Generic;
using Elvevex.Events;
using data;
using UnityEngine;

/// <summary>
/// Builds on RoomBaseGameView, whose uiPanel is the parent for every child view it creates and
/// whose uiCamera converts screen input into UI world positions.
/// </summary>
public class RoomPublicView : RoomBaseGameView
{
    /// <summary>
    /// 左右操作面板
    /// </summary>
    [HideInInspector]
    public GameObject leftPanel;
	/// <summary>
	/// 右操作面板
	/// </summary>
    [HideInInspector]
    public GameObject rightPanel;
	/// <summary>
	/// 微调滚轮
	/// </summary>
	[HideInInspector]
    public GameObject smallAdjustScroll;
	/// <summary>
	/// 返回键
	/// </summary>
	[HideInInspector]
	public GameObject backBtnGO;
	/// <summary>
	/// 进球计数触发区,用于触摸(小准星进球区域)
	/// </summary>
	[HideInInspector]
    public GameObject roSelectBtn;
    [HideInInspector]
    public UnityEngine.GameObject roAimPoint;//进球计数点(小准心)
    [HideInInspector]
    public UnityEngine.GameObject bigRoSelectBtn;//进球计数瞄准区内圈(大准心内圈)
    [HideInInspector]
    public UnityEngine.GameObject bigRoAimPoint;//大准心
    [HideInInspector]
    public UnityEngine.GameObject bigRoAimUp;//进球计数瞄准区外圈(大准心外圈)
    [HideInInspector]
    public GameObject myGoodsBtn;//我的球杆
    [HideInInspector]
    public UILabel currentCueMaxPowLabel;//球杆Max
    [HideInInspector]
    public GameObject targetBigRoAimPoint;//引导时需要转到的大角度位置标记

    [HideInInspector]
    public UISlider powbar;
    [HideInInspector]
    public UILabel powbarValueLabel;

    [HideInInspector]
    public NewHandHint newHandHint;

    [HideInInspector]
    public BilliardCueControl billiardCue;
    [HideInInspector]
    public RoomSettingView roomSettingView;
    private RoomComboView roomComboView;
    private RoomTipsView roomTipsView;
    private RoomRoundView roomRoundView;
    private RoomMyGoodsView roomMyGoodsView;
    [HideInInspector]
    public Vector3 startPoint = Vector3.zero;
    [HideInInspector]
    public Vector3 lastPoint = Vector3.zero;
    /// <summary>
    /// Starts true, so the panels count as already shown; onUIJudge tweens them only when this flag
    /// flips.
    /// </summary>
    private bool isSelfShow = true;
    private BoxCollider boxPowbar;
    private BoxCollider boxSmallAdjust;
    private BoxCollider boxRoSelect;
    /// <summary>
    /// Keeps showBigRoSelectBtn from restarting the scale tween on every drag frame while the state
    /// is unchanged.
    /// </summary>
    private bool curIsShowBigRoSelectBtn;
    /// <summary>
    /// Once the summed absolute fine-adjust movement passes this value, smallAdjustDown broadcasts
    /// the event that hides the fine-adjust hint.
    /// </summary>
    private const double targetSmallAdjustAnglePer = 120;
    [HideInInspector]
    public string inputHitTag = string.Empty;
    [HideInInspector]
    public string inputHitName = string.Empty;
    /// <summary>
    /// Last world y seen on the fine-adjust scroll; zero means no sample yet, so the next press
    /// only records a starting point.
    /// </summary>
    public float InputWorldPosY;
    /// <summary>
    /// Running fine-adjust movement used to pace the tick sound; it returns to zero after each tick
    /// and on release.
    /// </summary>
    private float sadjustMixSoundPlayDis;
    private double smallAdjustAnglePer;
    /// <summary>
    /// Aim offset built up over the current drag in big aim point units; it is not clamped, only
    /// the positions written from it are.
    /// </summary>
    private Vector3 tmpVec = Vector3.zero;
    //计数小窗口的缩放
    private TweenScale bigRoSelectTweenScale;
    //候选项提示队列
    private List<IEventData<GameConfig.UI_REMINDER>> uiReminderList;

    /// <summary>
    /// Per-frame input is handled in onUpDate, not here.
    /// </summary>
    void Update()
    {        

    }

    /// <summary>
    /// Each reference is searched by name only when it was not assigned beforehand, so objects
    /// linked in the scene take priority.
    /// </summary>
    public override void initFace()
    {
        DebugUtils.Log("                public       >>>>>>>>>initFace");
        base.initFace();
        if (leftPanel == null)
		{
            leftPanel = GameObject.Find("find_leftPanelItem");
		}
        if (rightPanel == null)
		{
            rightPanel = GameObject.Find("find_rightPanelItem");
		}
		if (smallAdjustScroll == null)
		{
            smallAdjustScroll = GameObject.Find("find_smallAdjustScroll");
		}
		if (backBtnGO == null)
		{
            backBtnGO = GameObject.Find("find_ButtonMenu");
		}
        if (roSelectBtn == null)
        {
            roSelectBtn = GameObject.Find("find_aimPanel");
        }
        if (roAimPoint == null)
        {
            roAimPoint = GameObject.Find("find_RoAimPoint");
        }
        if (bigRoSelectBtn == null)
        {
            bigRoSelectBtn = GameObject.Find("find_BigRoAim");
        }
        if (bigRoAimPoint == null)
        {
            bigRoAimPoint = GameObject.Find("find_BigRoAimPoint");
        }
        if (bigRoAimUp == null)
        {
            bigRoAimUp = GameObject.Find("find_BigRoAimUp");
        }
        if (myGoodsBtn == null)
        {
            myGoodsBtn = GameObject.Find("find_myGoods");
        }
        if (currentCueMaxPowLabel == null)
        {
            currentCueMaxPowLabel = GameObject.Find("find_maxpow").GetComponent<UILabel>();
        }
        if (targetBigRoAimPoint == null)
        {
            targetBigRoAimPoint = GameObject.Find("guide_targetBigRoAimPoint");
        }
        // The guide target marker is shown only in Guide mode and hidden in all others.
        if (GameConfig.gamePlace.PlaceType == GameType.Guide)
        { 
            targetBigRoAimPoint.SetActive(true);
        }
        else
        {
            targetBigRoAimPoint.SetActive(false);
        }
        if (powbar == null)
		{
            powbar = GameObject.Find("find_Slider").GetComponent<UISlider>();
		}
		if (powbarValueLabel == null)
		{
            powbarValueLabel = GameObject.Find("find_Slider_Value").GetComponent<UILabel>();
		}
        if (newHandHint == null)
        {
            newHandHint = GameObject.Find("find_hintGroup").GetComponent<NewHandHint>();
        }

        // The colliders are cached so onUIJudge can toggle them every frame; the fine-adjust
        // collider sits on the scroll's parent, not on the scroll.
        boxPowbar = powbar.GetComponent<BoxCollider>();
        boxSmallAdjust = smallAdjustScroll.transform.parent.GetComponent<BoxCollider>();
        boxRoSelect = roSelectBtn.GetComponent<BoxCollider>();

        NGUITools.SetActive(bigRoAimPoint, false);
        NGUITools.SetActive(bigRoSelectBtn, false);
        // NGUI's slider sends its value by message to the named method on this object, which is
        // how slider moves reach onPowbarChange.
        powbar.eventReceiver = this.gameObject;
        powbar.functionName = "onPowbarChange";

        // 隐藏所有新手指引提示
        newHandHint.hideAll();
    }

    /// <summary>
    /// The reminder queue is created here, so showUIReminder and nextReminderShow must not run
    /// before this call.
    /// </summary>
    public override void uiControlInit()
    {
        base.uiControlInit();
        uiReminderList = new List<IEventData<GameConfig.UI_REMINDER>>();
        // Every EVENT_UI_PUBLIC broadcast goes to onPublicEvent, which puts the aim points and
        // power slider back to zero.
        data.RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_UI_PUBLIC, onPublicEvent);
        showPlayerBallLib(false);
        setBackBtn(false);
        // The max power label starts from the player's own cue.
        currentCueMaxPowLabel.text = GameConfig.curSelfCue.power.ToString();
    }

    /// <summary>
    /// Input comes first so the collider state set by onUIJudge reflects any isClickUI change from
    /// this frame's press or release.
    /// </summary>
    public override void onUpDate()
    {
        base.onUpDate();
        onTouchAddJustAim();
        onUIJudge();
    }

    /// <summary>
    /// The argument is not read here; this version always broadcasts EVENT_ROOM_SET_PUB_BALL.
    /// </summary>
    public virtual void showPlayerBallLib(bool isHasTargetBall = false)
    {
        data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_SET_PUB_BALL);
    }



    public void setBackBtn(bool isOnline)
    {
        GameType curGameType = GameConfig.gamePlace.PlaceType;
        // The settings view learns the online state only in these four game types, and only once
        // it exists.
        if (curGameType == GameType.Match || curGameType == GameType.Money || curGameType == GameType.EarnChip || curGameType == GameType.Challenge)
        {
            if (roomSettingView != null)
            { 
                roomSettingView.setModel(isOnline); 
            }
        }
    }

    /// <summary>
    /// 在触发时,将数据加入候选队列
    /// </summary>
    /// <param name="data"></param>
    public void showUIReminder(IEventData<GameConfig.UI_REMINDER> data)
    {
        DebugUtils.Log("UIControl", " showUIReminder GameConfig.isReminderShow=" + GameConfig.isReminderShow);
        // Each reminder is queued; it shows at once only when none is showing, or else waits for
        // the next nextReminderShow call.
        uiReminderList.Add(data);
        if (!GameConfig.isReminderShow)
        {
            nextReminderShow(null);
        }
    }


    /// <summary>
    /// 恢复瞄准点,强度条位置
    /// </summary>
    public void resetAimPoint()
    {
        // Both aim points and the cue's aim go back to the centre before the power slider is run
        // down to zero.
        tmpVec = Vector3.zero;
        roAimPoint.transform.localPosition = tmpVec;
        bigRoAimPoint.transform.localPosition = tmpVec;
        billiardCue.setRoAimPoint(tmpVec);        
        ResetPowerSlider();
    }
    //重置控制条滑动区域
    public virtual void ResetPowerSlider()
    {
        // iTween calls powerSilderUpdate with values falling from 100 to 0 over 0.05 seconds; each
        // call multiplies the slider value by value/100, so the final call at 0 leaves it at zero,
        // for example 0.8 then times 0.6 then times 0.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 100,
                                                    "to", 0,
                                                    "time", 0.05f,
                                                    "onupdate", "powerSilderUpdate"));
    }

    /// <summary>
    /// 重连处理
    /// </summary>
    public virtual void dealWithReconnect()
    {
        // A reconnect always treats the game as online and reopens the ball display with a target
        // flag only when a target ball is set.
        setBackBtn(true);
        if (GameConfig.myTargetBall != 0) 
        {
            showPlayerBallLib(true);
        }
        else
        { 
            showPlayerBallLib(false);
        }
    }

    /// <summary>
    /// 显示指定新手引导提示控件
    /// </summary>
    public void showNewHandHint(NewHandHint.NewHandHintType type)
    {
        newHandHint.show(type);
    }

    /// <summary>
    /// 隐藏所有新手引导提示
    /// </summary>
    public void hideAllNewHandHint()
    {
        newHandHint.hideAll();
    }

    /// <summary>
    /// 隐藏微调和加旋控件引导
    /// </summary>
    public void hideModifyAndSpin()
    {
        newHandHint.hideModifyAndSpin();
    }

    /// <summary>
    /// 刷新力度
    /// </summary>
    public void refreshMyGoods(bool resetDura = false, bool isPractice = false)
    {
        // An open cue panel is refreshed first; the label then shows the rival's cue power only on
        // turn 2 with a known rival cue and no resetDura, and the player's own cue in every other
        // case.
        if ( roomMyGoodsView != null && roomMyGoodsView.isShow )
        {
            roomMyGoodsView.showChoise(isPractice);
        }

        if ( !resetDura && GameConfig.curTurn == 2 && GameConfig.curRivalCue != null)
        {
            currentCueMaxPowLabel.text = GameConfig.curRivalCue.power.ToString();    
        }
        else
        {
            currentCueMaxPowLabel.text = GameConfig.curSelfCue.power.ToString();    
        }
    }

    /// <summary>
    /// Child views are destroyed first, then both message listeners are removed, and then the
    /// references are cleared so later calls see null.
    /// </summary>
    public override void gameDestroy()
	{
        base.gameDestroy();
        if( roomComboView != null )
        {
            roomComboView.gameDestroy();
        }
        if (roomTipsView != null)
        {
            roomTipsView.gameDestroy();
        }
        if (roomRoundView != null)
        {
            roomRoundView.gameDestroy();
        }
        if (roomSettingView != null)
        {
            roomSettingView.gameDestroy();
        }
        if (roomMyGoodsView != null)
        {
            roomMyGoodsView.gameDestroy();
        }
        
        data.RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_REMINDER, nextReminderShow);
        data.RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_UI_PUBLIC, onPublicEvent);

        boxPowbar = null;
        boxSmallAdjust = null;
        boxRoSelect = null;
        roomComboView = null;
        roomTipsView = null;
        roomRoundView = null;
        roomMyGoodsView = null;
        roomSettingView = null;
        leftPanel = null;
        rightPanel = null;
		smallAdjustScroll = null;
		powbar = null;
    }

    

    /// <summary>
    /// 响应点击菜单
    /// </summary>
    public void onEventMenu()
    {
        SoundEffect.PlayBtnEffect();
        if ( roomSettingView == null )
        {
            roomSettingView = UIManager.Instance.CreateView<RoomSettingView>(GameConfig.ROOMSETTING_UI_URL, uiPanel.transform, UIManager.UILayer.LayerBaseUI, "SettingPanel");
            roomSettingView.show(uiPanel);
            roomSettingView.setModel(GameConfig.isOnLineGame);
        }
        else
        {
            roomSettingView.gameDestroy();
        }
        
    }

    /// <summary>
    /// The raw slider value is remapped before it reaches the cue, and the label shows the remapped
    /// value times 100, rounded down, so 0.456 shows 45.
    /// </summary>
    private void onPowbarChange(float v)
    {
        v = getChangPower(v); 
        billiardCue.drag(v, false);   
        powbarValueLabel.text = Mathf.FloorToInt(v * 100).ToString();
    }

    /// <summary>
    /// Keeps the slider maximum equal to the cue power divided by 100, so power 120 gives 1.2. A
    /// value of -1 means read the slider's current value. At or below PERCENT_OF_SEC the result is
    /// half the input; above it a straight line runs from (PERCENT_OF_SEC, PERCENT_OF_SEC/2) to
    /// (max, max). If PERCENT_OF_SEC were 0.4 with max 1.0, input 0.3 gives 0.15, and input 0.7
    /// gives 0.8/0.6 times 0.3 plus 0.2, which is 0.6.
    /// </summary>
    public float getChangPower(float v)
    {
        float tmp = GameConfig.curSelfCue.power / 100f;
        if (powbar.maxValue != tmp)
        {
            powbar.maxValue = tmp;
        }
        
        if (v == -1)
        {
            v = powbar.sliderValue;
        }
        if (v <= GameConfig.PERCENT_OF_SEC)
        {
            return v / 2;
        }
        else
        {
            float result;
            float overI = (tmp - GameConfig.PERCENT_OF_SEC / 2) / (tmp - GameConfig.PERCENT_OF_SEC);
            result = overI * (v - GameConfig.PERCENT_OF_SEC) + GameConfig.PERCENT_OF_SEC / 2;
            return result;
        }
    }
    /// <summary>
    /// 开启我的球杆面板
    /// </summary>
    public void onShowMyGoods(bool isShow = true)
    {
        if (isShow)
        {
            SoundEffect.PlayBtnEffect();
            if (roomMyGoodsView == null)
            {
                roomMyGoodsView = UIManager.Instance.CreateView<RoomMyGoodsView>(GameConfig.ROOMGOODS_UI_URL, uiPanel.transform, UIManager.UILayer.LayerWindow, "RoomMyGoodsPanel");
            }
            roomMyGoodsView.showFace(GameConfig.gamePlace.PlaceType == GameType.Practice);
            // 隐藏‘点击选择球杆’提示
            newHandHint.hideCueChange();
        }
        else if (roomMyGoodsView != null && roomMyGoodsView.isShow)
        {
            roomMyGoodsView.disappear();
        }
    }    

    /// <summary>
    /// 下一个候选项显示
    /// </summary>
    public virtual void nextReminderShow(IEventData<string> e)
    {
        DebugUtils.Log("UIControl", "nextReminderShow uiReminderList.Count=" + uiReminderList.Count);
        if (uiReminderList.Count > 0)
        {
            IEventData<GameConfig.UI_REMINDER> data = uiReminderList[0];
            GameConfig.UI_REMINDER key = data.EventKey;
            if (key == GameConfig.UI_REMINDER.COMBO)
            {
                EventData<GameConfig.UI_REMINDER, int> combodata = (EventData<GameConfig.UI_REMINDER, int>)data;
                // Combo reminders are shown only in online games, but are still removed from the
                // queue.
                if (GameConfig.isOnLineGame)
                {
                    setCombo(combodata.Data);
                }
            }
            else if (key == GameConfig.UI_REMINDER.TIPS)
            {
                EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> tipdata = (EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string>)data;
                setTips(tipdata.Data1, tipdata.Data2);
            }
            else if (key == GameConfig.UI_REMINDER.ROUND)
            {
                EventData<GameConfig.UI_REMINDER, int> rounddata = (EventData<GameConfig.UI_REMINDER, int>)data;
                setRound(rounddata.Data);
            }
            else
            {
                DebugUtils.LogError("UIControl ", " Not found this key=" + key);
            }
            // The flag turns true even when nothing was shown, such as a combo offline or an
            // unknown key, so a later reminder waits for another nextReminderShow call.
            uiReminderList.RemoveAt(0);
            GameConfig.isReminderShow = true;
        }
        else
        {
            GameConfig.isReminderShow = false;
        }
    }

    /// <summary>
    /// 响应公共事件
    /// </summary>
    /// <param name="e"></param>
    private void onPublicEvent(IEventData<string> e)
    {
        string key = e.EventKey;
        if (key == GameConfig.EVENT_UI_PUBLIC)
        {
            resetAimPoint();
        }
    }

    /// <summary>
    /// 设置连击
    /// </summary>
    /// <param name="combo">多少连击</param>
    private void setCombo(int combo)
    {
        DebugUtils.Log("setCombo combo=" + combo);
        if (combo <= 0) return;
        if (roomComboView == null)
        {
            GameObject comboGO = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.COMBO_UI_URL, true);
            if (comboGO != null)
            {
                comboGO.transform.parent = uiPanel.transform;
                comboGO.transform.localPosition = new Vector3(0, 0, -5);
                comboGO.transform.localScale = Vector3.one;
                comboGO.transform.name = "ComboView";
                roomComboView = comboGO.GetComponent<RoomComboView>();
            }
        }
        roomComboView.show(combo);
    }

    /// <summary>
    /// 设置提示
    /// </summary>
    private void setTips(GameConfig.TIPS tips, string content = "")
    {
        if (roomTipsView == null)
        {
            GameObject roomTipsGO = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.ROOMTIPS_UI_URL, true);
            if (roomTipsGO != null)
            {
                roomTipsGO.transform.parent = uiPanel.transform;
                roomTipsGO.transform.localPosition = new Vector3(0, 0, -5);
                roomTipsGO.transform.localScale = Vector3.one;
                roomTipsGO.transform.name = "RoomTips";
                roomTipsView = roomTipsGO.GetComponent<RoomTipsView>();
            }
        }
        roomTipsView.show(tips, content);
    }

    /// <summary>
    /// 设置剩余局数
    /// </summary>
    private void setRound(int times)
    {
        DebugUtils.Log("setRound times=" + times);
        if (times <= 0) return;
        if (roomRoundView == null)
        {
            GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.ROOMROUND_UI_URL, true);
            if (go != null)
            {
                go.transform.parent = uiPanel.transform;
                go.transform.localPosition = new Vector3(0, 0, -5);
                go.transform.localScale = Vector3.one;
                go.transform.name = "RoundView";
                roomRoundView = go.GetComponent<RoomRoundView>();
            }
        }
        roomRoundView.show(times);
    }

    /// <summary>
    /// Mouse version of the press, drag and release routing. The screen point is placed at the
    /// depth between the UI camera and roSelectBtn, and GameConfig.UICONTROL_Y_POS is subtracted
    /// from the world y. A press raycasts against the UI camera's culling mask and records what it
    /// hits; a miss clears isClickUI. Holding and releasing reuse the recorded name.
    /// </summary>
    private void onAddJustAim()
    {
        Vector3 fromPositoin = new Vector3(Input.mousePosition.x, Input.mousePosition.y, uiCamera.transform.position.y - roSelectBtn.transform.position.y);
        Vector3 tmp = uiCamera.ScreenToWorldPoint(fromPositoin);
        tmp.y -= GameConfig.UICONTROL_Y_POS;
        if (Input.GetMouseButtonDown(0))
        {
            startPoint = tmp;
            lastPoint = startPoint;
			Ray inputRay = uiCamera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit inputHit;
            if (Physics.Raycast(inputRay, out inputHit, Mathf.Infinity, UIManager.Instance.CCamera.cullingMask))
			{
				inputHitTag = inputHit.transform.tag;
				inputHitName = inputHit.transform.name;
                DebugUtils.Log("inputHitTag=" + inputHitTag + " inputHitName=" + inputHitName);
				inputHitDownHandle(tmp);
				if (inputHitName == "find_aimPanel")
				{
					SoundEffect.PlayBtnEffect();
				}
			}
            else
            {
                allFalseActive();
            }
        }
        else if (Input.GetMouseButton(0))
        {
			inputHitDownHandle(tmp);
        }
        else if (Input.GetMouseButtonUp(0))
        {
			inputHitUpHandle();
        }
    }

    /// <summary>
    /// Touch version, reading only the first touch and taking its depth from bigRoSelectBtn. It
    /// handles Began like a mouse press, Moved like a hold, and Ended or Canceled like a release; a
    /// stationary touch does nothing.
    /// </summary>
    private void onTouchAddJustAim()
    {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			Vector3 fromPositoin = new Vector3(touch.position.x, touch.position.y, uiCamera.transform.position.y - bigRoSelectBtn.transform.position.y);
			Vector3 tmp = uiCamera.ScreenToWorldPoint(fromPositoin);
			tmp.y -= GameConfig.UICONTROL_Y_POS;
			if (touch.phase == TouchPhase.Began)
			{
				startPoint = tmp;
				lastPoint = startPoint;

				Ray inputRay = uiCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				RaycastHit inputHit;
                if (Physics.Raycast(inputRay, out inputHit, Mathf.Infinity, UIManager.Instance.CCamera.cullingMask))
				{
					inputHitTag = inputHit.transform.tag;
					inputHitName = inputHit.transform.name;
					
					inputHitDownHandle(tmp);
					if (inputHitName == "find_aimPanel")
					{
						SoundEffect.PlayBtnEffect();
					}
				}
                else
                {
                    allFalseActive();
                }
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				inputHitDownHandle(tmp);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				inputHitUpHandle();
			}
		}
    }

    /// <summary>
    /// 点击处理
    /// </summary>
    /// <param name="worldPoint"></param>
	public virtual void inputHitDownHandle(Vector3 worldPoint)
	{
        if (GameConfig.curTurn == 1 || !GameConfig.isOnLineGame)
        {
            if (inputHitName == "smallAdjust")
            {
                smallAdjustDown(worldPoint);
            }
            else if (inputHitName == "find_aimPanel")
            {
                smallAimPointDown(worldPoint);
                // Setting isClickUI makes onUIJudge turn the control colliders off until the aim
                // drag ends.
                GameConfig.isClickUI = true;
            }
        }
		if (inputHitTag == "MyCuesTag" && roomMyGoodsView != null && roomMyGoodsView.isShow)
		{
			roomMyGoodsView.disappear();
		}
	}

    private void allFalseActive()
    {
        GameConfig.isClickUI = false;
    }

    /// <summary>
    /// 去掉控制UI输入
    /// </summary>
	public virtual void inputHitUpHandle()
	{
        if (GameConfig.curTurn == 1 || !GameConfig.isOnLineGame)
        {
            if (inputHitName == "smallAdjust")
            {
                smallAdjustUp();
            }
            else if (inputHitName == "find_aimPanel")
            {
                smallAimPointUp();
            }
        }
		if (roomSettingView != null && inputHitName != "bgCollisionSetting" && inputHitTag != "SettingTag")
		{
			roomSettingView.disappear();            
		}

		// Clearing the recorded hit means later moves go to no handler until the next press
		// records one.
		inputHitName = string.Empty;	
		inputHitTag = string.Empty;
	}
		

		

    /// <summary>
    /// The first call of a drag only records y. After that, y is clamped to plus or minus 120 and
    /// each world unit of change becomes 320 scroll units, so a move of 0.01 gives 3.2.
    /// </summary>
    private void smallAdjustDown(Vector3 worldPoint)
    {
        if (Mathf.Approximately(InputWorldPosY, 0))// == 0
        {
            InputWorldPosY = worldPoint.y;
            return;
        }
        if (Mathf.Approximately(InputWorldPosY, worldPoint.y))
        {
            return;
        }
        if (worldPoint.y > 120)
        {
            worldPoint.y = 120;
        }
        if (worldPoint.y < -120)
        {
            worldPoint.y = -120;
        }
        float roAdjust = (worldPoint.y - InputWorldPosY) / 0.003125f;
        Vector3 temPoint = smallAdjustScroll.transform.localPosition;
        temPoint.y += roAdjust;
        sadjustMixSoundPlayDis += roAdjust;
        // A tick sound plays each time the running movement reaches 7 units in either direction.
        if (sadjustMixSoundPlayDis >= 7 || sadjustMixSoundPlayDis <= -7)
        {
            SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndFineTuningFeet, 0.7f, false);
            sadjustMixSoundPlayDis = 0;
        }
        // Wraps the scroll back within plus or minus 88 by removing whole multiples of 88: 100
        // becomes 12 and -95 becomes -7.
        if (temPoint.y > 88 || temPoint.y < -88)
        {
            temPoint.y -= (int)(temPoint.y / 88) * 88;
        }
        smallAdjustScroll.transform.localPosition = temPoint;
        float tmp = roAdjust / 120;
        // z carries only this frame's movement scaled by 1/120, so 3.2 gives about 0.027; it is
        // set, not summed, here.
        billiardCue.z = tmp * 1;
        InputWorldPosY = worldPoint.y;
        smallAdjustAnglePer += Mathf.Abs(roAdjust);
        if (smallAdjustAnglePer > targetSmallAdjustAnglePer)
        {
            UIManager.Instance.Message.Boardcast("hide_newhand_tiny_modify");
        }
    }

    /// <summary>
    /// 控制UI的显示触发
    /// </summary>
    /// <param name="worldPoint"></param>
    private void smallAimPointDown(Vector3 worldPoint)
    {
        UIManager.Instance.Message.Boardcast("hide_newhand_spin_hint");
        showBigRoSelectBtn();
        Vector3 offset = worldPoint - lastPoint;
        tmpVec = tmpVec + 1000 * offset;
        Vector3 origin = Vector3.zero;
        Vector3 target = tmpVec;
        Vector3 tovector = target - origin;
        float distance = Vector3.Distance(tovector, Vector3.zero);
        if (distance <= GameConfig.curSelfCue.round)
        {
            bigRoAimPoint.transform.localPosition = tmpVec;
            roAimPoint.transform.localPosition = tmpVec * 0.25f;
            billiardCue.setRoAimPoint(tmpVec);
        }
        else
        {
            tovector.Normalize();
            Vector3 tmp = tovector * GameConfig.curSelfCue.round;
            bigRoAimPoint.transform.localPosition = tmp;
            roAimPoint.transform.localPosition = tmp * 0.25f;
            billiardCue.setRoAimPoint(tmp);
        }
        // Updating lastPoint makes the next frame add only new movement.
        lastPoint = worldPoint;
    }

    /// <summary>
    /// 引导要让玩家先完成转到准信地点
    /// </summary>
    /// <returns></returns>
    public bool isOnTargetAim()
    {
        Vector3 currentAimPos = bigRoAimPoint.transform.localPosition;
        Vector3 targetAimPos = targetBigRoAimPoint.transform.localPosition;
        bool isOntargetAim = Vector3.Distance(currentAimPos, targetAimPos) <= 40f;
        if (isOntargetAim)
        {
            targetBigRoAimPoint.SetActive(false);
        }
        return isOntargetAim;
    }
    /// <summary>
    /// 控制UI的显示上抬
    /// </summary>
	public virtual void smallAimPointUp()
    {
        showBigRoSelectBtn(false);
		tmpVec = Vector3.zero;
        GameConfig.isClickUI = false;
    }
    /// <summary>
    /// 自己对方的切换显示
    /// </summary>
	public virtual void onUIJudge()
	{
		if (GameConfig.curTurn == 0 || GameConfig.curTurn == 2)
		{
            if (isSelfShow)
			{
				isSelfShow = false;
                TweenPosition.Begin(leftPanel, 0.3f, new Vector3(-200, 0, 0));
                TweenPosition.Begin(rightPanel, 0.3f, new Vector3(1331.643f, -40.82554f, 0));
                TweenPosition.Begin(roSelectBtn, 0.3f, new Vector3(-200, 0, 0));

                NGUITools.SetActive(bigRoSelectBtn, false);
                NGUITools.SetActive(bigRoAimPoint, false);
                // Zeroing this on hide makes the fine-adjust hint threshold count again on each of
                // the player's own turns.
                smallAdjustAnglePer = 0;
            }
        }
        else
        {
            if (!isSelfShow)
			{
				isSelfShow = true;
                TweenPosition.Begin(leftPanel, 0.3f, new Vector3(0, 0, 0));
                TweenPosition.Begin(rightPanel, 0.3f, new Vector3(548.2448f, -40.82554f, 0));
                TweenPosition.Begin(roSelectBtn, 0.3f, new Vector3(0, 0, 0));

                NGUITools.SetActive(bigRoSelectBtn, false);
                NGUITools.SetActive(bigRoAimPoint, false);

                powbar.collider.enabled = true;     //对手打球的时候滑动条事件和onclick同时出发了，攻击也出了。先这么粗暴的控制下
            }
        }

        // All three colliders follow these flags every frame, so they stay off while a shot is
        // being taken, an aim drag is active or a hit confirmation is pending.
        bool eventBoxEnabled = !GameConfig.isShutBall && !GameConfig.isClickUI && !GameConfig.isWaitingHitBallComfirm;
        boxSmallAdjust.enabled = boxRoSelect.enabled = boxPowbar.enabled = eventBoxEnabled;            
    }

    /// <summary>
    /// A value set through this or the next two properties lasts only until the next onUIJudge call
    /// rewrites the colliders.
    /// </summary>
    public bool SmallAdjustBox
    {
        get { return boxSmallAdjust.enabled; }
        set { boxSmallAdjust.enabled = value; }
    }

    public bool PowbarBox
    {
        get { return boxPowbar.enabled; }
        set { boxPowbar.enabled = value; }
    }

    public bool RoSelectBox
    {
        get { return boxRoSelect.enabled; }
        set { boxRoSelect.enabled = value; }
    }

    /// <summary>
    /// Showing activates both big aim objects at zero scale and grows the inner ring to full size
    /// in 0.25 seconds; hiding shrinks it and deactivates the objects when the tween ends.
    /// </summary>
    private void showBigRoSelectBtn(bool isShow = true)
    {
        if (curIsShowBigRoSelectBtn == isShow) return;
        curIsShowBigRoSelectBtn = isShow;
        if (isShow)
        {
            NGUITools.SetActive(bigRoSelectBtn, true);
            NGUITools.SetActive(bigRoAimPoint, true);
            bigRoSelectBtn.transform.localScale = Vector3.zero;
            bigRoAimUp.transform.localScale = Vector3.zero;
            bigRoSelectTweenScale = TweenScale.Begin(bigRoSelectBtn, 0.25f, Vector3.one);
            bigRoSelectTweenScale.eventReceiver = this.gameObject;
            bigRoSelectTweenScale.callWhenFinished = "onBigRoSelectBtnScaleToOne";
        }
        else
        {
            bigRoSelectTweenScale = TweenScale.Begin(bigRoSelectBtn, 0.25f, Vector3.zero);
            bigRoSelectTweenScale.eventReceiver = this.gameObject;
            bigRoSelectTweenScale.callWhenFinished = "onBigRoSelectBtnScaleToZeroComplete";
        }
    }

    private void onBigRoSelectBtnScaleToOne()
    {
        // The outer ring is scaled to twice the cue's round, matching the circle the aim point is
        // clamped to; round 50 gives 100.
        bigRoAimUp.transform.localScale = new Vector3(2 * GameConfig.curSelfCue.round, 2 * GameConfig.curSelfCue.round, 1);
    }

    private void onBigRoSelectBtnScaleToZeroComplete()
    {
        NGUITools.SetActive(bigRoSelectBtn, false);
        NGUITools.SetActive(bigRoAimPoint, false);
        curIsShowBigRoSelectBtn = false;
    }

	/// <summary>
	/// Ends a fine-adjust drag with a full-volume tick and resets both the sound counter and the
	/// stored y, so the next press starts a new drag.
	/// </summary>
	public virtual void smallAdjustUp()
    {
        SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndFineTuningFeet, 1, false);
        sadjustMixSoundPlayDis = 0;
        InputWorldPosY = 0;
    }

    /// <summary>
    /// Called by the iTween ramp in ResetPowerSlider; the factor drops from 1 to 0, and at 0 the
    /// slider value becomes zero.
    /// </summary>
    private void powerSilderUpdate(int value)
    {
        powbar.sliderValue *= value / 100f;
    }

}
