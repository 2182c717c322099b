/*
 * Runs a numbered sequence of tip dialogs on top of SingleGame: gameStart resets the step counter
 * and opens the first tip, and each tip registers gotoStep as its callback. The table holds one
 * placed ball and is rebuilt once balls 1, 8 and 15 are all pocketed. gameUpdate reads ballList,
 * so gameInit must have run first.
 */
using UnityEngine;
using events;
using data;
using math;
using room;
using room.model;
using GameNet.NetWork;

namespace game {
	public class NewHandGame : SingleGame {
		public static int GAME_MODEL = 4;

		BallView[]  ballList;
		int step;
		
		public NewHandGame (GameObject msgSender,GlobalConfig globalConfig,GameRoomSocket gameRoomSocket,BallControl ballControl,BilliardCueControl billiardCue,UIControl uiControl)
			:base(msgSender,globalConfig,gameRoomSocket,ballControl,billiardCue,uiControl) 
		{}
		
		public override void gameStart() {
			base.gameStart();
			publishUISetting.SceneLoadEnd();
			step = 0;
			gotoStep();
			uiControl.setUIModel(true);
		}
		
		public override void gameInit() {
			base.gameInit();
			ballList = ballControl.ballList;
			// Index 0 is skipped; ball 15 is placed at (0,160) and every other ball from 1 up is
			// removed.
			for (int i = 1; i < ballList.Length; i ++) {
				if (i == 15) {
					ballList[i].Ball.position = new Number2D(0,160);
					ballList[i].initBall();
				}
				else {
					ballList[i].removeBallWithPos();
				}
			}
		}
		
		public override void gameUpdate() {
			if (ballList[1].Ball.state == LogicalBall.nSTATE_POCKETED &&
				ballList[8].Ball.state == LogicalBall.nSTATE_POCKETED &&
				ballList[15].Ball.state == LogicalBall.nSTATE_POCKETED) {
				gameInit();
			}
		}

		public override void gameDestroy() {
			base.gameDestroy();
			publishUISetting.newHandTipsShow(false);
		}

		/// <summary>
		/// Step 1 moves the side panels 200 units outward, step 2 slides the right panel back over
		/// 0.3 s, steps 3 and 4 only change the text, and step 5 ends the sequence and returns to
		/// the hall. Tip text is string 301+step, so step 1 shows string 302.
		/// </summary>
		private void gotoStep() {
			step ++;
			if (step == 1) {
				uiControl.leftPanel.transform.localPosition = new Vector3(-200,0,0);
				uiControl.rightPanel.transform.localPosition = new Vector3(200,0,0);
			}
			else if (step == 2) {
				TweenPosition.Begin(uiControl.rightPanel,0.3f,new Vector3(0,0,0));
			}
			else if (step == 3 || step == 4) {

			}
			else {
				globalConfig.curAtPanel = 2;
				publishUISetting.newHandTipsShow(false);
				msgSender.SendMessage("goBackHall");
				return;
			}
			

			publishUISetting.newHandTipsShow(true,LangConfig.getString(301+step),false,gotoStep);
		}

	}
}
