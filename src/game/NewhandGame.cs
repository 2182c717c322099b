/*
 * Runs the guided tutorial mode. gameInit trims the room UI and places the tutorial balls.
 * gameUpdate then advances the RoomNewhandView step from the cue's z rotation and, at step 9, from
 * the cue ball's distance to a target area. A shot moves the view to step 6 in hitBall, and
 * gameBout only moves it to step 7. The "new_hand_free_move" UI event resets the layout; it is
 * registered in gameInit and removed in gameDestroy.
 */
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;
using room.model;
using data;
using math;


namespace game
{
	public class NewhandGame : Game
	{
		// 球杆
		private Transform billiardCueTran;
		// 新手界面
		private RoomNewhandView roomNewhandView;
		public NewhandGame (GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl) :  base (msgSender, ballControl, tableControl, uiControl)
		{

		}
		public override void gameStart ()
		{
			base.gameStart ();

			billiardCueTran  = tableControl.billiardCue.gameObject.transform;
			roomNewhandView = uiControl.roomBaseGameView as RoomNewhandView;

		}
		
		public override void gameInit ()
		{
			base.gameInit ();

			NGUITools.SetActive (roomNewhandView.myGoodsBtn, false);
			ballControl.ballControlNewHandInit ();
			GameConfig.freePutWhiteBall = 0;
			tableControl.setBilliardCuePos (new Vector3 (0, 0, 0));
			
			// 只使用左侧UI
			TweenPosition.Begin (roomNewhandView.leftPanel, 0.1f, new Vector3 (-200, 0, 0));
			TweenPosition.Begin (roomNewhandView.rightPanel, 0.1f, new Vector3 (1331, -40, 0));
			
			NGUITools.SetActive (roomNewhandView.roSelectBtn, false);
			NGUITools.SetActive (roomNewhandView.bigRoSelectBtn, false);
			NGUITools.SetActive (roomNewhandView.bigRoAimPoint, false);
			UIManager.RegistListener ("new_hand_free_move", SetFreeMove);
		}

		public override void gameUpdate ()
		{
			base.gameUpdate ();

			// eulerAngles.z lies in 0 to 360, so the 340 to 350 window is the same as -20 to -10
			// degrees. The else-if chain allows at most one step change per frame.
			float cueRotateZ = billiardCueTran.localRotation.eulerAngles.z;
			if (roomNewhandView.CurrentStep == RoomNewhandView.STEP.Step_1 && cueRotateZ > 340 && cueRotateZ < 350) {
				roomNewhandView.SetStep (RoomNewhandView.STEP.Step_2);
			}else if (roomNewhandView.CurrentStep == RoomNewhandView.STEP.Step_2 && cueRotateZ > 5 && cueRotateZ < 15) {
				roomNewhandView.SetStep (RoomNewhandView.STEP.Step_3);
				// 设置白球的目标位置
				ballControl.SetBallPosition (ballControl.ballList [1], new Number2D (275, -125));
			}else if (roomNewhandView.CurrentStep == RoomNewhandView.STEP.Step_3 
				&& CueEngine.aimBall != null 
				&& cueRotateZ >= 344 && cueRotateZ <= 345) {
				roomNewhandView.SetStep (RoomNewhandView.STEP.Step_4);
			} else if (roomNewhandView.CurrentStep == RoomNewhandView.STEP.Step_4 
				&& CueEngine.aimBall != null 
				&& cueRotateZ >= 345.2f && cueRotateZ <= 345.8f) {
				roomNewhandView.SetStep (RoomNewhandView.STEP.Step_5);
				// Step 4 needs the tighter 345.2 to 345.8 window, and reaching step 5 turns off
				// cue control until onShotBallClick turns it back on.
				tableControl.billiardCue.enabled = false;
			}
			
			if (roomNewhandView.CurrentStep == RoomNewhandView.STEP.Step_9) {
				ballControl.ballList [1].setEnabledShootBall (true);
				
				Vector2 cueball2DPos = ballControl.ballList [0].transform.position;
				Vector2 target2DPos = roomNewhandView.targetArea.transform.position;
				
				// Once the cue ball's world position is within 30 units of the target area, free
				// placement ends and the tutorial moves to step 10.
				if (Vector2.Distance (cueball2DPos, target2DPos) <= 30f) {
					GameConfig.freePutWhiteBall = 0;
					roomNewhandView.SetStep (RoomNewhandView.STEP.Step_10);	
				}
			} else {
				// Outside step 9, ball 1 accepts shooting only while no aim ball is set.
				ballControl.ballList [1].setEnabledShootBall (CueEngine.aimBall == null);
			}
			
		}

