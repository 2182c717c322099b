/*
 * Online game mode that toggles the private-room face on the UI. gameInit first hides it, then
 * shows it for the current room index only when there is no rival yet and the current model is
 * private mode 2. getGameOver shows it again after the base handling in private mode and clears
 * GameStateControl.isOnLineGame, and a successful reconnect hides it.
 */
using UnityEngine;
using events;
using data;
using math;

namespace game {
	public class PrivateRoomGame : OnLineGame {
		public static int GAME_PRIVATE_MODE = 2;
		
		public PrivateRoomGame (GameObject msgSender,GlobalConfig globalConfig,GameNet.NetWork.GameRoomSocket gameRoomSocket,BallControl ballControl,BilliardCueControl billiardCue,UIControl uiControl)
			:base (msgSender,globalConfig,gameRoomSocket,ballControl,billiardCue,uiControl)
		{

		}

		public override void gameInit ()
		{
			base.gameInit ();
			uiControl.showPrivateFace(false, 0);
			if (GameConfig.rivalData == null && globalConfig.curGameModel == GAME_PRIVATE_MODE) {
				uiControl.showPrivateFace(true, globalConfig.curRoomIndex);
			}
		}

		override public void getGameOver(int winerId, int dizhu, int [,] arr, int sharBigNum)
        {
			base.getGameOver (winerId, dizhu, arr, sharBigNum);
			if (globalConfig.curGameModel == GAME_PRIVATE_MODE) {
				uiControl.showPrivateFace(true, globalConfig.curRoomIndex);
			}
			GameStateControl.isOnLineGame = false;
		}	

		override public void getBackReconnectSucc(int gameLevel, int roomId, int curHitTime, int colorId, int realCombo, int ballsnumFold, int selfWinTimes, int valus, int time, int hasRival, string info, int realComboRival, int ballsnumFoldRival, int rivalWinTimes,int rivalTime)
		{
			base.getBackReconnectSucc (gameLevel, roomId, curHitTime, colorId, realCombo, ballsnumFold, selfWinTimes, valus, time, hasRival, info, realComboRival, ballsnumFoldRival, rivalWinTimes, rivalTime);
			uiControl.showPrivateFace (false, globalConfig.curRoomIndex);
		}
	}

}
