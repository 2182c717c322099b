/*
 * Plays the round-start banner. show splits the round number into tens and units digit sprites,
 * plays the game-begin sound, makes the view visible and starts a chained animation. The stages
 * run in order: background fade, outward-sliding arrows, a stretching round banner, digits
 * shrinking into place, then a fading burst of digit copies. Each stage is started from the
 * previous tween's finish callback. Two seconds after the burst, animationEnd broadcasts the UI
 * reminder event and destroys the object. The step and roundNum fields carry state from one stage
 * to the next.
 */
using UnityEngine;


public class RoomRoundView : MonoBehaviour
{
	public UISprite bg;
	public UISprite leftArrow;
	public UISprite rightArrow;
	public UISprite round;
	public UISprite decade;
	public UISprite unit;
	public UISprite decadeBg;
	public UISprite unitBg;

	/// <summary>
	/// Stage of the intro animation; showAniArrow checks it so the round banner stage is started
	/// only on its first run.
	/// </summary>
	private STEP step;
	private int roundNum = 0;

	private enum STEP
	{
		STEP_1 = 1	
		, STEP_2
		, STEP_3
		, STEP_4
		, STEP_5

	}

	// Use this for initialization
	void Awake ()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void Start ()
	{
	
	}

	void Update()
	{
	}

	public void show(int roundNum)
	{
		this.roundNum = roundNum;

		// Splits the round into two digits, e.g. 23 gives decadeNum 2 and unitNum 3, while rounds
		// 0 to 9 give decadeNum 0.
		int decadeNum = roundNum / 10;
		int unitNum = roundNum % 10;
		string spriteName = string.Empty;
		// For a one-digit round only the decade sprites are set, and they carry the unit digit:
		// round 7 puts Num_Blue_7 in the decade slot. The unit sprites keep their old names and
		// stay hidden, because showAniNum and showAniNumBg skip them below 10.
		if (decadeNum > 0)
		{
			decadeBg.spriteName = spriteName = "Num_Blue_"+decadeNum;
			decade.spriteName = spriteName;
			unitBg.spriteName = spriteName = "Num_Blue_"+unitNum;
			unit.spriteName = spriteName;
		}
		else
		{
			decadeBg.spriteName = spriteName = "Num_Blue_"+unitNum;
			decade.spriteName = spriteName;
		}

		data.RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.GAEM_BEGIN);
		