		public override void gameFixedUpdate ()
		{
			base.gameFixedUpdate ();
		}

		public override void onShotBallClick ()
		{
			// isShutBall limits the tutorial to one shot at a time; gameBout here does not clear
			// it, so within this class only SetFreeMove allows the next shot.
			if (GameConfig.isShutBall == false) {
				tableControl.billiardCue.enabled = true;
				tableControl.showBilliardCue (true, false);
				tableControl.cueShotBall (roomNewhandView.getChangPower (-1f));
				GameConfig.isShutBall = true;
				GameConfig.freePutWhiteBall = 0;
			}
		}
		
		public override void hitBall (Number3D forceVec, Number3D hitPointVec, bool forceToBase = false)
		{
			// forceToBase is always passed on as false.
			base.hitBall (forceVec, hitPointVec, false);

			if (roomNewhandView != null && roomNewhandView.CurrentStep < RoomNewhandView.STEP.Step_6) {
				roomNewhandView.SetStep (RoomNewhandView.STEP.Step_6);
			}
		}

		public override void gameBout ()
		{
			// Overrides the base without calling it, so pocket handling, combo counting, cue
			// restore and setDataAfterAllSleep are skipped; only the step advances.
			if (roomNewhandView.CurrentStep < RoomNewhandView.STEP.Step_7) {
				roomNewhandView.SetStep (RoomNewhandView.STEP.Step_7);
			}
		}

		/// <summary>
		/// 重设任运动
		/// </summary>
		/// <param name="e">E.</param>
		private void SetFreeMove (IEventData<string> e)
		{
			// Restores the practice layout. The cue ball and ball 1 go back through resetBallPos
			// and balls 2 to 5 are set in a column at x -30. Pocketed balls are then cleared and
			// free placement is set to 2.
			ballControl.resetBallPos (ballControl.cueBallClass, Config.WHITE_POS);
			ballControl.resetBallPos (ballControl.ballList [1], new Number2D (275, -125));
			ballControl.SetBallPosition (ballControl.ballList [2], new Number2D (-30, 40));
			ballControl.SetBallPosition (ballControl.ballList [3], new Number2D (-30, -80));
			ballControl.SetBallPosition (ballControl.ballList [4], new Number2D (-30, -40));
			ballControl.SetBallPosition (ballControl.ballList [5], new Number2D (-30, 0));
			
			GameConfig.isShutBall = false;
			
			roomNewhandView.resetAimPoint ();
			tableControl.showBilliardCue (true, false);
			tableControl.setBilliardCuePos (Vector3.zero);
			ballControl.whiteBallView.freePutIcon.SetActive (true);
			GameConfig.pocketBalls.Clear ();
			GameConfig.freePutWhiteBall = 2;
		}

		public override void gameDestroy ()
		{
			base.gameDestroy ();

			roomNewhandView = null;
			UIManager.RemoveListener ("new_hand_free_move", SetFreeMove);
		}

		public override void gameSound ()
		{
			// Plays the room music at 0.3 instead of calling the base, which uses 0.6.
			SoundEffect.PlayRoomMusic (0.3f);
		}
	}
}
