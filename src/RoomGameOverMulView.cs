/*
 * Plays the game-over multiplier table: six rows are filled, the panel pops open vertically, the
 * rows animate in, and after two seconds it collapses and announces the end on RoomManager's
 * message channel. Each step is chained through tween finish callbacks named by string, so
 * renaming any of these private methods breaks the chain.
 */
using UnityEngine;
using data;

public class RoomGameOverMulView : MonoBehaviour 
{
	public GameObject motherItem;
	public RoomGameOverMulNView baseChipMulNView;
	public RoomGameOverMulNView enterNumMulNView;
	public RoomGameOverMulNView maxLinkageMulNView;
	public RoomGameOverMulNView doubleEnterMulNView;
	public RoomGameOverMulNView clearTableMulNView;
	public RoomGameOverMulNView noNormalOverMulNView;

	private bool isHadShow = false;
	public bool isShowComplete = false;

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}

	public void show (RoomGameOverData data)
	{
		isShowComplete = false;
		baseChipMulNView.showDefault (0, data.roomBaseChip);
		enterNumMulNView.showDefault (1, data.enterBallNumMultiple);
		maxLinkageMulNView.showDefault (2, data.linkageMultiple);
		doubleEnterMulNView.showDefault (3, data.multiBallMultiple);
		clearTableMulNView.showDefault (4, data.clearTableMultiple);
		noNormalOverMulNView.showDefault (5, data.noNormalMultiple);
		// Collapsed to zero height, it overshoots to 1.2 in 0.1 s, then backOneScale settles it to
		// 1 in 0.05 s.
		motherItem.transform.localScale = new Vector3 (1, 0, 1);
		TweenScale scale = TweenScale.Begin (motherItem, 0.1f, new Vector3 (1, 1.2f, 1));
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "backOneScale";
	}
	
	private void backOneScale ()
	{
		TweenScale scale = TweenScale.Begin (motherItem, 0.05f, Vector3.one);
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "showMulNum";
	}

	private void showMulNum ()
	{
		baseChipMulNView.show (0);
		enterNumMulNView.show (1);
		maxLinkageMulNView.show (2);
		doubleEnterMulNView.show (3);
		clearTableMulNView.show (4);
		noNormalOverMulNView.show (5);
		// The 2 s wait starts as the rows begin, so the last row (0.5 s delay plus 0.2 s) finishes
		// well before the collapse.
		Invoke ("disappearMulViewForOne", 2f);
	}

	private void disappearMulViewForOne ()
	{
		TweenScale scale = TweenScale.Begin (motherItem, 0.05f, new Vector3 (1, 1.1f, 1));
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "disappearMulViewForTwo";
	}

	private void disappearMulViewForTwo ()
	{
		TweenScale scale = TweenScale.Begin (motherItem, 0.1f, new Vector3 (1, 0f, 1));
		scale.eventReceiver = gameObject;
		scale.callWhenFinished = "disappearMulViewForThree";
	}

	private void disappearMulViewForThree ()
	{
		// isHadShow limits the broadcast to once per instance even if show runs again;
		// isShowComplete is set every time.
		if (!isHadShow) {
			isHadShow = true;
			RoomManager.ShareInstance.Message.Boardcast (GameConfig.EVENT_ROOM_OVER_MUL_END);
		}
		isShowComplete = true;
	}
}