		NGUITools.SetActive(gameObject, true);
		showAni();
	}
	
	public void gameDestroy()
	{
		
	}

	// 动画显示
	private void showAni()
	{
		// 初始化 设置所有项都不显示
		NGUITools.SetActive(bg.gameObject, false);
		NGUITools.SetActive(leftArrow.gameObject, false);
		NGUITools.SetActive(rightArrow.gameObject, false);
		NGUITools.SetActive(round.gameObject, false);
		NGUITools.SetActive(decade.gameObject, false);
		NGUITools.SetActive(unit.gameObject, false);
		NGUITools.SetActive(decadeBg.gameObject, false);
		NGUITools.SetActive(unitBg.gameObject, false);

		showAniBg();
	}

	private void showAniBg()
	{
		step = STEP.STEP_1;
		NGUITools.SetActive(bg.gameObject, true);
		bg.alpha = 0.0F;
		TweenAlpha alpha =  TweenAlpha.Begin(bg.gameObject, 0.1F, 1.0F);
		alpha.eventReceiver = gameObject;
		// Every later stage is reached through NGUI finish callbacks named by string, so renaming
		// any showAni method breaks the chain silently.
		alpha.callWhenFinished = "showAniArrow";
	}

	private void showAniArrow()
	{
		NGUITools.SetActive(leftArrow.gameObject, true);
		NGUITools.SetActive(rightArrow.gameObject, true);
		leftArrow.alpha = 0.0F;
		rightArrow.alpha = 0.0F;
		// Arrows start near the centre at x ±92.47 and slide outward to ±309.08 over 1 s with
		// ease-out while fading in.
		leftArrow.transform.localPosition = new Vector3(-92.47003f, -14.41152F, 0F);
		rightArrow.transform.localPosition = new Vector3(92.47003f, -14.41152F, 0F);
		TweenAlpha alpha = TweenAlpha.Begin(leftArrow.gameObject, 1F, 1F);
		alpha = TweenAlpha.Begin(rightArrow.gameObject, 1F, 1F);

		TweenPosition pos = TweenPosition.Begin(leftArrow.gameObject, 1F, new Vector3(-309.0779f, -14.41152F, 0F));
		pos.method = UITweener.Method.EaseOut;
		pos.eventReceiver = gameObject;
		// The left arrow's finish callback re-enters this method, so the arrow slide repeats; the
		// step check below keeps showAniRound from being started again.
		pos.callWhenFinished = "showAniArrow";

		pos = TweenPosition.Begin(rightArrow.gameObject, 1F, new Vector3(309.0779f, -14.41152F, 0F));
		pos.method = UITweener.Method.EaseOut;
		if (step == STEP.STEP_1)
		{
			step = STEP.STEP_2;
			showAniRound();
		}
	}


	private void showAniRound()
	{
		step = STEP.STEP_3;
		NGUITools.SetActive(round.gameObject, true);
		// The round banner grows horizontally from width 1 to 267 in 0.1 s, keeping its height of
		// 84.
		round.transform.localScale = new Vector3(1F, 84F, 1F);
		TweenScale scale = TweenScale.Begin(round.gameObject, 0.1F, new Vector3(267F, 84F, 1F));
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "showAniNum";
	}

	private void showAniNum()
	{
		step = STEP.STEP_4;
		
		NGUITools.SetActive(decade.gameObject, true);
		decade.MakePixelPerfect();
		decade.alpha = 0.0F;
		// MakePixelPerfect sets the sprite's natural size first; that size is saved as the tween
		// target, and the digit starts 5 times larger and transparent, then shrinks to it.
		Vector3 finalScale = decade.transform.localScale;
		decade.transform.localScale = 5F * finalScale;

		TweenAlpha alpha =  TweenAlpha.Begin(decade.gameObject, 0.1F, 1.0F);
		TweenScale scale = TweenScale.Begin(decade.gameObject, 0.1F, finalScale);
		scale.method = UITweener.Method.EaseOut;
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "showAniNumBg";

		if (roundNum >= 10)
		{
			NGUITools.SetActive(unit.gameObject, true);
			unit.MakePixelPerfect();
			unit.alpha = 0.0F;
			finalScale = unit.transform.localScale;
			// The unit digit starts at 4 times its size instead of 5.
			unit.transform.localScale = 4F * finalScale;
			
			alpha =  TweenAlpha.Begin(unit.gameObject, 0.1F, 1.0F);
			scale = TweenScale.Begin(unit.gameObject, 0.1F, finalScale);
			scale.method = UITweener.Method.EaseOut;
		}
	}

	private void showAniNumBg()
	{
		
		NGUITools.SetActive(decadeBg.gameObject, true);
		decadeBg.MakePixelPerfect();
		// Copies of the digits start at 30% opacity and normal size, then blow up to 10 times
		// while fading to 0 in 0.05 s, giving a burst behind the landed digits.
		decadeBg.alpha = 0.3F;
		Vector3 finalScale = decadeBg.transform.localScale;
		decadeBg.transform.localScale = finalScale;

		TweenAlpha alpha =  TweenAlpha.Begin(decadeBg.gameObject, 0.05F, 0.0F);
		TweenScale scale = TweenScale.Begin(decadeBg.gameObject, 0.05F, 10F*finalScale);


		if (roundNum >= 10)
		{
			NGUITools.SetActive(unitBg.gameObject, true);
			unitBg.MakePixelPerfect();
			unitBg.alpha = 0.3F;
			finalScale = unitBg.transform.localScale;
			unitBg.transform.localScale = finalScale;

			alpha =  TweenAlpha.Begin(unitBg.gameObject, 0.05F, 0.0F);
			scale = TweenScale.Begin(unitBg.gameObject, 0.05F, 10F * finalScale);
		}

		// The banner stays up for 2 seconds after the burst starts before it is torn down.
		Invoke("animationEnd", 2.0F);

	}

	private void animationEnd()
	{
		DebugUtils.Log("RoomRoundView", " animationEnd");

		// The reminder event is broadcast before the object is hidden and destroyed, so show
		// cannot be called on this instance afterwards.
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_UI_REMINDER);

		NGUITools.SetActive(gameObject, false);

		Object.Destroy(gameObject);

	}

	private void Destroy()
	{
		// Cancels the animationEnd call scheduled in showAniNumBg.
		CancelInvoke("animationEnd");
	}

}
