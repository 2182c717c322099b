/*
 * Drives the beginner tutorial overlay in two modes: a character-led panel with start and skip
 * buttons, or a step-by-step guide over the table. show stores the caller's callbacks and picks
 * the mode. In guide mode, after a one-second wait, Update moves step from 1 (direction line) to 2
 * (power bar) to 3 (hit) and finally to 4, which brings back the character panel with a
 * single-game button. Steps 2, 3 and 4 call nextStepFun. hide destroys the whole object.
 */
using UnityEngine;
using System.Collections;

public class NewHandTipsView : MonoBehaviour {

	public delegate void CallBackFun();

	public GameObject actor_Elin;
	public UnityEngine.GameObject bgObj;
	public UnityEngine.GameObject bgColliderObj;
	public UnityEngine.GameObject maskPanelObj;
	public UnityEngine.GameObject recLabelObj;
	public UnityEngine.GameObject skipBtnObj; //跳过按钮
	public UnityEngine.GameObject startNewHandObj;//开始新手引导按钮
	public UnityEngine.GameObject flPointer;//指向线
	public UnityEngine.GameObject flPowArrow;//力量条指向
	public UnityEngine.GameObject flDirArrow;//方向线
	public UnityEngine.GameObject flBallHit;//击球指向
	public GameObject btnSingleGame;
	public UISprite finger;
	public UISprite bgSp;
	public UILabel recLabel;
	public bool isShow = false;

	private CallBackFun nextStepFun;//下一步
	private CallBackFun skipFun;//跳过引导
	private CallBackFun startNewHandFun;//重新开始新手引导

	private UIControl uiControl;
	private TweenRotation twRotPointer;
	private bool isGameing;
	private GlobalConfig globalConfig;

	private int step;
	/// <summary>
	/// Used by two timers: in step 1 it counts up the pause before the pointer sweep restarts, and
	/// once balls have rolled it counts down to step 4.
	/// </summary>
	private float delayTime;
	private bool isHitBalls;

