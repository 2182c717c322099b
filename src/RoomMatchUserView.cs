/*
 * Drives one player's seat in a match room: identity, ball color, a per-turn countdown and the
 * player's total time left. The countdown appears as a number, a rotating pointer and two radial
 * fills. setLeftTime starts an iTween count in tenths of a second, and each update goes to
 * setContext. setContext refreshes the widgets, writes the remaining total into GameConfig and, in
 * the last six seconds of the local turn, starts a blinking red overlay and a looping countdown
 * sound. itweenEnd runs when the count ends or through pauseTime; it stops that sound, hides the
 * overlay, broadcasts the online countdown event and stops the tween.
 */
using UnityEngine;
using Elvevex.Events;

public class RoomMatchUserView : MonoBehaviour {
	//#####################外部可交互#####################
	/// <summary>
	/// 姓名
	/// </summary>
	public UILabel userNameLabel;
	/// <summary>
	/// vip等级
	/// </summary>
	public UILabel userLevelLabel;
	/// <summary>
	/// 称号
	/// </summary>
	public UILabel userTitleLabel;
	/// <summary>
	/// 底部剩余时间
	/// </summary>
	public UILabel userLeftTimeLabel;
	/// <summary>
	/// 玩家倒计时剩余时间
	/// </summary>
	public UILabel userHitBLeftTLabel;
	/// <summary>
	/// 玩家倒计时背景
	/// </summary>
	public UISprite  userHitBLeftTBgSpr;
	/// <summary>
	/// 红绿球指示
	/// </summary>
	public UISprite userColorSpr;
	/// <summary>
	/// 时间指针
	/// </summary>
	public UISprite userStepPoint;
	//! 勋章标志
	public UISprite medalSp;

	public UIPhoto frameSpr;
	/// <summary>
	/// 头像周围底色
	/// </summary>
	public UISprite frameBgSpr;
	public UISprite countDownRedSpr;
	/// <summary>
	/// 玩家倒计时
	/// </summary>
	public UISprite userHitBLeftTSpr;
	//~~~~~~~~~~~~~~~~快捷语和表情~~~~~~~~~~~~~~~~~~~//
	public RoomChatUInfoView roomChatUInfoView;
	
	/// <summary>
	/// Serialized but hidden in the inspector; onLookInfoEvent fills it when it first loads the
	/// info panel.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	public RoomLookInfoView roomLookInfoView;
	//#####################外部可交互#####################
	
	
	
	/// <summary>
	/// 是否是自己
	/// </summary>
	private bool isSelf; 
	/// <summary>
	/// 该玩家的当前轮的准备时间
	/// </summary>
	private int curTurn;
	/// <summary>
	/// 玩家总共的准备时间
	/// </summary>
	private int maxTime;
	/// <summary>
	/// Total seconds the player had left when the turn began; setContext subtracts the turn's
	/// elapsed time from it.
	/// </summary>
	private int leftTotalSeconds;
	PlayerData playerData;
	
	
	/// <summary>
	/// Guards setContext so the warning blink and looped sound start once per countdown; itweenEnd
	/// clears it.
	/// </summary>
	bool isPlaySoundEffect;
	/// <summary>
	/// Flips on each colorChange pass to choose which way the red overlay fades.
	/// </summary>
	bool isChange;
	// Use this for initialization
	void Awake () {
		NGUITools.SetActive (userColorSpr.gameObject,false);
		NGUITools.SetActive(userTitleLabel.gameObject, false);
		// countDownRedSpr may be unassigned, so every use of it is null-checked.
		if(countDownRedSpr!=null){
			NGUITools.SetActive(countDownRedSpr.gameObject,false);
		}
		// The countdown widgets stay hidden and the name shows a waiting placeholder until
		// setUserInfo and setLeftTime run.
		setTurn(false);
		userNameLabel.text = "等待对手···";
		userLevelLabel.text = string.Empty;
		userTitleLabel.text = string.Empty;
		userLeftTimeLabel.text = string.Empty;
		medalSp.gameObject.SetActive(false);
	}

