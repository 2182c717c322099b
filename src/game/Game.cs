/*
 * Runs one billiards session for its subclasses, sharing state mostly through static GameConfig
 * and Table fields. gameStart sets up the 16-ball table data and gives the ball list to the table,
 * and gameInit resets GameConfig. hitBall loads the guide ball and sets GameConfig.isBallRolling,
 * which makes gameFixedUpdate step the physics in fixed slices until the balls stop. Half a second
 * later gameBout settles the shot and restores the cue. gameUpdate turns a released touch into
 * onShotBallClick, which subclasses fill in.
 */
using System.Collections;
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;
using room.model;
using data;
using math;

namespace game
{
	public class Game
	{
		protected GameObject msgSender = null;
		protected BallControl ballControl;
		protected TableControl tableControl;
		protected UIControl uiControl;
		protected WhiteBallView whiteBallClass;
		/// <summary>
		/// Defaults to Money; only the first constructor overwrites it from GameConfig.gamePlace.
		/// </summary>
		protected GameType gameType = GameType.Money;
		protected RoomPublicView roomPublicView = null;

		public Game (GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl)
		{
			this.msgSender = msgSender;
			this.ballControl = ballControl;
			this.uiControl = uiControl;
			this.tableControl = tableControl;
			
			gameType = GameConfig.gamePlace.PlaceType;
			whiteBallClass = this.ballControl.whiteBallView;
		}

		// The older client's modes (game/NewHandGame.2.cs, FreeShotGame, SingleGameExample,
		// PrivateRoomGame) are made with its hall config and room socket.
		protected GlobalConfig globalConfig;
		protected PublishUISetting publishUISetting;

		/// <summary>
		/// Sets only the sender, config, publish settings, ball and UI controls; tableControl and
		/// whiteBallClass stay null and gameType keeps its Money default.
		/// </summary>
		public Game (GameObject msgSender, GlobalConfig globalConfig, GameNet.NetWork.GameRoomSocket gameRoomSocket, BallControl ballControl, BilliardCueControl billiardCue, UIControl uiControl)
		{
			this.msgSender = msgSender;
			this.globalConfig = globalConfig;
			this.publishUISetting = globalConfig.publishUISetting;
			this.ballControl = ballControl;
			this.uiControl = uiControl;
		}

		/// <summary>
		/// 球列表数据初始化
		/// </summary>
		public virtual void ballListInit ()
		{
			// gameStart calls this before ballControl.initBall, so the ball count and rack tables
			// are already switched when the balls are built.
			Table.BALLS_COUNT = 16;
			Table.BALLS_ARRAY = Table.BALLS_ARRAY_ONLINE;
			Table.TRIANGLE_MATRIX = Table.TRIANGLE_MATRIX_ONLINE;
		}

		/// <summary>
		/// 游戏开始
		/// </summary>
		public virtual void gameStart ()
		{
			roomPublicView = uiControl.getPubView;
			ballListInit ();
			ballControl.initBall ();
			tableControl.setBallList (ballControl.ballList);
			gameSound ();
		}

		/// <summary>
		/// 游戏bgm
		/// </summary>
		public virtual void gameSound ()
		{
			SoundEffect.PlayRoomMusic (0.6f);
		}

		/// <summary>
		/// 游戏初始化
		/// </summary>
		public virtual void gameInit ()
		{
			GameConfig.rest ();
			if (!ballControl.ballControlInit ()) {
				tableControl.tableInit ();
				uiControl.uiControlInit ();
			}
		}

