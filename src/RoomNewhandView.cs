/*
 * Runs a scripted tutorial on top of the shared room view. SetStep moves through the STEP values,
 * and each step sets the caption text, plays an Animator state and a voice clip, records a
 * statistics event and decides which control boxes stay enabled. Start hides the extra widgets and
 * enters Step_1. SetStep is public; within this class Step_8 is reached from Step_7 or
 * gotoSeniorStep, and Step_9 from smallAimPointUp. SetStep writes operationBoxSet and onUIJudge
 * reads it after the base judgement, so a zero entry switches that box off.
 */
using System.Collections;
using UnityEngine;

public class RoomNewhandView : RoomPublicView
{

	public UILabel LbTitle;

	public UILabel LbContent;

	public UISprite StepDescBg;

	public UISprite ArrowSprite;

	public UISprite FingerSprite;

	public UISprite Finger2Sprite;

	public UISprite WaveSprite;

	public UISprite ArrowSpriteShort;

	public GameObject ResultDailog;

	public UISprite circleLight;

	public UILabel LBResult;

	public GameObject ObjStepDesc;

	public GameObject targetArea;

	public LineRenderer targetLine;

	public UILabel LbMessage;

	public Animator animator;

	private STEP currentStep;

	/// <summary>
	/// Resting local position of roSelectBtn, saved in Step_8 so the button can slide back to it
	/// from 200 units to the left.
	/// </summary>
	private Vector3 spinPosition;

	private TweenAlpha waveTwAlpha;

	private TweenScale waveTwScale;

	/// <summary>
	/// Three flags for the small-adjust box, the power bar box and the spin select box, in that
	/// order. A 1 keeps whatever the base judgement set, and a 0 forces the box off in onUIJudge.
	/// Awake sets all three to 1, so Step_1 and Step_3 leave every box to the base.
	/// </summary>
	private int[] operationBoxSet;

	private SoundEffect sound;

	private XGameData xdata;

	public STEP CurrentStep
	{
		get { return currentStep; }
	}

	void Awake()
	{
		operationBoxSet = new int[] { 1, 1, 1 };
		sound = SoundEffect.Instance;
		xdata = AppController.Instance.XData;
	}

	void Start()
	{
		ResultDailog.SetActive(false);
		targetLine.gameObject.SetActive(false);
		roSelectBtn.SetActive(false);
		targetArea.SetActive(false);
		ResultDailog.SetActive(false);
		// currentStep starts at its default Step_0, so the same-step check in SetStep does not
		// swallow this call.
		SetStep(STEP.Step_1);
	}

	void Update()
	{

	}


	public override void initFace()
	{
		base.initFace();
	}

	public override void uiControlInit()
	{
		base.uiControlInit();
	}

	public override void ResetPowerSlider()
	{
		base.ResetPowerSlider();
	}

	/// <summary>
	/// The base judgement runs first, then any box whose operationBoxSet entry is 0 is cleared. A
	/// box the base left off is never turned on here. Example: in Step_5 the flags are 0,1,0, so
	/// only PowbarBox can stay true.
	/// </summary>
	public override void onUIJudge()
	{
		base.onUIJudge();
        if (SmallAdjustBox && operationBoxSet[0] == 0)
        {
            SmallAdjustBox = false;
        }
        if (PowbarBox && operationBoxSet[1] == 0)
        {
            PowbarBox = false;
        }
        if (RoSelectBox && operationBoxSet[2] == 0)
        {
            RoSelectBox = false;
        }
	}


	/// <summary>
	/// Cancels the pending waitASecond call and stops the caption tweens, so the next step's
	/// caption starts from a known state. It also hides the caption and the red target line; Step_3
	/// and Step_4 switch the line back on after calling this.
	/// </summary>
	private void clearStepTween()
	{
		CancelInvoke("waitASecond");

		TweenPosition twPos = ObjStepDesc.GetComponent<TweenPosition>();
		if (twPos != null)
		{
			twPos.enabled = false;
		}
		TweenAlpha twContentAlpha = LbContent.GetComponent<TweenAlpha>();
		if (twContentAlpha != null)
		{
			twContentAlpha.enabled = false;
		}

		TweenAlpha twTitleAlpha = LbTitle.GetComponent<TweenAlpha>();
		if (twTitleAlpha != null)
		{
			twTitleAlpha.enabled = false;
		}

		TweenScale twScaleBg = StepDescBg.GetComponent<TweenScale>();
		if (twScaleBg != null)
		{
			twScaleBg.enabled = false;
		}
		ObjStepDesc.SetActive(false);
		targetLine.gameObject.SetActive(false);
	}