	void Start()
	{
		if(countDownRedSpr!=null){
			UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot> ();
			if(uiRoot!=null){
				// Sizes the red overlay to the whole screen in UIRoot units. With activeHeight 640
				// on a 1280x720 screen the ratio is about 0.889, giving roughly 1138 by 640 before
				// the CameraRatio factor.
				float realRation = (float)uiRoot.activeHeight / Screen.height;
				int height = (int)Mathf.CeilToInt(Screen.height * realRation);
				int width = (int)Mathf.CeilToInt(Screen.width * realRation);
				countDownRedSpr.transform.localScale = new Vector3(width * UISmartCamera.CameraRatio, height * UISmartCamera.CameraRatio, -2);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// 设置玩家信息
	/// </summary>
	/// <param name='info'>
	/// Info.
	/// </param>
	public void setUserInfo(PlayerData info, bool dropOff = false)
	{
		// A null player only resets the photo to the no-player icon; the labels keep their current
		// text.
		if(info==null){
			DebugUtils.Log("setUserInfo info==null");
			frameSpr.SetPhoto(OutResourse.Instance.DefNoPlayerIcon);
			return;
		}
		NGUITools.SetActive(userTitleLabel.gameObject, true);
		playerData = info;
		isSelf = info.Mid == GameConfig.selfPlayerData.Mid;
		// The level text reads "Lv.N" only for a positive level; otherwise it is blank.
		userLevelLabel.text = string.Empty + (info.Level > 0 ? ("Lv."+(info.Level).ToString()) : string.Empty);
		userTitleLabel.text = AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(info.Exp,info.Point);

		userNameLabel.text = info.Name;

		medalSp.gameObject.SetActive (false); 

		// A nonzero CurTaskMedal selects the sprite award_medal_ plus that id; zero leaves the
		// medal hidden.
		if (playerData != null && playerData.CurTaskMedal != 0) 
		{
			medalSp.gameObject.SetActive(true);
			medalSp.spriteName = "award_medal_" + playerData.CurTaskMedal;
			medalSp.MakePixelPerfect();
		}
		DebugUtils.Log("icon url=" + playerData.Icon + " dropOff=" + dropOff + " name=" + info.Name);
		// A dropped player shows an offline icon instead of their own photo: one icon for Sex 1
		// and the other for any other value.
		if(dropOff){
			if(info.Sex==1){
				frameSpr.SetPhoto(OutResourse.Instance.DefLineOffIcon_Male);
			}else{
				frameSpr.SetPhoto(OutResourse.Instance.DefLineOffIcon_Female);
			}
		}else{
			frameSpr.SetPlayer(playerData);
		}
	}
	
	/// <summary>
	/// 设置大小球
	/// </summary>
	/// <param name='color'>
	/// Color.
	/// </param>
	public void setColorSpr(int color)
	{
		NGUITools.SetActive (userColorSpr.gameObject,true);
		// 1 shows the small-ball sprite, 2 the big-ball sprite, 8 keeps the sprite already set
		// visible, and any other value hides it.
		if (color == 1) {
			userColorSpr.spriteName = "roomUISmallBallStand";
		} else if (color == 2) {
			userColorSpr.spriteName = "roomUIBigBallStand";
		} else if (color == 8) {
		} else {
			NGUITools.SetActive (userColorSpr.gameObject,false);
		}
	}
	/// <summary>
	/// 设置玩家当前轮倒计时时间
	/// </summary>
	/// <param name='maxSeconds'>
	/// Max seconds.
	/// </param>
	public void setLeftTime(int curTurn, int seconds, int maxSeconds, int leftTotalSeconds) {
		setTurn(true);
		this.curTurn = curTurn;
		maxTime = maxSeconds;
		// A non-positive maxSeconds leaves maxTime at 30 for the fill and total-time math in
		// setContext.
		if (maxTime <= 0) {
			maxTime = 30;
		} 
		this.leftTotalSeconds = leftTotalSeconds;
		// Seconds left in the turn. With maxSeconds 30 and seconds 12, the tween runs from 180 to
		// 0 over 18 s, sending setContext tenths of a second.
		float curCountDown = maxSeconds - seconds;
		userHitBLeftTLabel.text = curCountDown.ToString();
		iTween.ValueTo(this.gameObject, iTween.Hash(
			 "from", curCountDown * 10,
			 "to", 0,
			 "time", curCountDown,
			 "onupdate", "setContext",
			 "oncomplete", "itweenEnd"			 
		 ));
	}

	/// <summary>
	/// 设置总倒计时
	/// </summary>
	/// <param name='leftTotalSeconds'>
	/// Left total seconds.
	/// </param>
	public void setLeftTotalTime(int leftTotalSeconds) {
		// Only updates the label; a running countdown keeps overwriting it in setContext.
		this.leftTotalSeconds = leftTotalSeconds;
		userLeftTimeLabel.text = secondTOMinu(leftTotalSeconds);
	}
	/// <summary>
	/// 暂停倒计时 
	/// </summary>
	public void pauseTime(bool hide) {
		// Stops the countdown as if it had run out; hide also hides the turn widgets.
		itweenEnd();
		if (hide) {
			setTurn(false);
		}
	}
	
	/***********************************内部函数************************************/
	void itweenEnd()
	{	
		isChange = false;
		if(countDownRedSpr!=null){
			NGUITools.SetActive(countDownRedSpr.gameObject,false);
		}
		
		data.SoundPlayData soundData = new data.SoundPlayData();
		soundData.playOrStop = 0;
		data.RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.COUNT_DOWN, soundData);
		isPlaySoundEffect = false;
		// Sets the online countdown flag and broadcasts the event with 0, whether the count ended
		// or was paused.
		GameConfig.isShowOnlineCountDown = true;
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_TABLE_ONLINE_COUNT_DOWN,0);
		iTween.Stop(this.gameObject);
	}
	
	/// <summary>
	/// 销毁整个模块
	/// </summary>
	public void gameDestroy() {
		// Drops the widget references and tears down the chat and info child views; this object
		// itself is not destroyed.
		userNameLabel = null;
		userLevelLabel = null;
		userTitleLabel = null;
		userLeftTimeLabel = null;
		userHitBLeftTLabel = null;
		userHitBLeftTBgSpr = null;
		userColorSpr = null;
		userStepPoint = null;
		frameSpr = null;
		userHitBLeftTSpr = null;
		frameBgSpr = null;
		countDownRedSpr = null;
		medalSp = null;
		if(roomChatUInfoView!=null){
			roomChatUInfoView.gameDestroy();	
		}
		roomChatUInfoView = null;
		if(roomLookInfoView != null){
			roomLookInfoView.gameDestroy();
		}
		roomLookInfoView = null;
	}
	
	/// <summary>
	/// 查看玩家信息
	/// </summary>
	void onLookInfoEvent() {
		// A rival seat does nothing while GameConfig.rivalPlayerData is null.
		SoundEffect.PlayBtnEffect();
		if (!isSelf && GameConfig.rivalPlayerData == null) {
			return;
		}
		// The first click loads the panel and shows it beside this seat, offset left for self and
		// right for the rival; a later click calls gameDestroy on the existing panel.
		if(roomLookInfoView == null){
			GameObject go = (GameObject)LoaderManager.Instance.GetResourse<Object>(GameConfig.ROOMLOOKINFO_UI_URL,true);
			if(go != null){
				go.transform.parent = gameObject.transform;
				go.transform.localPosition = isSelf? new Vector3(-58, -34, -1): new Vector3(88, -34, -1);
				go.transform.localScale = Vector3.one;
				go.transform.name = "InfoPanel";
				roomLookInfoView = go.GetComponent<RoomLookInfoView>();
				roomLookInfoView.show(playerData);
			}else{
				return;
			}
		}else{
			roomLookInfoView.gameDestroy();
		}
	}
	
	void setContext(int value){
		float time = (value / 10f);
		// A value of 60 means six seconds left. The warning starts only when GameConfig.curTurn is
		// 1, and only once per countdown.
		if(value <= 60 && !isPlaySoundEffect && GameConfig.curTurn == 1) {
			colorChange();
			if(countDownRedSpr!=null){
				NGUITools.SetActive(countDownRedSpr.gameObject,true);
			}
			isPlaySoundEffect = true;
			data.SoundPlayData soundData = new data.SoundPlayData();
			soundData.isLoop = 1;
			soundData.playOrStop = 1;
			data.RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.COUNT_DOWN, soundData);		
		}
		
		userHitBLeftTLabel.text = (value/10).ToString() + string.Empty;
		
		// The total left minus the turn's elapsed seconds: leftTotalSeconds 300, maxTime 30 and
		// value 180 give 300 - (30 - 18) = 288, shown as 04:48.
		int curTotalLeftTime = leftTotalSeconds - (maxTime - value / 10);
		// A curTurn of 1 stores the result as the local player's total; any other value stores it
		// as the rival's.
		if (curTurn == 1) {
			GameConfig.selfTotalLeftTime = curTotalLeftTime;
		} else {
			GameConfig.rivalTotalLeftTime = curTotalLeftTime;
		}
		userLeftTimeLabel.text = secondTOMinu(curTotalLeftTime);

		// Fraction of the turn left: value 180 with maxTime 30 gives 0.6, so both fills read 0.6
		// and the pointer turns by 0.4 of a circle.
		float perNum = (value / 10f) / maxTime;
		setStepPoint(1f - perNum);
		userHitBLeftTSpr.fillAmount = perNum;
		frameBgSpr.fillAmount = perNum;
	}
	
