/*
 * Game mode on top of SingleGame that adds two rules: each update locks the last-step button while
 * balls roll or before the first hit (curHitTime below 1), and after a bout in which 15 or more
 * balls are in pocketBalls the table is rebuilt with gameInit.
 */
using UnityEngine;
using events;
using data;
using math;
using room;
using GameNet.NetWork;

namespace game{
	public class FreeShotGame:SingleGame
	{
		public static int GAME_MODEL=5;

		public FreeShotGame (GameObject msgSender,GlobalConfig globalConfig,GameRoomSocket gameRoomSocket,BallControl ballControl,BilliardCueControl billiardCue,UIControl uiControl):base(msgSender,globalConfig,gameRoomSocket,ballControl,billiardCue,uiControl)
		{

		}

		public override void gameStart()
		{
			base.gameStart();

		}

		public override void gameInit()
		{
			base.gameInit();
		}
		
		public override void gameUpdate()
		{
			base.gameUpdate();
			if (GameStateControl.isBallRolling || GameConfig.curHitTime < 1) {
				uiControl.lastStepBtn.isUnClick=true;
			}
			else {
				uiControl.lastStepBtn.isUnClick=false;
			}
		}

		public override void gameBout() {
			base.gameBout();
			if (GameConfig.pocketBalls.Count >= 15) {
				gameInit();
			}
		}

	}
}