	/// <summary>
	/// Puts the caption at y 70, fades the title and text in over half a second and widens the
	/// background from 1 to 850 on x. After 1.5 seconds the caption either slides up (isMove true)
	/// or is hidden.
	/// </summary>
	private void StepTweenShow(bool isMove=true)
	{
		ObjStepDesc.transform.localPosition = new Vector3(0, 70, -5);
		LbContent.alpha = 0;
		(TweenAlpha.Begin(LbContent.gameObject, 0.5f, 1)).method = UITweener.Method.Linear;
		LbTitle.alpha = 0;
		(TweenAlpha.Begin(LbTitle.gameObject, 0.5f, 1)).method = UITweener.Method.Linear;
		StepDescBg.transform.localScale = new Vector3(1, 106, 1);
		(TweenScale.Begin(StepDescBg.gameObject, 0.5f, new Vector3(850, 106, 1))).method = UITweener.Method.EaseOut;
		ObjStepDesc.SetActive(true);
		StepDescBg.gameObject.SetActive(true);
		if (isMove)
		{
			Invoke("waitASecond", 1.5f);
		}
		else
		{
			Invoke("hideStep", 1.5f);
		}
	}

	/// <summary>
	/// Hides the background strip and eases the caption from y 70 to y 370 over half a second,
	/// leaving the title and text visible.
	/// </summary>
	private void waitASecond()
	{
		StepDescBg.gameObject.SetActive(false);
		(TweenPosition.Begin(ObjStepDesc, 0.5f, new Vector3(0, 370, -5))).method = UITweener.Method.EaseIn;
	}

	private void hideStep()
	{
		ObjStepDesc.SetActive(false);
	}

	private void gotoSeniorStep()
	{
		SetStep(STEP.Step_8);
	}

