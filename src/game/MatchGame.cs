/*
 * Handles match-mode play on top of OnLineGame. CmdBackEvent lets the base class process each
 * server command first, then routes it by key to a handler that updates the RoomMatchView with
 * round and turn reminders, countdown timers, player info, cue changes or the result screen. The
 * view is taken from the public view in gameStart, so these handlers rely on gameStart having run.
 * A rematch listener registered in gameStart is removed in gameDestroy; when fired, it
 * reinitialises the balls, table and UI.
 */
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;
using room.model;
using data;
using math;



namespace game
{
	public class MatchGame : OnLineGame
	{
		// 比赛PK界面
		private RoomMatchView roomMatchView;
		
		public MatchGame (GameObject msgSender, BallControl ballControl, TableControl tableControl, UIControl uiControl) : base (msgSender, ballControl, tableControl, uiControl)
		{
		}

		public override void gameStart ()
		{
			base.gameStart ();
			
			roomMatchView = roomPublicView as RoomMatchView;

			// Paired with the RemoveListener call in gameDestroy, which uses the same handler
			// method.
			RoomManager.ShareInstance.Message.AddListener (GameConfig.EVENT_OVER_GAME_INIT, new EventMessage<string>.MessageHandler (eventOverGameInit));
		}

		public override void gameSound ()
		{
			base.gameSound ();
		}

		public override void gameInit ()
		{
			base.gameInit ();
		}

		public override void gameUpdate ()
		{
			base.gameUpdate ();
		}

		public override void gameFixedUpdate ()
		{
			base.gameFixedUpdate ();
		}

		public override void hitBall (Number3D forceVec, Number3D hitPointVec, bool forceToBase = false)
		{
			base.hitBall (forceVec, hitPointVec, forceToBase);
		}

		public override void CmdBackEvent (IEventData<CmdServer> data)
		{
			// The base handler runs before the match-specific handling below for every command.
			base.CmdBackEvent (data);
			
			switch (data.EventKey) {
			case CmdServer.Cmd_Back_Game_Begin:
				cmdBackGameBegin (data);
				break;
			
			case CmdServer.Cmd_Back_Distinguish_Ball:
				cmdBackDistinguishBall (data);
				break;
			
			case CmdServer.Cmd_Hit_Ball_Package:
				roomMatchView.pauseTime (false);
				break;
			
			case CmdServer.Cmd_Back_Begin_Hit:
				cmdBackBeginHit (data);
				break;
			
			case CmdServer.Cmd_Back_Hit_Ball:
				cmdBackHitBall (data);
				break;
			
			// Both rival leaving and rival dropping refresh user info with true, while reconnects
			// and the value, base and equipment info commands pass false.
			case CmdServer.Cmd_Back_Rival_Level_Room:
				roomMatchView.setUserInfo (true);
				break;
			
			case CmdServer.Cmd_Back_Rival_Drop_Off:
				roomMatchView.setUserInfo (true);
				break;
			
			case CmdServer.Cmd_Back_Reconnect:
				roomMatchView.setUserInfo (false);
				break;
			
			case CmdServer.Cmd_Real_Multiple:
				roomMatchView.setVSInfo (GameConfig.matchAroundBaseData);
				break;
			
			case CmdServer.Cmd_ReccSucc_Table_info:
				cmdReccSuccTableInfo (data);
				break;
			
			// These three commands fall through to one shared refresh of the user info.
			case CmdServer.Cmd_User_Value_Info:
				// 供器信息
			case CmdServer.Cmd_User_Base_Info:
				// 基本信息
			case CmdServer.Cmd_User_Equip_Info:
				// 装备信息
				roomMatchView.setUserInfo (false);
				break;
			
			case CmdServer.Cmd_Match_Enter_Room:
				cmdMatchEnterRoom (data);
				break;
			
			case CmdServer.Cmd_Match_Game_Over:  
				cmdMatchGameOver (data);
				break;
			
			case CmdServer.Cmd_Match_Change_Turn:
				cmdMatchChangeTurn (data);
				break;
			
			case CmdServer.Cmd_Back_Game_Server_Kick_User:
				// The game over view is destroyed only if one exists.
				if (roomMatchView.gameOverView != null) {
					roomMatchView.gameOverView.gameDestroy ();
				}
				break;


			case CmdServer.Cmd_Back_Change_Cue:
				roomMatchView.refreshMyGoods (true, false);
				break;
			
			case CmdServer.Cmd_Change_Cue:
				// Like the other handlers, this cast assumes the payload type that belongs to the
				// command; a different EventData type throws InvalidCastException.
				EventData<CmdServer, CueGoodsOwned> queueData = (EventData<CmdServer, CueGoodsOwned>)data;
				roomMatchView.refreshMyGoods (false, false);
				UIManager.ShowSystemTips (string.Format ("对手成功切换[FFF000]【{0}】[-]球杆,一大波猛烈的攻击即将来临！", queueData.Data.name), UIManager.SystemTipType.CommonType, 2f);
				break;

			case CmdServer.Cmd_Back_Repair_Cue:
				EventData<CmdServer,RepairCueData> repairCueData = (EventData<CmdServer,RepairCueData>)data;
				// Only a result with succ equal to 1 refreshes the goods and player info and shows
				// the tip; any other value leaves the view unchanged.
				if( repairCueData.Data.succ == 1 )
				{
					roomMatchView.refreshMyGoods (true, false);
					roomMatchView.setUserInfo (false);

					UIManager.ShowSystemTips ("您的球杆修复成功，快用它来战斗吧！", UIManager.SystemTipType.CommonType, 2f);
				}
				break;
			}
		}