	void colorChange(){
		if(countDownRedSpr==null){
			return;
		}
		
		// NGUI calls this again when each 0.6 s fade ends, so the overlay keeps alternating
		// between faded out and faded in.
		isChange = !isChange;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(countDownRedSpr.gameObject, 0.6f, isChange? 1:0);
		tweenAlpha.to = isChange? 0:1;
		tweenAlpha.eventReceiver = gameObject;
		tweenAlpha.callWhenFinished = "colorChange";
	}
	/// <summary>
	/// 调整指针
	/// </summary>
	/// <param name='perNum'>
	/// Per number.
	/// </param>
	void setStepPoint(float perNum){
		// A fraction of 0.4 gives a rotation of -144 degrees about z.
		float rotationValue = -360 * perNum;
		Quaternion curValue = Quaternion.identity;
		curValue.eulerAngles = new Vector3(0, 0, rotationValue);
		userStepPoint.transform.rotation = curValue;
	}
	
	/// <summary>
	/// 设置轮数状态
	/// </summary>
	void setTurn(bool show) {
		// The same five widgets are shown or hidden together.
		NGUITools.SetActive(userHitBLeftTLabel.gameObject, show);
		NGUITools.SetActive(userHitBLeftTBgSpr.gameObject, show);
		NGUITools.SetActive(userHitBLeftTSpr.gameObject, show);
		NGUITools.SetActive(frameBgSpr.gameObject, show);
		NGUITools.SetActive(userStepPoint.gameObject, show);
	}
	/// <summary>
	/// 秒数格式化为分秒
	/// </summary>
	/// <returns>
	/// The TOM inu.
	/// </returns>
	/// <param name='second'>
	/// Second.
	/// </param>
	private string secondTOMinu(int second)
	{ 
	    // Only the minutes and seconds parts are printed, so 288 gives "04:48", and 3700 gives
	    // "01:40" because the hour is dropped.
	    System.TimeSpan atimeSpan=new System.TimeSpan(0,0,second);
	    int Seconds=atimeSpan.Seconds;  
	    int Minutes=atimeSpan.Minutes;
	    string time = Minutes >= 10? Minutes.ToString() : "0" + Minutes;
	    time += ":";
	    time += Seconds >=10? Seconds.ToString() : "0"+ Seconds;
	    return time;
	}
}
