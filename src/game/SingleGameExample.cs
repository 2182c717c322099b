/*
 * Runs a single-player level whose rules come from a level table read at gameStart: "pos" sets how
 * many balls must be pocketed, "win" holds chained rule nodes starting at key "000", and "grade"
 * enables star scoring. gameUpdate drives a one-second timer that counts down and checks
 * ball-count rules, while gameBout checks pocketing and shot-count rules after each shot. Both
 * paths end in account, which runs once per game and shows a four-value result; gameDestroy clears
 * the timer and accounting state.
 */
using System.Collections;
using UnityEngine;
using events;
using data;
using math;
using room;
using GameNet.NetWork;

namespace game {
	public partial class SingleGameExample : SingleGame{
		public static int GAME_MODEL = 8;

		private BallView[] ballList;
		private LevelRuleData levelData;
		private NoSortHashTable levelHash;

		private bool isStartTime;
		public int timeTmp;
		private float timeNum;
		private int timeTmpOther;
		
		private int endTime;
		private int endTimeNoChange;
		private bool isAccount;
		private int maxCue;
		private bool hasBoutNum;
		private bool hasTimeNum;
		private bool hasWhiteBall;
		private bool needToTime;

		public SingleGameExample (GameObject msgSender,GlobalConfig globalConfig,GameRoomSocket gameRoomSocket,BallControl ballControl,BilliardCueControl billiardCue,UIControl uiControl)
         	:base(msgSender,globalConfig,gameRoomSocket,ballControl,billiardCue,uiControl) 
        {}



        public override void gameStart() {
			base.gameStart();
			publishUISetting.SceneLoadEnd();
			uiControl.setUIModel(false);
			levelData = globalConfig.singleModeManager.currentLevelData;
			levelHash = levelData.levelHash;
			NGUITools.SetActive(uiControl.levelAim,true);
		}

        private void startTime()
        {
			isStartTime = true;
			timeTmp = 0;
			timeTmpOther = 0;
		}
		
		private void stopTimer() {
			isStartTime = false;
		}


		public override void gameUpdate() {
			base.gameUpdate();
			// A countdown level that runs out of time is settled as a loss; account returns early
			// after its first call, so reaching this every frame afterwards has no further effect.
			if (endTime <= 0 && needToTime) {
				account(2);
			}
			if (isStartTime) {
				onTimer();
	        }
		}
		
		/// <summary>
		/// timeNum collects frame time; when it reaches one second, endTime drops by 1, timeTmp
		/// rises by 1 and timeNum restarts at 0, dropping any excess, e.g. 1.03 s becomes 0.
		/// hasTimeNum is cleared before judgeWin, so a win is settled only in a tick where a
		/// ball-count rule was evaluated.
		/// </summary>
		private void onTimer()
        {
			timeNum += Time.deltaTime;
			if (timeNum >= 1) {
				endTime --;
				timeTmp ++;
				hasTimeNum = false;
				uiControl.TimeTxt.text = NumberHand.secondsToTime((endTime <= 0 ? 0 : endTime),true);
				timeTmpOther = timeTmp;
				if (endTime <= 0 && needToTime) {
					stopTimer();
				}
				if (judgeWin() && hasTimeNum) {
					account(1,true);
				}
				timeNum = 0;
			}
		}

		public override void gameBout() {
			base.gameBout();
			hasBoutNum = false;
			//以下为添加新的判断方法时改
			punishJudgeDetails();
			// Remaining shots are maxCue minus rodTimes, floored at 0, e.g. a limit of 10 after 4
			// shots shows "X 6"; maxCue of 0 or less shows "---".
			uiControl.cueLabel.text = maxCue > 0 ? "X "+(maxCue - GameStateControl.rodTimes > 0 ? (maxCue - GameStateControl.rodTimes) : 0) : "---";
			//以上为添加新的判断方法时改
			NoSortHashTable posHash = null;
			if (levelHash.ContainsKey("pos")) {//判断是不是需要全进球
				posHash = (NoSortHashTable)levelHash["pos"];
				// With hasWhiteBall set, one fewer ball is needed, e.g. six "pos" entries need
				// five; otherwise a met shot-count fail rule loses.
				if (GameConfig.pocketBalls.Count >= (hasWhiteBall ? posHash.Count - 1 : posHash.Count)) {
					account(2,true);
				}
				else if (judgeFail() && hasBoutNum) {
					account(1);
				}
			}
		}

		private void account(int starKind,bool isWin = false) {
			// isAccount makes settlement happen once: later calls from the timer, gameUpdate or
			// gameBout return at once until gameDestroy clears it.
			if (isAccount) return;
			isAccount = true;
			stopTimer();
			publishUISetting.warnDlgShow(false);
			int[] arr = createBoutAccount(starKind, isWin);
			uiControl.showSingleAccount(arr);
		}