		public override void gameBout ()
		{
			base.gameBout ();
		}

		public override void onShotBallClick ()
		{
			base.onShotBallClick ();
		}

		public override void gameDestroy ()
		{
			base.gameDestroy ();
			
			RoomManager.ShareInstance.Message.RemoveListener (GameConfig.EVENT_OVER_GAME_INIT, new EventMessage<string>.MessageHandler (eventOverGameInit));
		}
		
		/// <summary>
		/// 再来一局设置.
		/// </summary>
		/// <param name="data">Data.</param>
		private void eventOverGameInit (IEventData<string> data)
		{
			// Unlike the base gameInit, this runs all three initialisers without resetting
			// GameConfig and without checking what ballControlInit returns.
			ballControl.ballControlInit ();
			tableControl.tableInit ();
			uiControl.uiControlInit ();
		}

		/// <summary>
		/// 服务器通知小局开始.
		/// </summary>
		private void cmdBackGameBegin (IEventData<CmdServer> data)
		{
			roomMatchView.showPlayerBallLib (false);
			EventData<GameConfig.UI_REMINDER, int> eventData = new EventData<GameConfig.UI_REMINDER, int> ();
			eventData.EventKey = GameConfig.UI_REMINDER.ROUND;
			// The round number counts finished games plus one; with 2 own wins and 1 rival win the
			// reminder shows round 4.
			eventData.Data = GameConfig.selfWinTimes + GameConfig.rivalWinTimes + 1;
			roomMatchView.showUIReminder (eventData);
		}

		/// <summary>
		/// 服务器通知分球结果
		/// </summary>
		private void cmdBackDistinguishBall (IEventData<CmdServer> data)
		{
			EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> eventData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> ();
			eventData.EventKey = GameConfig.UI_REMINDER.TIPS;
			// A target of 1 shows the single-ball tip and 2 shows the double-ball tip; any other
			// value shows no tip.
			if (GameConfig.myTargetBall == 1) {
				// 单球
				eventData.Data1 = GameConfig.TIPS.BALL_SINGLE;
				eventData.Data2 = "您打小号球";
				roomMatchView.showUIReminder (eventData);
			} else if (GameConfig.myTargetBall == 2) {
				// 双球
				eventData.Data1 = GameConfig.TIPS.BALL_DOUBLE;
				eventData.Data2 = "您打大号球";
				roomMatchView.showUIReminder (eventData);
			}
			
			// Any nonzero target, including values other than 1 and 2, shows the player's ball
			// set; zero hides it.
			if (GameConfig.myTargetBall != 0) {
				// 分球后显示默认球
				roomMatchView.showPlayerBallLib (true);
			} else {
				// 未分球也隐藏
				roomMatchView.showPlayerBallLib (false);
			}
		}

