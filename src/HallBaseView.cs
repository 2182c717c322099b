/*
 * Drives the lobby screen: it shows the player's money, tickets, level, title and medal, routes
 * menu buttons to their windows, and turns a play request into a room-assignment or match-entry
 * request to the server. Start caches the app and UI singletons, draws the labels, registers UI
 * and socket listeners, checks bankruptcy, update and task state, reports online status and sets
 * up the newcomer guide, while OnDestroy removes the listeners. UI events and socket replies each
 * go to one handler that switches on the event key. Asset refreshes update the player data and
 * broadcast update_player_info, which loops back into SetContext to redraw.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using data;
using Elvevex.Net;

public class HallBaseView : MonoBehaviour
{
	public AnimationOrder OrderBar;
	public UIPhoto headSprite;
	public UILabel lbMoney;
	public UILabel lbTickets;
	public UILabel lbName;
	public UILabel lbLevel;
	public UILabel lbPointTitle;
	public UISprite medalSp;
	public GameObject ChipsTag;
	public GameObject exchangeTaskTag;
	public GameObject taskTag;
	
	//旋转光闪烁
	public GameObject ObjLight1;
	private UIRotation lightRo;
	public GameObject ObjLight3;
	
	/// <summary>
	/// Starts at -1 until a current_select_game event stores a room id.
	/// </summary>
	private int currentSelectRoom = -1;
	
	/// <summary>
	/// Cached in Start; the handlers and SetContext read them, so they depend on Start having run
	/// first.
	/// </summary>
	private AppController app;
	private UIManager ui;
	
	void Start ()
	{
		app = AppController.Instance;
		ui = UIManager.Instance;
		
		SoundEffect.PlayHallMusic ();
		SetContext ();
		addEvent();
		checkStatus ();
		// Reports this player as online once on entry; Update repeats the report periodically.
		SocketManager.Instance.Sender.sendGameOnline (AppController.Instance.Player.Mid);
		aboutNewHand ();
		
		// The rotating light starts hidden and still; onFlashObject turns it on at the end of each
		// flash cycle.
		ObjLight1.SetActive (false);
		lightRo = ObjLight1.GetComponent <UIRotation>();
		lightRo.enabled = false;
		StartCoroutine (onFlashObject ());
		
		//请求广告条
		if( app.XData.AdLogin ){
			// The ad bar is shown only when AdLogin is set; OnDestroy closes it again.
			ExtendInterface.ShowRecommendBar();
		}
	}
	
	/// <summary>
	/// The quit dialog opens only when Escape is pressed, the quit view is not already current, and
	/// GetBack did not handle the press. The timers count frames: at 60 frames per second, 5000
	/// frames is about 83 seconds and 60 frames about one second, so both intervals change with
	/// frame rate.
	/// </summary>
	void Update ()
	{
		//不能点中返回声明的viewname，否则这里的截获会失效，原因不明
		if (UIManager.Instance.GetCurrentNav () != "QuitGame/QuitGameView" && Input.GetKeyDown (KeyCode.Escape) && !ui.GetBack ()) {
			UIManager.ShowQuitDlg ();
		}
		
		if (Time.frameCount % 5000 == 0) {
			SocketManager.Instance.Sender.sendGameOnline (AppController.Instance.Player.Mid);
		}

		if (Time.frameCount % 60 == 0) {
			updateTagSprite ();
		}
	}
	
	/// <summary>
	/// Loops for the life of the component: it fades ObjLight3 to 0.4 alpha and back twice with the
	/// rotating light hidden, then shows the light reset to zero rotation and spinning, and starts
	/// itself again. The waits add up to 3 seconds per pass, and Unity stops the chain when the
	/// object is destroyed or deactivated.
	/// </summary>
	IEnumerator onFlashObject ()
	{
		Quaternion temp = new Quaternion ();
		
		TweenAlpha.Begin(ObjLight3, 0.5f, 0.4f);		
		yield return new WaitForSeconds (0.5f);
		TweenAlpha.Begin(ObjLight3, 0.5f, 0f);		
		yield return new WaitForSeconds (0.5f);
		
		ObjLight1.SetActive (false);
		lightRo.enabled = false;
		yield return new WaitForSeconds (0.5f);
		
		TweenAlpha.Begin(ObjLight3, 0.5f, 0.4f);
		yield return new WaitForSeconds (0.5f);
		TweenAlpha.Begin(ObjLight3, 0.5f, 0f);		
		yield return new WaitForSeconds (1f);
		
		ObjLight1.SetActive (true);
		// Resetting the angle makes every spin start from the same orientation.
		ObjLight1.transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		lightRo.enabled = true;
		
		StartCoroutine (onFlashObject ());
	}
	
	//删除联机监听
	public void removeEvent ()
	{
		// Mirrors addEvent and is called from OnDestroy; each key and handler pair must match its
		// registration so the lobby stops receiving events once it is gone.
		UIManager.RemoveListener ("update_player_info", onUIUpdateHandler);
		UIManager.RemoveListener ("enter_room_model", onUIUpdateHandler);
		UIManager.RemoveListener ("current_select_game", onUIUpdateHandler);
		UIManager.RemoveListener ("task can get num", onUIUpdateHandler);
		
		SocketManager.RemoveListener (CmdServer.Cmd_Back_Allot_Result, OnServerHandler);
		SocketManager.RemoveListener (CmdServer.Cmd_Back_Game_Login_Result, OnServerHandler);
		SocketManager.RemoveListener (CmdServer.Cmd_Refersh_Assets, OnServerHandler);
		
		SocketManager.RemoveListener (CmdServer.Cmd_Hall_Challenge_Rival, OnServerHandler);
		SocketManager.RemoveListener (CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, OnServerHandler);
		SocketManager.RemoveListener (CmdServer.Cmd_Back_Private_Room_Allocation, OnServerHandler);
	}

	/// <summary>
	/// Redraws every lobby label from the player data and runs again on each update_player_info
	/// event. Besides drawing, it writes the level derived from experience back into the player and
	/// can open the daily sign-in window.
	/// </summary>
	public void SetContext() {
		lbMoney.text = Helper.getNumberStr (app.Player.Money, 6);
		lbTickets.text = app.Player.Ticket.ToString ();
		lbName.text = app.Player.Name;
		
		//等级
		LevelData mLevelData = app.XConfig.LevelSets.GetLevelByExp (app.Player.Exp);
		//读取当前等级到玩家数据
		app.Player.Level = mLevelData.Level;
		lbLevel.text = "Lv." + app.Player.Level.ToString();
		
		lbPointTitle.text = app.XConfig.LevelSets.GetTitleByExpAndPoint(app.Player.Exp, app.Player.Point);
		
		//--------------------------------------------------------------
		//固定设置等级后的称号位置
		float Spacing = 10f;//称号与等级的间隔
		// The title sits 10 units after the level label's width, e.g. label at x 100 with width 60
		// puts it at 170.
		float LevelToTitle = lbLevel.GetSizeX();
		Vector3 lbPointTitlePosition = lbLevel.gameObject.transform.localPosition;
		lbPointTitlePosition.x += LevelToTitle + Spacing;
		Vector3 lbLevelTitlePosition = lbPointTitle.gameObject.transform.localPosition;
		// Only x is copied across, so the title keeps its own y and z.
		lbLevelTitlePosition.x = lbPointTitlePosition.x;
		lbPointTitle.gameObject.transform.localPosition = lbLevelTitlePosition;
		//--------------------------------------------------------------
		
		//挑战徽章
		medalSp.gameObject.SetActive (app.Player.CurTaskMedal != 0);
		if (app.Player.CurTaskMedal != 0) {
			medalSp.spriteName = "award_medal_" + app.Player.CurTaskMedal;
			//更精确的成就徽章大小
			medalSp.MakePixelPerfect();
		}
		
		// 获取头像user-photo
		headSprite.SetPlayer (app.Player);
		
		//登陆界面创建签到
		if (!app.XData.NoSign && !app.XData.IsSign && !app.Player.IsNewer
			&& !GameConfig.isNewhandStartMaster) {
			// NoSign is set before the window is created, so later SetContext calls from update
			// events do not open it again.
			app.XData.NoSign = true;
			SignInView mSignInView = ui.CreateUI<SignInView> ("loginAward/SignInView", transform.parent, false, UIManager.UILayer.LayerWindow, true);
		}
		
		updateTagSprite ();
	}

	//刷新相关ui
	private void updateTagSprite() {
		// The chip tag shows while the sign-in reward is unclaimed; Update calls this every 60
		// frames, so the tag follows changes to IsSign.
		XGameData xData = app.XData;
		bool isGetSiginChips = !xData.IsSign;					//是否领取签到 
		ChipsTag.SetActive (isGetSiginChips);
	}

	//注册联机监听
	private void addEvent ()
	{
		// Each registration here must have a matching removal in removeEvent; UI events go to
		// onUIUpdateHandler and socket commands go to OnServerHandler.
		UIManager.RegistListener ("update_player_info", onUIUpdateHandler);
		UIManager.RegistListener ("enter_room_model", onUIUpdateHandler);
		UIManager.RegistListener ("current_select_game", onUIUpdateHandler);
		UIManager.RegistListener ("task can get num", onUIUpdateHandler);
		SocketManager.RegistListener (CmdServer.Cmd_Back_Allot_Result, OnServerHandler);
		SocketManager.RegistListener (CmdServer.Cmd_Refersh_Assets, OnServerHandler);
		
		SocketManager.RegistListener (CmdServer.Cmd_Hall_Challenge_Rival, OnServerHandler);
		SocketManager.RegistListener (CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, OnServerHandler);
		SocketManager.RegistListener (CmdServer.Cmd_Back_Private_Room_Allocation, OnServerHandler);
	}

	//大厅ui事件
	private void onUIUpdateHandler (Elvevex.Events.IEventData<string> e)
	{
		// Each case casts to the payload type its sender uses. enter_room_model also accepts a
		// payload without a GamePlace and then passes an empty place, which leaves the room choice
		// to intoGamePlace.
		switch (e.EventKey) {
		case "update_player_info": {
				SetContext ();
				break;
			}
		case "enter_room_model": {
				if (e is Elvevex.Events.EventData<string, GamePlace>) {
					Elvevex.Events.EventData<string, GamePlace> d = (Elvevex.Events.EventData<string, GamePlace>)e;
					intoGamePlace (d.Data);
				} else {
					intoGamePlace (new GamePlace ());
				}
				break;
			}
		case "current_select_game": {
				Elvevex.Events.EventData<string, int> d = (Elvevex.Events.EventData<string, int>)e;
				int roomId = d.Data;
				currentSelectRoom = roomId;
				break;
			}
		case "task can get num": {
				Elvevex.Events.EventData<string, int> d = (Elvevex.Events.EventData<string, int>)e;
				
				if (taskTag != null) {
					// The task badge shows only for a positive count; the null check lets the
					// badge field stay unassigned.
					taskTag.SetActive (d.Data > 0);
				}
				break;
			}
		}
	}

	//服务器回调
	private void OnServerHandler (Elvevex.Events.IEventData<CmdServer> data)
	{
		PlayerData player = AppController.Instance.Player;
		switch (data.EventKey) {
		case CmdServer.Cmd_Back_Allot_Result: {
				Elvevex.Events.EventData<CmdServer, HallAllotRoomResultData> d =
					(Elvevex.Events.EventData<CmdServer, HallAllotRoomResultData>)data;
				HallAllotRoomResultData hallAllotRoomResult = d.Data;
				// Any allotResult other than 1 stops here with an error tip; on success the result
				// is stored in GameConfig before login proceeds with its table id.
				if (hallAllotRoomResult.allotResult != 1) {
					UIManager.ShowSystemTips ("分配房间失败，请检查您的网络！", UIManager.SystemTipType.ErrorType, 2f);
					return;
				}
				GameConfig.hallAllotRoomData = hallAllotRoomResult;
				app.dealWithGoLogin (hallAllotRoomResult.tableID);
                break;
			}	
		case CmdServer.Cmd_Back_Private_Room_Allocation:
			Elvevex.Events.EventData<CmdServer, HallJoinPriData> hallJoinPri =
					(Elvevex.Events.EventData<CmdServer, HallJoinPriData>)data;
			if (hallJoinPri.Data.result != 1) {
				UIManager.ShowSystemTips ("分配房间失败，请检查您的网络！", UIManager.SystemTipType.ErrorType, 2f);
				return;
			}
			// Only the table id of the stored allot data is overwritten, so
			// GameConfig.hallAllotRoomData must already be set; the short id selects the place.
			GameConfig.hallAllotRoomData.tableID = hallJoinPri.Data.tableLongID;
			GameConfig.gamePlace = app.XData.PlaceData.GetPlaceById(hallJoinPri.Data.tableShortID);
			app.privateRoomLogin (hallJoinPri.Data.tableLongID, hallJoinPri.Data.tableShortID);
			break;
		case CmdServer.Cmd_Refersh_Assets:
			Elvevex.Events.EventData<CmdServer, long, int, string> assetsData =
				(Elvevex.Events.EventData<CmdServer, long, int, string>)data;
			// Gains are computed before the player fields are overwritten, e.g. a stored 1000 with
			// a refresh to 1500 gives 500 and a tip, while a decrease gives no tip.
			long moneyHave = assetsData.Data1 - app.Player.Money;//比之前获得的筹码
			int ticketHave = assetsData.Data2 - app.Player.Ticket;//比之前获得的券
			Dictionary<string, object> cueDict = JSONFXControl.getJsonDict (assetsData.Data3);//其他可能是球杆信息
			
			app.Player.Money = assetsData.Data1;
			app.Player.Ticket = assetsData.Data2;
			
			// This broadcast reaches this view's own onUIUpdateHandler, which reruns SetContext,
			// along with any other listener.
			UIManager.Instance.Message.Boardcast ("update_player_info");
			
			if (moneyHave > 0) {
				UIManager.ShowSystemTips (string.Format("您获得{0}筹码！", moneyHave), UIManager.SystemTipType.CommonType, 2f);
				// Any chip gain or received cue clears the first-pay reward flag.
				app.XData.mFirstPay.HasPayAwards = false;
			}
			if (ticketHave > 0) {
				UIManager.ShowSystemTips (string.Format ("您获得{0}星辰币！", ticketHave), UIManager.SystemTipType.CommonType, 2f);
			}
			if (cueDict != null && cueDict.ContainsKey ("cues")) {
				app.XData.mFirstPay.HasPayAwards = false;
				
				// Each returned cue updates task 13 with its pnid and adds its name to the tip.
				CueGoodsOwned[] mCues = app.Player.myGoodsData.insertCue (cueDict ["cues"] as Dictionary<string, object>);
				if (mCues != null && mCues.Length > 0) {
					string strName = string.Empty;
					foreach (CueGoodsOwned mCue in mCues) {
						strName += "," + mCue.name;
						TaskZFunction.updateTaskStatus (new int[1] { 13 }, new object[1]{ mCue.pnid });
					}
					
					// Every name was prefixed with a comma, so dropping the first character leaves
					// a comma list, e.g. ",A,B" becomes "A,B"; the length check above means at
					// least one name is present.
					strName = strName.Substring (1);
					UIManager.Instance.Message.Boardcast ("shop update cue data");
					UIManager.ShowSystemTips (string.Format ("您获得[ffff00]{0}[-]球杆！请到[ffff00]'我的球杆'[-]使用！", strName), UIManager.SystemTipType.CommonType, 2f);
				}
			}
			break;
		case CmdServer.Cmd_Hall_Challenge_Rival:
			Elvevex.Events.EventData<CmdServer, HallChallengeResultData> challengeResult =
				(Elvevex.Events.EventData<CmdServer, HallChallengeResultData>)data;
			UIManager.ShowChallengeTips (challengeResult.Data);
			break;
		case CmdServer.Cmd_Back_Hall_Challenge_Rival_Check:
			Elvevex.Events.EventData<CmdServer, HallChallengeCheckData> cmd1 =
				(Elvevex.Events.EventData<CmdServer, HallChallengeCheckData>)data;
			HallChallengeCheckData cData = cmd1.Data;
			if (!cData.succ) {
				// Status texts hold a {0} placeholder that is filled with the word for the
				// opponent; the error-code texts have none, so the word is dropped for them.
				UIManager.ShowSystemTips (string.Format (getStatusStr (cData), "对方"), UIManager.SystemTipType.ErrorType, 2f);
			}
			break;
		}
	}
	
	//状态码转换
	private string getStatusStr (HallChallengeCheckData cdata)
	{
		// Status 1 to 5 picks a text, and errorCode 772 or 773 then overrides it. Any other status
		// with neither error code returns an empty string, which shows as an empty tip.
		string msg = string.Empty;
		switch (cdata.status) {
		case 1:
			msg = "{0}离线";
			break;
		case 2:
			msg = "{0}在大厅";
			break;
		case 3:
			msg = "{0}在房间等待中";
			break;
		case 4:
			msg = "{0}在房间对战中";
			break;
		case 5:
			msg = "{0}在比赛场";
			break;
		}
		switch (cdata.errorCode) {
		case 772:
			msg = "对方版本与您不一致，无法约战";
			break;
		case 773:
			msg = "对方版本过低，无法约战";
			break;
		}
		return msg;
	}
	
	//取消进房动画
	private void cancelEnterRoom ()
	{
		// Runs as the loading view's cancel callback: it marks the entry as cancelled, closes the
		// loading view and sends sendBackHall(0) to the server.
		app.XData.userCancelEnterRoom = true;
		UIManager.Instance.CloseAndDispose ("loading/LoadingRoomView");
		
		SocketManager.Instance.Sender.sendBackHall (0);
	}
	
	//创建新手
	private void aboutNewHand ()
	{
		//1.判断玩家是否为新手 没有通过新手引导或者没有完成报名赛，显示新手引导，不显示任何功能及页面
		if (app.Player.IsNewer) {
			//新手引导
			if (!GameConfig.isNewhandStartMaster) {
				// Newcomers who have not started the guide get the guide overlay on the tips layer
				// instead of the room guide.
				NewHandView mNewHandView = ui.CreateUI<NewHandView> ("newhand/newHand",
					transform.parent, false,
					UIManager.UILayer.LayerTips, false);
			} else {
				// Both flags are cleared first, so the room-entry guide shows only once and the
				// player no longer counts as a newcomer.
				GameConfig.isNewhandStartMaster = false;
				app.Player.IsNewer = false;
				//引导进房
				NewHandGuideToRoom mNewHandGuideToRoom = ui.CreateUI<NewHandGuideToRoom> ("newhand/newHandGuideToRoom",
					transform.parent, true,
					UIManager.UILayer.LayerTips, false);
			}
		}
	}

	//--------------------------------开始按钮--------------------------------
	//开始按钮
	private void onClickPlay ()
	{
		SoundEffect.PlayBtnEffect ();
		// Passes an empty GamePlace, which intoGamePlace treats as an automatic room choice when
		// its PlaceId is 0.
		intoGamePlace (new GamePlace ());
	}
	
	//进房分支
	private void intoGamePlace(GamePlace game) {
		// gameId stays 0 unless a place is allowed or found, and only a non-zero id sends a
		// request. CheckGamePlace code 0 enters, 2 opens the bankruptcy view, 3 and 6 report too
		// many chips using MaxChips, and 4 and 5 report too low a level; any other code does
		// nothing.
		int gameId = 0;
		if (game.PlaceId != 0) {
			int checkInto = app.XData.CheckGamePlace (game);	//检查是否可进入
			BankruptView mBankruptView;
			switch (checkInto) {
			case 0:			//可进
				gameId = game.PlaceId;
				break;
			case 2:	//2：新手场没钱(弹出低保界面)
				mBankruptView = ui.CreateUI<BankruptView> ("bankrupt/BankruptView",
					transform.parent, false,
					UIManager.UILayer.LayerDialog, true);
				mBankruptView.SetContext (game.PlaceId);
				break;
			case 3:	//3：中级场筹码太多(弹出提示)
				UIManager.ShowSystemTips(string.Format("筹码超出{0}，请前往高级场玩！", game.MaxChips), UIManager.SystemTipType.ErrorType, 2f);
				break;
			case 4: //5：没过新手引导 4:没报名赛
			case 5:
				UIManager.ShowSystemTips("您的等级不足以进入该房间", UIManager.SystemTipType.ErrorType, 2f);
				break;
			case 6:
				UIManager.ShowSystemTips(string.Format("您拥有的筹码超过{0}，无法进入该场次", game.MaxChips), UIManager.SystemTipType.ErrorType, 2f);
				break;
			}
		} else {
			game = app.XData.GetFitGamePlace ();//获取合适的房间
			gameId = game.PlaceId;
			if (gameId == 0) {
				UIManager.ShowSystemTips("找不到符合要求的房间", UIManager.SystemTipType.ErrorType, 2f);
			}
		}
		
		//进房请求
		if (gameId != 0) {
			GameConfig.gamePlace = game;
			PlayerData player = app.Player;
			// Non-match places request a table as a player (the 1 argument); match places send a
			// match-entry request with the place id plus channel and version.
			if (GameConfig.gamePlace.PlaceType != GameType.Match) {
				SocketManager.Instance.Sender.sendRequestRoomAssignments (
					gameId,//pid
					player.Level,
					player.Money,
					player.Ticket,
					player.Rate,
					1,//playOrWatch 0:观战  1:打球
					0,
					0,
					0
				);
			} else {
				SocketManager.Instance.Sender.sendRequestMatchEnter (
					player,
					GameConfig.gamePlace.PlaceId,//是单挑场id，不是球桌号
					AppConfig.Instance.Channel, //渠道
					AppConfig.Instance.VersionCode      //版本号
				);
			}

			// The cancel flag is reset before the 3-second loading view is shown, and
			// cancelEnterRoom is passed to that view as its callback.
			app.XData.userCancelEnterRoom = false;
			UIManager.ShowRoomDelayLoading (3f, cancelEnterRoom);
		}
	}
	//--------------------------------开始按钮--------------------------------

	//-----------------------------右上角菜单栏-------------------------------
	//---------------------------------1.更多---------------------------------
	private void onClickMore (GameObject go)
	{
		SoundEffect.PlayBtnEffect ();
		OrderBar.Show ();
	}
	//设置
	private void onSetterView ()
	{
		// The SetContext argument picks the AboutGameView page: 1 under this settings handler and
		// 3 under onHelpView.
		AboutGameView mAboutGameView = ui.CreateUI<AboutGameView> ("gameAbout/AboutGameView",
			transform.parent, true,
			UIManager.UILayer.LayerWindow, true);
		mAboutGameView.SetContext (1);
		OrderBar.Hide ();
	}
	//玩家信息
	private void onPlayerView ()
	{
		SoundEffect.PlayBtnEffect ();
		//玩家个人信息
		PlayerView player = ui.CreateUI<PlayerView> ("playerInfo/PlayerView"
			, transform.parent, true, UIManager.UILayer.LayerDialog, true);
		player.SetContext (app.Player.Mid);
		OrderBar.Hide ();
	}
	//修改资料
	private void onPlayerViewModify ()
	{
		SoundEffect.PlayBtnEffect ();
		//玩家个人信息
		PlayerView player = ui.CreateUI<PlayerView> ("playerInfo/PlayerView"
			, transform.parent, true, UIManager.UILayer.LayerDialog, true);
		player.SetContext (app.Player.Mid);
		// Opens the same view as onPlayerView, then switches it to its edit part.
		player.showModifyPart ();
		OrderBar.Hide ();
	}
	//排名
	private void onRankView ()
	{
		SoundEffect.PlayBtnEffect ();
		//排名
		PlayerRankView playerRank = ui.CreateUI<PlayerRankView> ("pointRank/PointRankView"
			, transform.parent, true, UIManager.UILayer.LayerDialog, true);
		OrderBar.Hide ();
	}
	//帮助
	private void onHelpView ()
	{
		AboutGameView mHelpView = ui.CreateUI<AboutGameView> ("gameAbout/AboutGameView",
			transform.parent, true, UIManager.UILayer.LayerWindow, true);
		mHelpView.SetContext (3);
		OrderBar.Hide ();
	}

	//---------------------------------2.兑换中心------------------------------
	private void onExchangeCenterView ()
	{
		SoundEffect.PlayBtnEffect ();
		ExchangeView mExchangeView = ui.CreateUI<ExchangeView> ("exchange/ExchangeView",
			transform.parent, true, UIManager.UILayer.LayerDialog, true);
	}
	//-----------------------------右上角菜单栏-------------------------------

	//---------------------------新手--------------------------
	//新手
	void onClickNewhand ()
	{
		SoundEffect.PlayBtnEffect ();
		// Builds a guide-type place with TableID 0 and TableBkID 3, then loads scene 2; the scene
		// changes only when scene 1 is the one loaded.
		GameConfig.gamePlace = new GamePlace ();
		GameConfig.gamePlace.PlaceType = GameType.Guide;
		GameConfig.gamePlace.TableID = 0;
		GameConfig.gamePlace.TableBkID = 3;

		//从新手引导返回要显示菜单
		if (Application.loadedLevel == 1) {
			Application.LoadLevel (2);
		}
	}
	//---------------------------新手--------------------------

	//新闻
	void onClickNotice ()
	{
		SoundEffect.PlayBtnEffect ();
		NoticeView mNoticeView = ui.CreateUI<NoticeView> ("notice/NoticeView", 
			transform.parent, false, UIManager.UILayer.LayerWindow, true);
		OrderBar.Hide ();
	}
	
	//商场
	void onClickPay ()
	{
		UIManager.ShopPaymentView ();
	}
	
	//我的券
	void onClickTickets ()
	{
		TaskView mTaskView = ui.CreateUI<TaskView> ("task/TaskView",
			transform.parent, true, 
			UIManager.UILayer.LayerDialog, true);
		// setBoxView picks the opening tab: the tickets button opens TaskView on 2 and onClickTask
		// opens it on 1.
		mTaskView.setBoxView (2);
	}
	
	//商场
	void onClickShop ()
	{
		SoundEffect.PlayBtnEffect ();
		ShopView mShopView = ui.CreateUI<ShopView> ("Shop/ShopView",
			transform.parent, true, 
			UIManager.UILayer.LayerDialog, true);
		mShopView.setBoxView (2);
	}

	//我的球杆
	void onClickChips ()
	{
		SoundEffect.PlayBtnEffect ();
		ChipListView mChipListView = ui.CreateUI<ChipListView> ("chipList/ChipListView",
			transform.parent, true, 
			UIManager.UILayer.LayerDialog, true);
	}
	
	//任务
	void onClickTask ()
	{
		TaskView mTaskView = ui.CreateUI<TaskView> ("task/TaskView",
			transform.parent, true, 
			UIManager.UILayer.LayerDialog, true);
		mTaskView.setBoxView (1);
	}
	
	//好友
	void onClickFriend ()
	{
		FriendView mFriendView = ui.CreateUI<FriendView> ("friend/FriendView",
			transform.parent, true,
			UIManager.UILayer.LayerDialog, true);
		mFriendView.setBoxView (1);
	}
	
	void OnDestroy ()
	{
		// Removes the listeners so socket and UI events stop reaching a destroyed view, and closes
		// the ad bar opened in Start.
		removeEvent ();
		ExtendInterface.CloseRecommendBar();
	}
	
	void checkStatus()
	{
		//检查低保
		//筹码场
		if (GameConfig.gamePlace.PlaceType == GameType.Money) {
			// This check runs only after a money-place session: money below the first money
			// place's MinChips, e.g. 500 against 1000, opens the bankruptcy view, and it needs
			// MoneyPlaces to have at least one entry.
			if (app.Player.Money < app.XData.PlaceData.MoneyPlaces [0].MinChips) {
				BankruptView mBankruptView = ui.CreateUI<BankruptView> ("bankrupt/BankruptView",
                    transform.parent, false, UIManager.UILayer.LayerDialog, true);
				mBankruptView.SetContext ();
			}
		}
		//DownLoadView
		if( app.XData.ApkReady != 0){
			// Any non-zero ApkReady value opens the update dialog.
			UIManager.ShowUpdateDlg ();
		}

		//检测任务
		TaskZFunction.SetInitCount (app.Player.myTasksData.setTaskCanGetNum ());
		
		// The flag is cleared before the tip so the warning shows once per return, and the tip
		// stays up for 6 seconds instead of the usual 2.
		if (GameConfig.backToHallWhenGaming) {
			GameConfig.backToHallWhenGaming = false;
			UIManager.ShowSystemTips ("球局仍在进行中，请检查网络，尽快回到游戏中",
				UIManager.SystemTipType.ErrorType, 6);
		}
	}
}