	void Awake () {

	}
	// Use this for initialization
	void Start () {

		btnSingleGame.SetActiveRecursively (false);
		flPointer.SetActiveRecursively (false);
		flDirArrow.SetActiveRecursively (false);
		flBallHit.SetActiveRecursively (false);
		flPowArrow.SetActiveRecursively (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (step == 1) {
			//方向线
			if (uiControl && !uiControl.billiardCue.isShow) {
				uiControl.billiardCue.show();
			}
			// The pointer turns at 100 degrees per second while its rotation's z and w have
			// opposite signs (or z is zero) and w is above 0.5. Outside that range delayTime
			// accumulates, and after one second onShowStep1 resets the pointer so the sweep
			// repeats.
			if (flPointer.transform.rotation.z * flPointer.transform.rotation.w <= 0 && flPointer.transform.rotation.w > 0.5) {
				flPointer.transform.Rotate(Vector3.forward * Time.deltaTime * -100);
				delayTime = 0;
			} else {
				delayTime += Time.deltaTime;
				if (delayTime > 1.0f) {
					onShowStep1();
				}
			}
			
			// Any release in step 1 advances to step 2, whether or not the sweep has finished.
			if (hasTouchPoint()) {
				onShowStep2();
			}
		} else if (step == 2) { 
			//力量条
			if (uiControl && uiControl.powbar.sliderValue != 0.5f) {
				if (hasTouchPoint()) {
					onShowStep3();
				}
			}
		} else if (step == 3) { 
			//击球
			if (flBallHit.active){
				flBallHit.transform.Rotate(Vector3.forward * Time.deltaTime * 180);
			}
		}

		// While any ball rolls, delayTime is held at 1 second. isHitBalls is never cleared, so
		// once rolling stops step 4 follows about one second later, from whatever step was
		// current.
		if (GameStateControl.isBallRolling) {
			isHitBalls = true;
			delayTime = 1.0f;
		}

		if (isHitBalls && step != 4) {
			delayTime -= Time.deltaTime;
			if (delayTime < 0) {
				onShowStep4();
			}
		}
	}

	/// <summary>
	/// 新手引导.
	/// </summary>
	public void show(GlobalConfig globalConfig, string rec, bool isGameing = false, CallBackFun nextStepFun = null, CallBackFun skipFun = null, CallBackFun startNewHandFun = null)
	{
		this.globalConfig = globalConfig;
		this.nextStepFun = nextStepFun;
		this.skipFun = skipFun;
		this.startNewHandFun = startNewHandFun;
		setLabelText(rec);
		// Callbacks and label text are replaced even when this early return is taken, so a
		// repeated call in the same mode only updates them.
		if (isShow && this.isGameing == isGameing) {
			return;
		}
		isShow = true;
		this.isGameing = isGameing;
		if (isGameing) {
			showElin();
		} else {
			showNoElin();
		}
	}

	/// <summary>
	/// True only in the frame where the left mouse button or the first touch is released.
	/// </summary>
	private bool hasTouchPoint() {
		if (Input.GetMouseButtonUp(0)) {
			return true;
		}
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				return true;
			}
		}
		return false;
	}

	public void hide()
	{
		gameObject.SetActiveRecursively(false);
		isShow = false;
		isGameing = false;
		// A destroyed Unity object compares equal to null, so PublishUISetting creates a new view
		// on its next show.
		GameObject.Destroy (gameObject);
	}

	private void showElin(bool isStart = true)
	{
		bgSp.spriteName = "tipsBg1";
		bgObj.transform.localScale = new Vector3(960, 214, 0);
		recLabel.lineWidth = 540;
		actor_Elin.SetActiveRecursively(true);
		bgObj.SetActiveRecursively(true);
		bgColliderObj.SetActiveRecursively(true);
		maskPanelObj.SetActiveRecursively(true);
		recLabelObj.SetActiveRecursively(true);
		// Start mode slides the character, background and text in from off-screen over 0.7 seconds
		// and brings in the start button. The mode used after step 4 sits 80 units lower and
		// brings in the single-game button instead.
		if (isStart) {
			actor_Elin.transform.localPosition = new Vector3(-1240,15, -1);
			bgObj.transform.localPosition = new Vector3(-960,36, 0);
			recLabelObj.transform.localPosition = new Vector3(830,130 , -2);
			TweenPosition.Begin (actor_Elin, 0.7f, new Vector3(-248,15, -1));
			TweenPosition.Begin (bgObj, 0.7f, new Vector3(0,36, 0));
			TweenPosition.Begin (recLabelObj, 0.7f, new Vector3(-74,130, 0));

			skipBtnObj.transform.localPosition = new Vector3(-14,-200,0);
			startNewHandObj.transform.localPosition = new Vector3(1260,-200,0);
			skipBtnObj.SetActiveRecursively(false);
			startNewHandObj.SetActiveRecursively(true);
			TweenPosition.Begin(startNewHandObj, 0.7f, new Vector3(300,-200,0));
			StartCoroutine("showSkipBtn");
		} else {
			actor_Elin.transform.localPosition = new Vector3(-1240,-65, -1);
			bgObj.transform.localPosition = new Vector3(-960,-44, 0);
			recLabelObj.transform.localPosition = new Vector3(830,50 , -2);
			TweenPosition.Begin (actor_Elin, 0.7f, new Vector3(-248,-65, -1));
			TweenPosition.Begin (bgObj, 0.7f, new Vector3(0,-44, 0));
			TweenPosition.Begin (recLabelObj, 0.7f, new Vector3(-74,50, 0));
			btnSingleGame.transform.localPosition = new Vector3 (1260, -242, 0);
			btnSingleGame.SetActiveRecursively(true);
			TweenPosition.Begin (btnSingleGame, 0.7f, new Vector3 (300, -242, 0));
		}
	}

	IEnumerator showSkipBtn()
	{
		// The first wait matches the 0.7-second slide-in, so the skip button appears 3.7 seconds
		// after showElin.
		yield return new WaitForSeconds(0.7f);
		yield return new WaitForSeconds(3);
		skipBtnObj.SetActiveRecursively(true);
	}

	private void setLabelText(string rec)
	{
		recLabel.text = rec;
		// Runs on every show and restarts the slide-in of the background and text from off-screen.
		bgObj.transform.localPosition = new Vector3(-960,176, 0);
		recLabelObj.transform.localPosition = new Vector3(590,195 , -2);
		TweenPosition.Begin (bgObj, 0.7f, new Vector3(0,176, 0));
		TweenPosition.Begin (recLabelObj, 0.7f, new Vector3(-365,195, -2));
	}

	private void showNoElin()
	{
		bgSp.spriteName = "tipsBg2";
		bgObj.transform.localScale = new Vector3(840, 65);
		recLabel.lineWidth = 730;
		actor_Elin.SetActiveRecursively(false);
		bgObj.SetActiveRecursively(true);
		bgColliderObj.SetActiveRecursively(false);
		maskPanelObj.SetActiveRecursively(false);
		recLabelObj.SetActiveRecursively(true);
		skipBtnObj.SetActiveRecursively(false);
		startNewHandObj.SetActiveRecursively(false);
		uiControl = GameObject.Find("UIControl").GetComponent<UIControl>();
		flPowArrow.SetActiveRecursively (false);
		flBallHit.SetActiveRecursively (false);
		NGUITools.SetActive(flDirArrow, false);
		NGUITools.SetActive(flPointer, false);

		StartCoroutine ("onWaitStepContinue");
	}

	IEnumerator onWaitStepContinue()
	{
		yield return new WaitForSeconds(1.0f);
		onShowStep1();
	}

	private void onShowStep1() {
		step = 1;
		NGUITools.SetActive(flDirArrow, true);
		NGUITools.SetActive(flPointer, true);
		flDirArrow.transform.localPosition = new Vector3(-250, -40 ,0);
		flPointer.transform.localPosition = new Vector3(-172 ,-38 ,0);
		flPointer.transform.rotation = new Quaternion(0, 0, 0, 0);
	}
	
	private void onShowStep2() {
		step = 2;
		if (uiControl) {
			uiControl.powbar.sliderValue = 0.5f;
		}
		NGUITools.SetActive(flDirArrow, false);
		NGUITools.SetActive(flPointer, true);
		flPointer.transform.rotation = new Quaternion(0, 0, 0, 0);
		flPointer.transform.localPosition = new Vector3(450 ,-80, 0);
		// When the 1.5-second climb ends, the tween calls showPowArrow by name on this object,
		// which swaps the pointer for the looping power arrow.
		TweenPosition tp = TweenPosition.Begin(flPointer, 1.5f, new Vector3(450, 300, 0));
		tp.style = UITweener.Style.Once;
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "showPowArrow";
		if (nextStepFun != null) {
			nextStepFun();
		}
	}

	private void showPowArrow() {
		NGUITools.SetActive(flPointer, false);
		NGUITools.SetActive(flPowArrow, true);
		flPowArrow.transform.localPosition = new Vector3(440 ,-135, 0);
		TweenPosition tp = TweenPosition.Begin(flPowArrow, 1.5f, new Vector3(440, 120, 0));
		tp.style = UITweener.Style.Loop;
	}

	private void onShowStep3() {
		step = 3;
		NGUITools.SetActive(flPointer, false);
		NGUITools.SetActive(flPowArrow, false);
		NGUITools.SetActive(flBallHit, true);
		if (nextStepFun != null) {
			nextStepFun();
		}
	}

	private void onShowStep4() {
		// Reaching step 4 straight from step 2 adds the nextStepFun call that onShowStep3 would
		// otherwise have made, before the call below.
		if (step == 2 && nextStepFun != null) {
			nextStepFun();
		}
		step = 4;
		NGUITools.SetActive(bgObj, false);
		NGUITools.SetActive(recLabelObj, false);
		NGUITools.SetActive(flBallHit, false);
		NGUITools.SetActive(flPowArrow, false);
		NGUITools.SetActive(maskPanelObj, true);
		if (nextStepFun != null) {
			nextStepFun();
		}
		showElin(false);
	}

	public void onSingleGame()
	{
		if (nextStepFun != null) 
		{
			nextStepFun();
		} 
		else 
		{
			hide ();
		}
	}

	public void onRetryGame()
	{
	}

	// 跳过按钮
	void onSkipButton()
	{

		// 播放音效
		globalConfig.soundManager.PlaySound(globalConfig.soundManager.menu.clip, 0.6f);

		// Cancels the delayed skip-button reveal before the callback runs and the view is
		// destroyed.
		StopCoroutine ("showSkipBtn");
		if (skipFun != null) 
		{
			skipFun();
		}
		// 隐藏界面
		hide();

	}


	void onStartNewHand()
	{
		// 播放音效
		globalConfig.soundManager.PlaySound(globalConfig.soundManager.menu.clip, 0.6f);

		StopCoroutine ("showSkipBtn");
		if (startNewHandFun != null) 
		{
			startNewHandFun();
		}
		// 隐藏界面
		hide();

	}
}