		/// <summary>
		/// 服务器击球广播
		/// </summary>
		private void cmdBackHitBall (IEventData<CmdServer> data)
		{
			EventData<CmdServer, RoomBackHitBall> queueData = (EventData<CmdServer, RoomBackHitBall>)data;
			RoomBackHitBall tmp = queueData.Data;
			
			// 当前玩家击球不用重设静态分数
			if (tmp.agreeBeginHit == 1) {
				// An agreeBeginHit of 1 only resumes the timer; any other value resets the power
				// slider instead.
				roomMatchView.pauseTime (false);
			} else {
				roomMatchView.ResetPowerSlider ();
			}
		}
		
		/// <summary>
		/// 服务器通知进入比赛房间
		/// </summary>
		private void cmdMatchEnterRoom (IEventData<CmdServer> data)
		{
			EventData<CmdServer, MatchAroundBaseData, PlayerData> queueData = (EventData<CmdServer, MatchAroundBaseData, PlayerData>)data;
			MatchAroundBaseData tmp = queueData.Data1;
			roomMatchView.setUserInfo (false);
			roomMatchView.setVSInfo (tmp);
		}

		/// <summary>
		/// 服务器通知桌面信息
		/// </summary>
		private void cmdReccSuccTableInfo (IEventData<CmdServer> data)
		{
			EventData<CmdServer, ReSuccBallInfoData> queueData = (EventData<CmdServer, ReSuccBallInfoData>)data;
			ReSuccBallInfoData tmp = queueData.Data;
			
			// 删除相关
			roomMatchView.ResetPowerSlider ();
			// Unlike the turn-change and break handlers, this takes the turn and lost hit time
			// from the reconnect payload instead of GameConfig.curTurn and 0.
			roomMatchView.setLeftTime (tmp.myTurn, tmp.loseHitTime, GameConfig.hitTime, GameConfig.selfTotalLeftTime, GameConfig.rivalTotalLeftTime, true);
		}
	
		/// <summary>
		/// 服务器广播比赛结束
		/// </summary>
		private void cmdMatchGameOver (IEventData<CmdServer> data)
		{
			EventData<CmdServer, MatchEndGameOverData> queueData = (EventData<CmdServer, MatchEndGameOverData>)data;
			MatchEndGameOverData result = queueData.Data;
			roomMatchView.gameOverModel (result);
			roomMatchView.onShowMyGoods (false);
		}
	
		/// <summary>
		/// 服务器通知比赛换手
		/// </summary>
		private void cmdMatchChangeTurn (IEventData<CmdServer> data)
		{
			EventData<CmdServer, MatchChangTurnData> queueData = (EventData<CmdServer, MatchChangTurnData>)data;
			MatchChangTurnData broadTurnData = queueData.Data;

			// The reminder uses the new turn from the payload, while setLeftTime reads
			// GameConfig.curTurn with a lost time of 0 and false as its last flag.
			changeHitReminder (broadTurnData);
			roomMatchView.setLeftTime (GameConfig.curTurn, 0, GameConfig.hitTime, GameConfig.selfTotalLeftTime, GameConfig.rivalTotalLeftTime, false);

			roomMatchView.resetAimPoint ();
		}
		
		/// <summary>
		/// 服务器广播开球
		/// </summary>
		private void cmdBackBeginHit (IEventData<CmdServer> data)
		{
			EventData<CmdServer, RoomBroadcastHit> queueData = (EventData<CmdServer, RoomBroadcastHit>)data;
			RoomBroadcastHit broadHit = queueData.Data;
			
			// Passes true as the last flag, where the turn-change handler passes false.
			roomMatchView.setLeftTime (GameConfig.curTurn, 0, GameConfig.hitTime, GameConfig.selfTotalLeftTime, GameConfig.rivalTotalLeftTime, true);
			roomMatchView.setBackBtn (true); // 开球才显示倒退按钮
			EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> reminderData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> ();
			reminderData.EventKey = GameConfig.UI_REMINDER.TIPS;
			// A selfHit of exactly 1 means this player breaks; every other value is treated as the
			// rival breaking.
			reminderData.Data1 = broadHit.selfHit == 1 ? GameConfig.TIPS.SELF_HIT : GameConfig.TIPS.RIVAL_HIT;
			reminderData.Data2 = broadHit.selfHit == 1 ? "由您开球" : "对方开球";
			roomMatchView.showUIReminder (reminderData);
		}
	
