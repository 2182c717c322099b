/*
 * Room view for offline single-player play that adds undo-last-step and play-again buttons to
 * RoomPublicView. Both buttons play the click sound and broadcast an event through RoomManager.
 */
using UnityEngine;

public class RoomSingleView : RoomPublicView
{
	// 单机操作按钮
	public GameObject singleLastStepGO;
	public GameObject singleAgainGO;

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
		base.initFace();
	}

	public override void uiControlInit ()
	{
		base.uiControlInit ();		
	}

	public void setSingleModeBtns(bool isShow)
	{
		NGUITools.SetActive(singleLastStepGO, isShow);
		NGUITools.SetActive(singleAgainGO, isShow);
	}

	public void setSingleBtnState(bool isLocked)
	{
		// isLocked is passed straight through as the enabled flag, so true makes both buttons
		// clickable.
		UIButton.setIsEnabled(singleAgainGO, isLocked);
		UIButton.setIsEnabled(singleLastStepGO, isLocked);
	}

	public override void gameDestroy ()
	{
		// The base view is torn down first, then the button references are cleared and the object
		// destroyed.
		base.gameDestroy ();
		singleLastStepGO = null;
		singleAgainGO = null;

		Destroy(gameObject);
	}

	private void onEventSingleAgain()
	{
		SoundEffect.PlayBtnEffect();
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_SINGLE_GAME_AGAIN);
	}
	
	private void onEventSingleLastStep()
	{
		SoundEffect.PlayBtnEffect();
		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_GO_LAST_STEP);
	}

}