	/// <summary>
	/// Re-entering the current step does nothing, so each step's setup, voice and statistics event
	/// run once per entry. Step_2 and Step_6 only change the animation state.
	/// </summary>
	public void SetStep(STEP step)
	{
		if (step == currentStep)
		{
			return;
		}
		currentStep = step;
		switch (currentStep)
		{
			case STEP.Step_1:
				LbTitle.text = "快速定位瞄准线";
				LbContent.text = "点击球桌任意位置，可快速定位瞄准线，点击波纹区域试试";
				animator.Play("Step_1");
				clearStepTween();
				StepTweenShow();
				sound.PlayVoice(sound.Snd_newhand_fastAimLine);
				stepCounting("enter_part1");
                break;
			case STEP.Step_2:
				animator.Play("Step_2");
				break;
			case STEP.Step_3:
				LbTitle.text = "移动瞄准线";
				LbContent.text = "在球桌任意区域滑动调整瞄准线，试着与红色虚线重合";
				ArrowSprite.transform.eulerAngles = new Vector3(0, 0, 180);
				animator.Play("Step_3");
				clearStepTween();

				StepTweenShow();
				targetLine.gameObject.SetActive(true);
				// Setting the vertex count to 0 before 2 drops the old points. The two positions
				// then draw the target segment, and Step_4 starts its own segment at this end
				// point (275, -125).
				targetLine.SetVertexCount(0);
				targetLine.SetVertexCount(2);
				targetLine.SetPosition(0, new Vector2(-175f, 0));
				targetLine.SetPosition(1, new Vector2(275, -125));
				sound.PlayVoice(sound.Snd_newhand_moveAimLine);
				stepCounting("enter_part2");
                break;
			case STEP.Step_4:
				LbTitle.text = "微调瞄准线";
				LbContent.text = "滑动微调标尺微调瞄准线，试着与红色虚线重合";
				ArrowSprite.transform.eulerAngles = Vector3.zero;
				// From Step_4 onward the cue ignores table touches; gameDestroy lifts this again.
				billiardCue.isForbidTableTouch = true;
				operationBoxSet[0] = 1;
				operationBoxSet[1] = 0;
				operationBoxSet[2] = 0;
				animator.Play("Step_4");
				clearStepTween();
				StepTweenShow();
				targetLine.gameObject.SetActive(true);
				targetLine.SetVertexCount(0);
				targetLine.SetVertexCount(2);
				targetLine.SetPosition(0, new Vector2(275, -125));
				Vector2 vTemp = new Vector2(318, -160);
				targetLine.SetPosition(1, vTemp);

				TweenPosition.Begin(leftPanel, 0.1f,new Vector3(0,0,0));
				sound.PlayVoice(sound.Snd_newhand_smallAdjust);
				stepCounting("enter_part3");
                break;
			case STEP.Step_5:
				LbTitle.text = "出杆击球";
				LbContent.text = "拇指向下滑动预选力度，松开完成一次击球，试着将1号球击入袋中";
				ArrowSprite.transform.eulerAngles = Vector3.zero;
				operationBoxSet[0] = 0;
				operationBoxSet[1] = 1;
				operationBoxSet[2] = 0;
				// The Animator state names do not match the STEP values from here on: Step_5 plays
				// Step_6, Step_8 plays Step_5 and Step_9 plays Step_7.
				animator.Play("Step_6");
				clearStepTween();
				StepTweenShow();
				TweenPosition.Begin(rightPanel, 0.1f, new Vector3(548, -40, 0));
				sound.PlayVoice(sound.Snd_newhand_hitball);
				stepCounting("enter_part4");
                break;
			case STEP.Step_6:
				// Stops the animator and hides the arrow and second finger while the shot plays
				// out; Step_8 and Step_9 re-enable the animator.
				animator.enabled = false;
				ArrowSprite.gameObject.SetActive(false);
				Finger2Sprite.gameObject.SetActive(false);
				break;
			case STEP.Step_7:
				clearStepTween();
				// Players with courseFlag set skip the basic result and go straight to Step_8. The
				// nested call passes the same-step check because currentStep is already Step_7,
				// and the Step_7 statistics event and result dialog are skipped.
				if (AppController.Instance.Player.courseFlag)
				{
					SetStep(STEP.Step_8);
				}
				else
				{
					LbTitle.text = "太棒啦！";
					if (AppController.Instance.Player.IsNewer)
					{
						LbContent.text = "您学完了新手教程，获得3000筹码";
					}
					else
					{
						LbContent.text = "您学完了新手教程，赶快一展您的球技吧";
					}
					StepTweenShow();
					Invoke("showResultDlg", 2f);
					data.RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.WIN);
					sound.PlayVoice(sound.Snd_newhand_great);
					stepCounting("enter_PrimaryOver");
				}
                break;
			case STEP.Step_8:
				LbTitle.text = "调整母球击球面位置";
				LbContent.text = "拇指按着母球往下移动，试着将击球点移至黄色目标点";
				GameConfig.isShutBall = false;
				// Step_8 can follow the Step_7 result dialog, so that dialog is closed if it is
				// still shown.
				if (NGUITools.GetActive(ResultDailog))
				{
					ResultDailog.SetActive(false);
				}
				operationBoxSet[0] = 0;
				operationBoxSet[1] = 0;
				operationBoxSet[2] = 1;
				animator.enabled = true;
				animator.Play("Step_5");
				clearStepTween();
				StepTweenShow();
				spinPosition = roSelectBtn.transform.localPosition;
				// The button is moved 200 units left and then tweened back to spinPosition in 0.2
				// seconds, so it slides in.
				roSelectBtn.transform.localPosition = new Vector3(spinPosition.x - 200, spinPosition.y, spinPosition.z);
				TweenPosition.Begin(roSelectBtn, 0.2f, spinPosition);
				roSelectBtn.SetActive(true);
				sound.PlayVoice(sound.Snd_newhand_whiteBallSpin);
				stepCounting("enter_part5");
                break;
			case STEP.Step_9:
				LbTitle.text = "自由球";
				LbContent.text = "在球桌任意区域移动母球，试着将母球移至黄色区域";
				ArrowSprite.transform.eulerAngles = new Vector3(0, 0, 80);
				targetArea.SetActive(true);
				operationBoxSet[0] = 0;
				operationBoxSet[1] = 0;
				operationBoxSet[2] = 0;
				animator.enabled = true;
				animator.Play("Step_7");
				clearStepTween();
				StepTweenShow();
				sound.PlayVoice(sound.Snd_newhand_freeBall);
				stepCounting("enter_part6");
                break;
			case STEP.Step_10:
				ArrowSprite.gameObject.SetActive(false);
				WaveSprite.gameObject.SetActive(false);
				FingerSprite.gameObject.SetActive(false);
				Finger2Sprite.gameObject.SetActive(false);
				targetArea.SetActive(false);
				// Speed is set to 0 as well as disabling the animator, so no state advances while
				// the graduation caption shows.
				animator.speed = 0;
				animator.enabled = false;
				LbTitle.text = "您出师啦";
				// Only players without courseFlag get the chip text and the server call; the
				// others get the plain message.
				if (!AppController.Instance.Player.courseFlag)
				{
					LbContent.text = string.Format("您学完了高手秘籍，获得3000筹码");
					LoaderManager.Instance.PhpCaller.CallNewhand();
				}
				else
				{
					LbContent.text = string.Format("您的球技愈发成熟，可以大展身手啦");
				}
				clearStepTween();
				StepTweenShow();
				data.RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.WIN);
				sound.PlayVoice(sound.Snd_newhand_graduate);
				stepCounting("enter_SeniorOver");
				// showResultDlg2 reuses the first dialog, then hides the senior button and moves
				// the start button.
				Invoke("showResultDlg2", 2f);
                break;
		}
	}

	public override void smallAdjustUp()
	{
		base.smallAdjustUp();
	}

	public override void smallAimPointUp()
	{
		// The step check runs before the base handler and only advances when the step is Step_8
		// and isOnTargetAim returns true.
		if (CurrentStep == STEP.Step_8 && isOnTargetAim())
		{
			SetStep(STEP.Step_9);
			UIManager.Instance.Message.Boardcast("new_hand_free_move");
		}
		base.smallAimPointUp();
	}

	/// <summary>
	/// Per-step visual pulse. In Step_1 and Step_2 the wave grows from 52 to 200 while fading from
	/// 1 to 0 over half a second. In Step_4 the arrow flips 180 degrees on each call. In Step_8 any
	/// running wave tweens are stopped and the wave is held at size 52 and alpha 0.6.
	/// </summary>
	private void animStepEvent()
	{
		switch (currentStep)
		{
			case STEP.Step_1:
			case STEP.Step_2:
				WaveSprite.transform.localScale = new Vector3(52, 52, 1);
				WaveSprite.alpha = 1;
				TweenScale.Begin(WaveSprite.gameObject, 0.5f, new Vector3(200, 200, 1));
				TweenAlpha.Begin(WaveSprite.gameObject, 0.5f, 0);
				break;
			case STEP.Step_4:
				ArrowSprite.transform.Rotate(new Vector3(0, 0, 180));
				break;
			case STEP.Step_8:
				// The tween components are cached after the first lookup and reused on later
				// Step_8 calls.
				if (waveTwAlpha == null)
				{
					waveTwAlpha = WaveSprite.GetComponent<TweenAlpha>();
				}
				if (waveTwAlpha != null && waveTwAlpha.enabled)
				{
					waveTwAlpha.enabled = false;
				}
				if (waveTwScale == null)
				{
					waveTwScale = WaveSprite.GetComponent<TweenScale>();
				}
				if (waveTwScale != null && waveTwScale.enabled)
				{
					waveTwScale.enabled = false;
				}
				WaveSprite.transform.localScale = new Vector3(52, 52, 1);
				WaveSprite.alpha = 0.6f;
				break;
		}
	}

	/// <summary>
	/// Pops the dialog from scale 0 to 1 in 0.1 seconds and restarts the light spin. Stopping it
	/// first keeps a single spin loop running.
	/// </summary>
	private void showResultDlg()
	{
		ResultDailog.SetActive(true);
		ResultDailog.transform.localScale = Vector3.zero;
		TweenScale.Begin(ResultDailog, 0.1f, Vector3.one);
		LBResult.text = "您已经掌握了基础的球技，开启您的大师之路吧";
		StopCoroutine("setLightSpin");
		StartCoroutine("setLightSpin");
	}

	private void showResultDlg2()
	{
		showResultDlg();
		GameObject ObjMasterBtn = GameObject.Find("NewhandStartBtn");
		GameObject ObjSeniorBtn = GameObject.Find("NewhandSeniorBtn");
		if (ObjSeniorBtn != null)
		{
			ObjSeniorBtn.SetActive(false);
		}
		Vector3 ObjMBtnPos = ObjMasterBtn.transform.localPosition;
		Vector3 ObjSBtnPos = ObjSeniorBtn.transform.localPosition;
		// Example: the start button at x -100 and the senior button at x 100 give (-100 + 100) *
		// 0.5 + 20 = 20, which puts the remaining button 20 units right of the pair's midpoint.
		ObjMBtnPos.x = (ObjMBtnPos.x + ObjSBtnPos.x) * 0.5f + 20f;
		ObjMasterBtn.transform.localPosition = ObjMBtnPos;
	}

	/// <summary>
	/// Turns the light 10 degrees backward every 0.2 seconds by tweening to the current z minus 10;
	/// for example, z 355 becomes 345. It then starts itself again by name, so it runs until
	/// stopped by name in showResultDlg or gameDestroy.
	/// </summary>
	IEnumerator setLightSpin()
	{
		Vector3 temp = circleLight.transform.eulerAngles;
		float dz = temp.z % 360;
		temp.z = dz - 10;
        Quaternion qua = new Quaternion();
		qua.eulerAngles = temp;
		TweenRotation.Begin(circleLight.gameObject, 0.2f, qua);
        yield return new WaitForSeconds(0.2f);
		StartCoroutine("setLightSpin");
	}

	/// <summary>
	/// Sets the start flag and broadcasts the return to the normal hall, then records which ending
	/// the player left from. Other steps record nothing.
	/// </summary>
	private void onStartMaster()
	{
		SoundEffect.PlayBtnEffect();
		GameConfig.isNewhandStartMaster = true;
		var autoData = new data.BackHallAutoEnterData();
		autoData.autoEnter = data.BACK_TO_HALL_ENTER.NORMAL_HALL;
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_GO_BACK_HALL, autoData);
		if (currentStep == STEP.Step_7)
		{
			stepCounting("enter_PrimaryToGame");
		}
		else if (currentStep == STEP.Step_10)
		{
			stepCounting("enter_SeniorToGame");
		}
	}

	/// <summary>
	/// Statistics are sent only for players flagged IsNewer; for everyone else each call does
	/// nothing.
	/// </summary>
	private void stepCounting(string stepName)
	{
		if (AppController.Instance.Player.IsNewer)
		{
			xdata.needStatistics(stepName);
		}
	}

	public override void gameDestroy()
	{
		base.gameDestroy();
		StopCoroutine("setLightSpin");
		billiardCue.isForbidTableTouch = false;
	}

	/// <summary>
	/// Step_0 is only the default value of currentStep; neither SetStep nor animStepEvent handles
	/// it.
	/// </summary>
	public enum STEP
	{
		Step_0 = 0,
		Step_1 = 1,
		Step_2 = 2,
		Step_3 = 3,
		Step_4 = 4,
		Step_5 = 5,
		Step_6 = 6,
		Step_7 = 7,
		Step_8 = 8,
		Step_9 = 9,
		Step_10 = 10,
	}
}