		/// <summary>
		/// 显示击球提示信息
		/// </summary>
		private void changeHitReminder (MatchChangTurnData broadTurnData)
		{
			// 没犯规，没得球
			if (GameConfig.foulType == 0) {
				// 单击球和双击球
				if ((broadTurnData.turn == 1 && GameConfig.comboNum == 0) || (broadTurnData.turn != 1 && GameConfig.comboNumRival == 0)) {
					// With no foul, the plain turn-change tip appears only when the side taking
					// the turn (turn 1 is self) has a zero combo. Otherwise that side's combo
					// count is shown instead; for example, turn 1 with comboNum 3 shows a combo of
					// 3.
					EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> eventData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> ();
					eventData.EventKey = GameConfig.UI_REMINDER.TIPS;
				
					if (broadTurnData.turn == 1) {
						eventData.Data1 = GameConfig.TIPS.SELF_TURN;
						eventData.Data2 = "换您击球";
					} else {
						eventData.Data1 = GameConfig.TIPS.RIVAL_TURN;
						eventData.Data2 = "换对方击球";
					}
					roomMatchView.showUIReminder (eventData);
				} else {
					// 连击信息
					EventData<GameConfig.UI_REMINDER, int> eventData = new EventData<GameConfig.UI_REMINDER, int> ();
					eventData.EventKey = GameConfig.UI_REMINDER.COMBO;
					eventData.Data = broadTurnData.turn == 1 ? GameConfig.comboNum : GameConfig.comboNumRival;

					roomMatchView.showUIReminder (eventData);
				}
			} else {
				// On a foul, the tip follows GameConfig.curTurn rather than the payload's turn.
				// When it is 1 and foulType is not 7, the player gets the free-shot tip; with
				// foulType 7 nothing is shown.
				GameConfig.TIPS tips = GameConfig.TIPS.ENTER_EIGHT;
				string desc = string.Empty;
				if (GameConfig.curTurn == 1) {
					if (GameConfig.foulType != 7) {
						tips = GameConfig.TIPS.ENTER_EIGHT;
						desc = "您获得自由击球";
					}
				} else {
					// foulType 3, and any value not listed, leaves desc empty, so no tip and no
					// foul sound follow; 7 shows only when curTurn differs from lastTurn.
					switch (GameConfig.foulType) {
					case 1:
						// 我方没击球
						tips = GameConfig.TIPS.BEYOND_TIME;
						desc = "犯规！击球超时";
						break;
					case 2:
						// 我方没击到球
						tips = GameConfig.TIPS.DEFAULT;
						desc = "犯规！没有碰触任何球";
						break;
					case 4:
						tips = GameConfig.TIPS.DEFAULT;
						desc = "首碰不是目标球";
						break;
					case 5:
						tips = GameConfig.TIPS.DEFAULT;
						desc = "无球碰边";
						break;
					case 6: // 白球落袋
						tips = GameConfig.TIPS.ENTER_ZERO;
						desc = "母球落袋";
						break;
					case 7: // 8落袋
						if (GameConfig.curTurn != GameConfig.lastTurn) {
							tips = GameConfig.TIPS.ENTER_EIGHT;
							desc = "黑8落袋";
						}
						break;
					}
				}
				
				// The foul sound is broadcast only together with a shown tip, and carries foulType
				// in its play data.
				if (!string.IsNullOrEmpty (desc)) {
					EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> eventData = new EventData<GameConfig.UI_REMINDER, GameConfig.TIPS, string> ();
					eventData.EventKey = GameConfig.UI_REMINDER.TIPS;
					eventData.Data1 = tips;
					eventData.Data2 = desc;
					roomMatchView.showUIReminder (eventData);
					RoomManager.ShareInstance.BoardcastSoundEffect (GameConfig.GAME_SOUND.FOUL, new SoundPlayData ().Init (1, 1f, 0, 0.0f, GameConfig.foulType));
				}
			}
			
			//显示使用物品： 如不打球，使用改变力度道具后。杆准会被使用成球杆
			
			if (broadTurnData.cueLeftUse == 0)
			{
				// Runs after either branch whenever the payload reports cueLeftUse of 0.
				UIManager.ShowSystemTips (string.Format ("当前球杆耐久度已为0，已切换成[FFF000]【杆准球杆】[-]！", GameConfig.selfPlayerData.myGoodsData.getDefaultCue.name), UIManager.SystemTipType.CommonType, 2f);
			}
		}
	}
}
