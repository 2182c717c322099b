/*
 * Drives the in-room screen for the chip-earning mode: it fills the two player panels from
 * GameConfig, runs their turn timers, and opens the chat/expression panel and the game-over panel
 * as children of uiPanel. Chat and expression events from RoomManager's message channel go to the
 * speaker's panel, chosen by comparing the sender's Mid with the local player's. Taps outside a
 * popup close it. gameDestroy tears down every child view and clears the references.
 */
using UnityEngine;
using System;
using data;
using Elvevex.Events;

public class RoomEarnChipView : RoomPublicView {

	public RoomUserView rivalUserView;
	public RoomUserView selfUserView;
	public UILabel canEarnChipLabel;
	[HideInInspector] public RoomEarnChipOverView gameOverView;

	private RoomExchangeView roomExchangeView;

	public override void initFace ()
	{
		base.initFace ();

		// Removing before adding keeps a single registration if initFace runs again, so each event
		// is handled once.
		RoomManager.ShareInstance.Message.RemoveListener (GameConfig.EVENT_UI_REMINDER, nextReminderShow);
		RoomManager.ShareInstance.Message.AddListener (GameConfig.EVENT_UI_REMINDER, nextReminderShow);

		RoomManager.ShareInstance.Message.RemoveListener (GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
		RoomManager.ShareInstance.Message.AddListener (GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
	}

	public override void uiControlInit ()
	{
		base.uiControlInit ();

		// With maxTime 0 setLeftTime takes its first branch and sends (-1, 0) to both panels, so
		// no timer runs at setup.
		setLeftTime (GameConfig.curTurn, 0, 0);
		setUserInfo ();
		
		canEarnChipLabel.text = GameConfig.roomLoginData.roomBaseChip.ToString ();
	}

	//--------------------------------------------------//

	public override void inputHitDownHandle (Vector3 worldPoint)
	{
		// A tap on the chat panel (tag ChatTag) keeps it open and any other tap slides it out;
		// look-info popups close unless the tap hit LookInfoTag. inputHitUpHandle repeats these
		// checks on release.
		if (roomExchangeView != null && inputHitTag != "ChatTag") {
			roomExchangeView.disappear ();
		}

		if (selfUserView != null && selfUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag") {
			selfUserView.roomLookInfoView.gameDestroy ();
		}

		if (rivalUserView != null && rivalUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag") {
			rivalUserView.roomLookInfoView.gameDestroy ();
		}

		base.inputHitDownHandle (worldPoint);
	}

	public override void inputHitUpHandle ()
	{
		if (roomExchangeView != null && inputHitTag != "ChatTag") {
			roomExchangeView.disappear ();
		}

		if (selfUserView != null && selfUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag") {
			selfUserView.roomLookInfoView.gameDestroy ();
		}

		if (rivalUserView != null && rivalUserView.roomLookInfoView != null && inputHitTag != "LookInfoTag") {
			rivalUserView.roomLookInfoView.gameDestroy ();
		}

		base.inputHitUpHandle ();
	}

	public override void  showPlayerBallLib (bool isHasTargetBall = false)
	{
		base.showPlayerBallLib (isHasTargetBall);
		// -1 clears each player's target-ball colour; otherwise each side shows its assigned ball
		// from GameConfig.
		if (isHasTargetBall) {
			rivalUserView.setColorSpr (GameConfig.rivalTargetBall);
			selfUserView.setColorSpr (GameConfig.myTargetBall);
		} else {
			rivalUserView.setColorSpr (-1);
			selfUserView.setColorSpr (-1);
		}
	}

	public override void dealWithReconnect ()
	{
		RoomLoginData data = GameConfig.roomLoginData;
		base.dealWithReconnect ();
		setUserInfo ();
		// Restores the running timer from the login data's loseHitBallTime against the full hit
		// time, instead of the zero values used at first setup.
		setLeftTime (GameConfig.curTurn, data.loseHitBallTime, GameConfig.hitTime);
	}

	public void setLeftTime (int currentTurn, int loseTime, int maxTime)
	{		
		DebugUtils.Log ("---------------setLeftTime ", "currentTurn=" + currentTurn + " maxTime=" + maxTime + " loseTime=" + loseTime + " time=" + Time.realtimeSinceStartup);
		// Order matters: maxTime 0 blanks both timers, loseTime -1 only ends the running tweens,
		// and only then does currentTurn pick a side. Turn 1 runs the local timer and any other
		// value runs the rival's, e.g. (2, 8, 15) gives self (-1, 15) and rival (8, 15).
		if (maxTime == 0) {
			selfUserView.setLeftTime (-1, maxTime);
			rivalUserView.setLeftTime (-1, maxTime);
			return;
		}
		if (loseTime == -1) {
			selfUserView.itweenEnd ();
			rivalUserView.itweenEnd ();
			return;
		}
        
        if (currentTurn == 1) {
            selfUserView.setLeftTime(loseTime, maxTime);
            rivalUserView.setLeftTime(-1, maxTime);
        }else {
            selfUserView.setLeftTime(-1, maxTime);
            rivalUserView.setLeftTime(loseTime, maxTime);
        }
	}

	public void setUserInfo (bool dropOff = false)
	{
		DebugUtils.Log ("setUserInfo selfUserView=" + selfUserView + " rivalUserView=" + rivalUserView + " info="+GameConfig.rivalPlayerData);
		// dropOff reaches only the rival panel; the local panel always gets false.
		rivalUserView.setUserInfo (GameConfig.rivalPlayerData, dropOff);
		selfUserView.setUserInfo (GameConfig.selfPlayerData, false);
	}

	public void gameOverModel (RoomGameOverData data)
	{
		// The game-over panel sits at z -5, in front of the exchange panel's -2; if loading
		// returns null nothing is shown and gameOverView keeps its previous value.
		GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object> (GameConfig.EARNCHIPGAMEOVER_UI_URL, true);
		if (go != null) {
			go.transform.parent = uiPanel.transform;
			go.transform.localPosition = new Vector3 (0, 0, -5);
			go.transform.localScale = Vector3.one;
			go.name = "EarnChipGameOverPanel";
			gameOverView = go.GetComponent<RoomEarnChipOverView> ();
			gameOverView.showFace ();
			gameOverView.show (data);
		}
	}

	public override void gameDestroy()
	{
		base.gameDestroy ();
		if (selfUserView != null) {
			selfUserView.gameDestroy ();
		}
		if (rivalUserView != null) {
			rivalUserView.gameDestroy ();
		}
		if (roomExchangeView != null) {
			roomExchangeView.gameDestroy ();
		}
		if (gameOverView != null) {
			gameOverView.gameDestroy ();
		}

		// The chat listener is removed here; the reminder listener added in initFace is removed by
		// base.gameDestroy.
		RoomManager.ShareInstance.Message.RemoveListener (GameConfig.EVENT_UI_CLICK_CHAT, showUseInfoExchange);
		roomExchangeView = null;
		gameOverView = null;
		rivalUserView = null;
		selfUserView = null;
	}

	//--------------------------------------------------------//

	private void onEventChat ()
	{
		SoundEffect.PlayBtnEffect ();
		// Toggles the panel: the first call loads, places and slides it in, while a later call
		// destroys it at once, without the slide-out used by disappear.
		if (roomExchangeView == null) {
			GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object> (GameConfig.ROOMEXCHANGE_UI_URL, true);
			if (go != null) {
				go.transform.parent = uiPanel.transform;
				go.transform.localPosition = new Vector3 (319.4f, 187.68f, -2);
				go.transform.localScale = Vector3.one;
				go.name = "ExchangePanel";
				roomExchangeView = go.GetComponent<RoomExchangeView> ();
				roomExchangeView.showFace ();
			}
			roomExchangeView.show ();
		} else {
			roomExchangeView.gameDestroy();
		}
	}

	//--------------------------------------------------------//

	#region event
	private void showUseInfoExchange (IEventData<string> e)
	{
		// The payload must be this three-part EventData, with Data1 the exchange type and Data2
		// the history record; any other payload makes the cast throw. Types other than CHAT,
		// SELF_TALK and EXPRESS are ignored.
		EventData<string, GameConfig.EXCHANGE_TYPE, ChatHisData> data = (EventData<string, GameConfig.EXCHANGE_TYPE, ChatHisData>)e;
		ChatHisData chatHisData = data.Data2;
		if (data.Data1 == GameConfig.EXCHANGE_TYPE.CHAT || data.Data1 == GameConfig.EXCHANGE_TYPE.SELF_TALK) {
			DebugUtils.Log("selfUserView=" + selfUserView + " rivalUserView=" + rivalUserView);
			// A message from the local player also slides the exchange panel away; anything else
			// goes to the rival panel using lastRivalPlayerData's sex.
			if (chatHisData.useMid == GameConfig.selfPlayerData.Mid) {
				selfUserView.roomChatUInfoView.showTalk(chatHisData.content, chatHisData.id, GameConfig.selfPlayerData.Sex);
				if (roomExchangeView != null) {
					roomExchangeView.disappear();
				}
			} else {
				rivalUserView.roomChatUInfoView.showTalk(chatHisData.content, chatHisData.id, GameConfig.lastRivalPlayerData.Sex);
			}
		} else if (data.Data1 == GameConfig.EXCHANGE_TYPE.EXPRESS) {
			if (chatHisData.useMid == GameConfig.selfPlayerData.Mid) {
				selfUserView.roomChatUInfoView.showExpress(chatHisData.content);
				if (roomExchangeView != null) {
					roomExchangeView.disappear();
				}
			} else {
				rivalUserView.roomChatUInfoView.showExpress(chatHisData.content);
			}
		}
	}
	#endregion
}