		/// <summary>
		/// 游戏更新
		/// </summary>
		public virtual void gameUpdate ()
		{
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					// A shot fires only when the first touch is released, the power slider is
					// above zero and curTurn is 1 or -1; the base onShotBallClick does nothing.
					if (uiControl.getPubView.powbar.sliderValue > 0) {
						if (GameConfig.curTurn == 1 || GameConfig.curTurn == -1) {
							// 击打白球
							onShotBallClick ();
						}
					}
				}
			}
		}

		private double deltaTime = 0.0;
		/// <summary>
		/// 游戏固定更新
		/// </summary>
		public virtual void gameFixedUpdate ()
		{
			if (GameConfig.isBallRolling) {
				deltaTime += Time.deltaTime;
				// Runs one collision step for each whole ENGINE_CYCLE_TIME held. For example, with
				// 0.05 s held and a 0.02 s cycle it steps twice and keeps 0.01 s for the next
				// frame. A remainder exactly equal to the cycle waits a frame because the test is
				// strictly greater than zero.
				while (deltaTime - GameConfig.ENGINE_CYCLE_TIME > 0) {
					GameConfig.isBallRolling = ballControl.ballCollision ();
					deltaTime -= GameConfig.ENGINE_CYCLE_TIME;
				}
				
				if (!GameConfig.isBallRolling) {
					deltaTime = 0.0;
					// Game is a plain class, so the delayed gameBout runs as a coroutine hosted on
					// ballControl.
					ballControl.StartCoroutine (waitDoGameBout ());
				}
			}
		}
		
		IEnumerator waitDoGameBout ()
		{
			yield return new WaitForSeconds (0.5f);
			
			gameBout ();
		}

		/// <summary>
		/// 一杆结束
		/// </summary>
		public virtual void gameBout ()
		{
			bool needResetFreeMove = false;
			
			GameConfig.isShutBall = false;
			// 白球落袋
			if (GameConfig.curPocketBalls.Contains (0)) { // BALL_VALUE.WHITE
				// A pocketed cue ball (value 0) goes back to the entry spot, sets free placement
				// to 2 and clears both combo counters. Offline, it also leads to the foul sound
				// once the cue and ball data are restored below.
				ballControl.resetBallPos (ballControl.cueBallClass, Config.WHITE_POS_ENTER);
				GameConfig.freePutWhiteBall = 2;
				GameConfig.comboNum = GameConfig.comboNumRival = 0;
				needResetFreeMove = true;
	
			} else if (GameConfig.curPocketBalls.Count <= 0 || GameConfig.curPocketBalls.Contains (8)) {
				// 无球落袋或	8落袋，清除连击数
				GameConfig.comboNum = GameConfig.comboNumRival = 0;
			} else {
				// 每击打一次球，处理击打连击数
				if (!GameConfig.isOnLineGame) {
					// Offline only, each shot that pockets at least one ball, with neither the cue
					// ball nor the 8 among them, adds one to the combo and shows the new count.
					GameConfig.comboNum++;
					EventData<GameConfig.UI_REMINDER,int> data = new EventData<GameConfig.UI_REMINDER, int> ();
					data.EventKey = GameConfig.UI_REMINDER.COMBO;
					data.Data = GameConfig.comboNum;
					uiControl.getPubView.showUIReminder (data);
				}
			}
			uiControl.getPubView.resetAimPoint ();
			// 恢复控杆
			tableControl.showBilliardCue (true, false);
			
			ballControl.setDataAfterAllSleep ();
			
			if (needResetFreeMove && !GameConfig.isOnLineGame) {
				RoomManager.ShareInstance.BoardcastSoundEffect (GameConfig.GAME_SOUND.FOUL);
				
				needResetFreeMove = false;
			}
		}
	
		/// <summary>
		/// 游戏结束
		/// </summary>
		public virtual void gameOver ()
		{
			SoundEffect instance = SoundEffect.Instance;
			if (instance != null && instance.SndCountDownEffect != null) {
				instance.StopSoundEffect (instance.SndCountDownEffect);
			}
		}
	
		/// <summary>
		/// 重新开始
		/// </summary>
		public virtual void gamePlayAgain ()
		{
		}
	
		/// <summary>
		/// 游戏销毁
		/// </summary>
		public virtual void gameDestroy ()
		{
		
		}

		/// <summary>
		/// 单局击打一杆
		/// </summary>
		public virtual void hitBall (Number3D forceVec, Number3D hitPointVec, bool forceToBase = false)
		{
			DebugUtils.Log ("BEFORE hitBall forceVec.x=" + forceVec.x + " y=" + forceVec.y + " wx=" + hitPointVec.x + " wy=" + hitPointVec.y + " wz=" + hitPointVec.z, null);
			
			// Force x and y become the guide ball's velocity and the hit point goes into its w
			// vector; setting isBallRolling next is what starts the stepping in gameFixedUpdate.
			Table.guideBall.velocity.x = forceVec.x;
			Table.guideBall.velocity.y = forceVec.y;
			Table.guideBall.w.x = hitPointVec.x;
			Table.guideBall.w.y = hitPointVec.y;
			Table.guideBall.w.z = hitPointVec.z;

			GameConfig.isBallRolling = true;
			// 隐藏控杆
			tableControl.showBilliardCue (false, false);
			// 重置白球指示随机点位置
			uiControl.getPubView.ResetPowerSlider ();
			ballControl.setDataBeforeMoveing ();
			
			if (!GameConfig.isOnLineGame) {
				GameConfig.curHitTime++;
			}

			RoomManager.ShareInstance.BoardcastSoundEffect (GameConfig.GAME_SOUND.CUE_BALL_HIT);
		}

		public virtual void onShotBallClick ()
		{
		}
	}
}