		private int[] createBoutAccount(int starKind,bool isWin = false) {
			int[] arr = new int[4];
			NoSortHashTable hash = null;
			int starNum = 0;
			if (isWin && levelHash.ContainsKey("grade")) {
				starNum = numStarJudgeDetails(starKind);
			}
			arr[0] = isWin ? 1 : 0;	//结束位置
			// Milliseconds include the unfinished second, e.g. 12 whole seconds plus 0.5 s gives
			// 12500; the value is 0 until the first whole second has passed.
			arr[1] = (int)(timeTmpOther <= 0 ? 0 : (timeTmpOther + timeNum) * 1000);	//总时间(毫秒)
			// Shot count is at least 1 and at most maxCue when the level has a limit, e.g. 7 shots
			// against a limit of 5 gives 5.
			arr[2] = GameStateControl.rodTimes == 0 ? 1 : (maxCue > 0 && GameStateControl.rodTimes >= maxCue ? maxCue : GameStateControl.rodTimes);	//总回合
			arr[3] = starNum;	//星级
			globalConfig.singleModeManager.setCurLevelStar(starNum);
			return arr;
		}

		private bool judgeWin() {
			NoSortHashTable hash = null;
			bool flage = false;
			//以下为添加新的判断方法时改
			if(levelHash.ContainsKey("win")) {
				hash = (NoSortHashTable)levelHash["win"];
				flage = winJudgeDetails(hash, "000", 1);	//特殊使用
			}
			//以上为添加新的判断方法时改
			return flage;
		}
		
		private bool judgeFail() {
			NoSortHashTable hash = null;
			bool flage = false;
			//以下为添加新的判断方法时改
			if(levelHash.ContainsKey("win")) {
				hash = (NoSortHashTable)levelHash["win"];
				flage = failJudgeDetails(hash, "000", -1);	//特殊使用
			}
			//以上为添加新的判断方法时改
			return flage;
		}

		public override void gameDestroy() {
			isAccount = false;
			ballList = null;
			levelData = null;
			levelHash = null;

			isStartTime = false;
			timeTmp = 0;
			timeTmpOther = 0;
			timeNum = 0;
			
			endTime = 0;
			isAccount = false;
			needToTime = false;
			
			base.gameDestroy();
		}

		/// <summary>
		/// Evaluates the node at key, then recursively the node it links to; a missing key gives
		/// false and linkId "0" ends the chain with linkFlage true. Only rule id 1, the shot count,
		/// is tested, and it sets hasBoutNum; any other id counts as matching judge. relation 1
		/// joins by AND and any other value by OR, so an OR node at the chain end is true whatever
		/// its own test gives.
		/// </summary>
		private bool failJudgeDetails(NoSortHashTable hash,string key,int judge) {
			if (!hash.ContainsKey(key)) return false;
			WinBaseRuleData iWinBaseRuleData = (WinBaseRuleData)hash[key];
			string linkId = iWinBaseRuleData.linkId;
			int relation = iWinBaseRuleData.relation;
			int winFlage = 0;
			bool linkFlage = false;
			if(linkId != "0") {
				linkFlage = failJudgeDetails(hash, linkId,judge);
			}else {
				linkFlage = true;
			}

			switch (iWinBaseRuleData.id) {		//判断子类
				//以下为添加新的判断方法时改
				case 1:
					PoleWinRuleData poleWinData = iWinBaseRuleData as PoleWinRuleData;		//杆数判断
					winFlage = poleWinData.judgeWin(GameStateControl.rodTimes);
					hasBoutNum = true;
					break;
				//以上为添加新的判断方法时改
				default:
					winFlage = judge;
					break;
			}
			bool flage = false;
			flage = winFlage == judge ? true : false;
			bool result = false;
			if (relation == 1) {
				result = flage && linkFlage;
			}else {
				result = flage || linkFlage;
			}
			return result;
		}
		
		/// <summary>
		/// Mirrors failJudgeDetails for win rules: only rule id 3, the pocketed-ball count, is
		/// tested, and it sets hasTimeNum.
		/// </summary>
		private bool winJudgeDetails(NoSortHashTable hash,string key,int judge) {
			if (!hash.ContainsKey(key)) return false;
			WinBaseRuleData iWinBaseRuleData = (WinBaseRuleData)hash[key];
			string linkId = iWinBaseRuleData.linkId;
			int relation = iWinBaseRuleData.relation;
			int winFlage = 0;
			bool linkFlage = false;
			if(linkId != "0") {
				linkFlage = winJudgeDetails(hash, linkId,judge);
			}else {
				linkFlage = true;				//不需要的与or都为空的情况下
			}
			
			switch (iWinBaseRuleData.id) {		//判断子类
				//以下为添加新的判断方法时改
				case 3:
					EnterWinRuleData enterBallWinData = iWinBaseRuleData as EnterWinRuleData;		//进球数判断
					winFlage = enterBallWinData.judgeWin(GameConfig.pocketBalls);
					hasTimeNum = true;
					break;
			//以上为添加新的判断方法时改
			default:
				winFlage = judge;
				break;
			}
			bool flage = false;
			flage = winFlage == judge ? true : false;
			if (relation == 1) {
				return flage && linkFlage;
			}else {
				return flage || linkFlage;
			}
		}



		public void shouLevelMission() {
			publishUISetting.warnDlgShow(true,(string)levelHash["goaldesc"]);
		}

		private void exitGame() {
			msgSender.SendMessage("goBackHall");
		}
	}


}
