/*
 * Heads-up view for a single-player level, built on RoomPublicView. show fills in the level name,
 * goal text, countdown and cue count, then hides the countdown or cue item when its limit is 0 or
 * int.MaxValue. It also parks the goal detail panel off-screen at x 600 and opens the goal popup.
 * The target button toggles the detail panel by tweening it to the origin and back, and any press
 * or release whose hit tag is not StandAloneTargetTag slides it away. isShowTargetView records
 * whether the panel is out; show and disappear both reset it.
 */
using UnityEngine;
using data;
using room.model;

public class RoomStandAloneView : RoomPublicView
{
	public GameObject item;
	public GameObject button;
	public GameObject resetButton;

	public UILabel levelNameLabel;
	public UILabel countDownLabel;
	public UILabel lifeLabel;
	public UILabel targetContentLabel;
	
	public GameObject levelItem;
	public GameObject countDownItem;
	public GameObject lifeItem;
	
	private bool isShowTargetView = false;
	private RoomStandAloneTargetView levelTargetView;
	private StandAloneLevelData curSALevelData;

	void Awake()
	{
		// Parks the detail panel off-screen before the first frame; show and disappear use the
		// same x = 600 position.
		item.transform.localPosition = new Vector3(600, 0, 0);
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public override void initFace()
	{
		base.initFace ();
	}

	public override void uiControlInit ()
	{
		base.uiControlInit ();
	}

	public override void inputHitDownHandle (Vector3 worldPoint)
	{
		base.inputHitDownHandle (worldPoint);
		// inputHitTag is read after the base handler has run; hits tagged StandAloneTargetTag
		// leave the panel open.
		if (inputHitTag != "StandAloneTargetTag")
		{
			disappear();
		}
	}

	public override void inputHitUpHandle ()
	{
		base.inputHitUpHandle ();
		if (inputHitTag != "StandAloneTargetTag")
		{
			disappear();
		}
	}

	public void show(StandAloneLevelData curSALevelData, int maxCountDown, int maxCue)
	{
		this.curSALevelData = curSALevelData;
		int groupID = curSALevelData.groupID;
		int levelID = curSALevelData.levelID;
		string aimDes = curSALevelData.aimDes;
		
		isShowTargetView = false;
		NGUITools.SetActive(button, false);
		item.transform.localPosition = new Vector3(600, 0, 0);

		levelNameLabel.text = string.Format("第{0}-{1}关", groupID, levelID);
		targetContentLabel.text = curSALevelData.detailDes;
		NGUITools.SetActive(countDownItem, true);
		NGUITools.SetActive(lifeItem, true);
		
		// Both 0 and int.MaxValue mean no limit here, so the item is hidden, but the label text
		// below is still written.
		if (maxCountDown == 0 || maxCountDown == int.MaxValue)
		{
			NGUITools.SetActive(countDownItem, false);
		}
		if (maxCue == 0 || maxCue == int.MaxValue)
		{
			NGUITools.SetActive(lifeItem, false);
		}		
		countDownLabel.text = maxCountDown.ToString();
		lifeLabel.text = "x" + maxCue.ToString();
		
		showLevelTarget(curSALevelData);
	}

	public void showTime(int time)
	{
		// Negative times and the int.MaxValue no-limit value both display as 0, e.g. showTime(-3)
		// shows 0.
		if(time <= 0 || time == int.MaxValue)
		{
			time = 0;
		}
		countDownLabel.text = time.ToString();
	}

	public void showCue(int cue)
	{
		// Only zero or negative counts are clamped; unlike showTime, int.MaxValue is shown as it
		// is.
		if (cue <= 0)
		{
			cue = 0;
		}
		lifeLabel.text = "x" + cue.ToString();
	}

	public void setButtonEnabled(bool isLocked)
	{
		// isLocked is passed straight through as the enabled flag, so true makes the reset button
		// clickable.
		UIButton.setIsEnabled(resetButton, isLocked);
	}

	public void disappear()
	{
		// The close button is hidden before the panel slides out.
		NGUITools.SetActive(button, false);
		TweenPosition twPosition = TweenPosition.Begin(item, 0.1F, new Vector3(600, 0, 0));
		isShowTargetView = false;
	}
	
	public override void gameDestroy ()
	{
		base.gameDestroy ();
		levelNameLabel=null;
		countDownLabel=null;
		lifeLabel=null;
		targetContentLabel=null;
		levelItem = null;
		countDownItem = null;
		lifeItem=null;
		
		// The goal popup destroys itself when dismissed, and Unity's null check then reports it as
		// null, so it is torn down here only while it is still alive.
		if(levelTargetView!=null)
		{
			levelTargetView.gameDestroy();
		}
		levelTargetView=null;
		Destroy(gameObject);
	}
	
	void onTargetButton()
	{
		SoundEffect.PlayBtnEffect();
		Vector3 v = Vector3.zero;
		if(isShowTargetView)
		{
			disappear();
		}else
		{
			v = Vector3.zero;
			// The flag is set as soon as the slide-in starts, so a second tap during the 0.2 s
			// slide already takes the hide path.
			isShowTargetView = true;
			TweenPosition twPosition = TweenPosition.Begin(item, 0.2F, v);
			twPosition.eventReceiver = gameObject;
			// The close button appears only after the panel has fully arrived.
			twPosition.callWhenFinished = "showTargetBtn";
		}		
	}
	
	void onAgainButton()
	{
		SoundEffect.PlayBtnEffect();
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_STAND_ALONE_OVER_AGAIN);
	}

	void showTargetBtn()
	{
		NGUITools.SetActive(button, true);
	}
	
	private void showLevelTarget(StandAloneLevelData curSALevelData)
	{
		// The popup is created under this view's transform on the window layer, and the reference
		// is kept for gameDestroy.
		levelTargetView = UIManager.Instance.CreateUI<RoomStandAloneTargetView>(GameConfig.ROOMSTANDLLONE_Level_Target_UI_URL, transform,true,UIManager.UILayer.LayerWindow,true);
		levelTargetView.show(curSALevelData);
	}
}
