using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

/// <summary>
/// Room settings and the runtime state of the game in progress: turn, targets, pocketed balls,
/// the place and the room login data. Everything is static and lives for the whole process, so
/// rest() puts the per-game part back to its start values before each rack.
/// </summary>
public static class GameConfig
{
	#region 枚举
	/// <summary>
	/// Chat kinds. The number is the first field of the chat packet ("type_text[_sound]"): a
	/// received quick phrase is 0, an expression 1 and a typed line 2. The room views name the
	/// received phrase TALK, CHAT or ALL.
	/// </summary>
	public enum EXCHANGE_TYPE
	{
		TALK = 0,
		EXPRESS = 1,
		SELF_TALK = 2,
		CHAT = TALK,
		ALL = TALK
	}

	/// <summary>
	/// 房间音效
	/// </summary>
	public enum GAME_SOUND
	{
		BALL_BALL,
		TABLE_SIDE,
		BALL_INTO_POCKET,
		BALL_ENTER_SPEEK_NUMBER,
		CUE_BALL_HIT,
		COMBO_BEYOND,
		COMBO_BEYOND_FAIL,
		COMBO_SOUND,
		COUNT_DOWN,
		FOUL,
		FOUL_INFOMATION,
		DROP_OFF,
		CHANGE_TURN,
		ROUND_BEGIN,
		ROUND_TITLE,
		BEGIN_HIT,
		ENTER_BALL,
		NEED_HIT_BIG_OR_SMALL_BALL,
		GAEM_BEGIN,
		GAME_SETTLE,
		WIN,
		LOSE,
		OVER_AGAIN,
		OVER_EXIT,
		FACE_AGAIN,
		FACE_EXIT,
		DEPTH
	}

	/// <summary>
	/// 提示条类型
	/// </summary>
	public enum TIPS
	{
		DEFAULT,
		SELF_TURN,
		RIVAL_TURN,
		CUR_TURN,
		SELF_HIT,
		RIVAL_HIT,
		BALL_SINGLE,
		BALL_DOUBLE,
		ENTER_ZERO,
		ENTER_EIGHT,
		BEYOND_TIME,
		SELF_BEYOND_TIME
	}

	/// <summary>
	/// 候选提示队列中的类型
	/// </summary>
	public enum UI_REMINDER
	{
		COMBO,
		TIPS,
		ROUND
	}
	#endregion

	#region 界面资源
	public const string UICONTROL_UI_URL = "room/UIControl";
	public const string TABLE_UI_URL = "room/TableControl";
	public const string TABLE_DESK_UI_URL = "room/DeskView";
	public const string BALLCONTROL_UI_URL = "room/BallControl";
	public const string BALLSTANDALONECONTROL_UI_URL = "room/BallStandAloneControl";
	public const string ROOMPUBLIC_UI_URL = "room/RoomPublicPanel";
	public const string ROOMONLINE_UI_URL = "room/RoomOnlineView";
	public const string ROOMEARNCHIP_UI_URL = "room/RoomEarnChipView";
	public const string ROOMMATCH_UI_URL = "room/RoomMatchView";
	public const string ROOMSINGLE_UI_URL = "room/RoomSingleView";
	public const string ROOMSTANDALONE_UI_URL = "room/RoomStandAloneView";
	public const string ROOMNEWHAND_UI_URL = "room/RoomNewhandView";
	public const string ROOMSETTING_UI_URL = "room/RoomSettingView";
	public const string ROOM_SETTING_UI_URL = "room/RoomSettingItemView";
	public const string ROOMGOODS_UI_URL = "room/RoomMyGoodsView";
	public const string ROOMGOODS_ITEM_UI_URL = "room/RoomMyGoodsItemView";
	public const string ROOMEXCHANGE_UI_URL = "room/RoomExchangeView";
	public const string ROOMEXCHANGE_CHATITEM_UI_URL = "room/RoomChatItemView";
	public const string ROOMEXCHANGE_EXPRESSITEM_UI_URL = "room/RoomExpressItemView";
	public const string ROOMLOOKINFO_UI_URL = "room/RoomLookInfoView";
	public const string GAMEOVER_UI_URL = "room/RoomGameOverView";
	public const string EARNCHIPGAMEOVER_UI_URL = "room/RoomEarnChipOverView";
	public const string ROOM_OVER_MUL_UI_URL = "room/RoomGameOverMulView";
	public const string ROOMMATCH_OVER_UI_URL = "room/RoomMatchOverView";
	public const string ROOMSTANDLLONE_OVER_UI_URL = "room/RoomStandAloneOverView";
	public const string ROOMSTANDLLONE_Level_Target_UI_URL = "room/RoomStandAloneTargetView";
	public const string COMBO_UI_URL = "room/RoomComboView";
	public const string ROOMROUND_UI_URL = "room/RoomRoundView";
	public const string ROOMTIPS_UI_URL = "room/RoomTipsView";
	#endregion

	#region 事件
	public const string EVENT_TABLE_TO_GAME_HITBALL = "event_table_to_game_hitball";
	public const string EVENT_ROOM_MYTURN_RECEIVE_HIT = "event_room_myturn_receive_hit";
	public const string EVENT_TABLE_ONLINE_COUNT_DOWN = "event_table_online_count_down";
	public const string EVENT_ROOM_GO_BACK_HALL = "event_room_go_back_hall";
	public const string EVENT_ROOM_GO_AGAIN = "event_room_go_again";
	public const string EVENT_ROOM_GO_LAST_STEP = "event_room_go_last_step";
	public const string EVENT_ROOM_GO_CHANGE_TABLE = "event_room_go_change_table";
	public const string EVENT_ROOM_SET_PUB_BALL = "event_room_set_pub_ball";
	public const string EVENT_ROOM_SINGLE_GAME_AGAIN = "event_room_single_game_again";
	public const string EVENT_ROOM_OVER_MUL_END = "event_room_over_mul_end";
	public const string EVENT_UI_ENTER_ONE_BALL = "event_ui_enter_one_ball";
	public const string EVENT_UI_SOUND = "event_ui_sound";
	public const string EVENT_UI_REMINDER = "event_ui_reminder";
	public const string EVENT_UI_PUBLIC = "event_ui_public";
	public const string EVENT_UI_CLICK_CHAT = "event_ui_click_chat";
	public const string EVENT_STAND_ALONE_LEVEL_BEGIN = "event_stand_alone_level_begin";
	public const string EVENT_STAND_ALONE_LEVEL_WIN = "event_stand_alone_level_win";
	public const string EVENT_STAND_ALONE_OVER_AGAIN = "event_stand_alone_over_again";
	public const string EVENT_STAND_ALONE_OVER_NEXT_LEVEL = "event_stand_alone_over_next_level";
	public const string EVENT_MATCH_ENTER_ROOM = "event_match_enter_room";
	public const string EVENT_OVER_GAME_INIT = "event_over_game_init";
	public const string EVENT_CHANGE_CUE_SUCC = "event_change_cue_succ";
	public const string EVENT_CHANGE_TURN_REST = "event_change_turn_rest";
	#endregion

	#region 物理与球杆常量
	/// <summary>
	/// 引擎运算周期时间: one physics step in seconds; ball velocities are in table units per
	/// second.
	/// </summary>
	public const double ENGINE_CYCLE_TIME = 0.01;
	/// <summary>
	/// Power (slider share, up to the cue's power / 100) below this scales START_VELOCITY linearly.
	/// </summary>
	public const float PERCENT_OF_START = 0.8f;
	/// <summary>
	/// Power above PERCENT_OF_START adds ADD_VELOCITY for every PERCENT_OF_ADD more.
	/// </summary>
	public const float PERCENT_OF_ADD = 0.2f;
	public const float START_VELOCITY = 1000f;
	public const float ADD_VELOCITY = 300f;
	/// <summary>
	/// Slider position up to which power is half the slider value (fine control).
	/// </summary>
	public const float PERCENT_OF_SEC = 0.2f;
	/// <summary>
	/// Frames of a full-length cue stroke; a float so the stroke eases frame by frame.
	/// </summary>
	public const float SERVER_BUFFER_FRAMES = 30f;
	/// <summary>
	/// 球的z坐标: balls sit one radius above the cloth.
	/// </summary>
	public const float BALL_LOCZ = -10f;
	/// <summary>
	/// Racks below the table where pocketed balls are shown, in table units.
	/// </summary>
	public static readonly Vector3 BALL_LIB_LEFT = new Vector3(-290f, -215f, BALL_LOCZ);
	public static readonly Vector3 BALL_LIB_RIGHT = new Vector3(290f, -215f, BALL_LOCZ);
	public static readonly Vector3 BALL_LIB_PUBLIC_LONG = new Vector3(0f, -215f, BALL_LOCZ);
	/// <summary>
	/// UIControl height in the scene; points from the UI camera are taken back by it.
	/// </summary>
	public const float UICONTROL_Y_POS = 0f;
	/// <summary>
	/// Aim line prolongation without a cue bonus, and what each level of a cue's sight line adds,
	/// in table units.
	/// </summary>
	private const float EXT_LINE_LENGTH = 60f;
	private const float EXT_LINE_STEP = 20f;
	/// <summary>
	/// Power and spin circle of the cue used when no cue catalogue is loaded (offline).
	/// </summary>
	private const int DEFAULT_CUE_POWER = 80;
	private const int DEFAULT_CUE_ROUND = 40;
	#endregion

	/// <summary>
	/// 表情名, the prefix of each expression's frame sprites ("ku 00", "ku 01", ...).
	/// </summary>
	public static string[] EXPRESS_LIST = new string[] { "xiao", "ku", "nu", "han", "yun", "jing", "zan", "bishi", "shui" };

	#region 瞄准线
	/// <summary>
	/// 瞄准线延长长度, 是否下蓝线, 是否下绿线: set for the shooter's cue each turn.
	/// </summary>
	public static float extLineLength = EXT_LINE_LENGTH;
	public static bool isAimBoundLine;
	public static bool isTargetBoundLine;
	#endregion

	#region 房间与玩家
	public static GamePlace gamePlace;
	public static RoomLoginData roomLoginData;
	public static HallAllotRoomResultData hallAllotRoomData;
	public static MatchRoomRecData matchLoginData;
	public static MatchGameData matchGameData;
	public static MatchAroundBaseData matchAroundBaseData;
	public static int MatchHallID;
	public static StandAloneLevelData curSAloneLevelData;

	public static PlayerData selfPlayerData;
	public static PlayerData rivalPlayerData;
	/// <summary>
	/// The last rival seen; kept after rivalPlayerData is cleared so leave messages can name him.
	/// </summary>
	public static PlayerData lastRivalPlayerData;
	public static PlayerData rivalData;

	private static CueGoodsOwned _curSelfCue;
	public static CueGoodsOwned curRivalCue;
	private static CueGoodsOwned[] _supposeCue;
	#endregion

	#region 游戏状态
	/// <summary>
	/// 当前轮次: 1 the local player, 0 (or 2 in a match) the rival, -1 no turns (offline play).
	/// </summary>
	public static int curTurn = -1;
	public static int lastTurn = -1;
	public static bool isOnLineGame;
	/// <summary>
	/// 目标球: 0 groups open, 1 the small numbers, 2 the big numbers.
	/// </summary>
	public static int myTargetBall;
	public static int rivalTargetBall;
	/// <summary>
	/// 自由球: 0 none, 1 free placement, 2 ball in hand after a foul.
	/// </summary>
	public static int freePutWhiteBall;
	public static bool isBallRolling;
	public static bool isShutBall;
	public static bool isClickUI;
	public static bool isWaitingHitBallComfirm;
	public static bool isReminderShow;
	public static bool isShowOnlineCountDown;
	public static bool isNoTalk;

	public static int comboNum;
	public static int comboNumRival;
	public static int maxComboNumSelf;
	public static int maxComboNumRival;
	/// <summary>
	/// 总杆数 of the rack; myHitTime counts the local player's shots only.
	/// </summary>
	public static int curHitTime;
	public static int myHitTime;
	/// <summary>
	/// 本轮击球时间 in seconds.
	/// </summary>
	public static int hitTime;
	public static int foulType;
	public static int starBigID;
	public static int starBigLevel;
	public static int selfWinTimes;
	public static int rivalWinTimes;
	public static int selfTotalLeftTime;
	public static int rivalTotalLeftTime;

	public static int firstCollistionBall;
	public static int CollistionSideNum;
	public static List<int> CollistionBallList = new List<int>();
	/// <summary>
	/// Every ball pocketed this rack, in order; left and right hold the two players' groups and
	/// curPocketBalls the balls of the last shot.
	/// </summary>
	public static ArrayList pocketBalls = new ArrayList();
	public static List<int> leftPocketBalls = new List<int>();
	public static List<int> rightPocketBalls = new List<int>();
	public static List<int> curPocketBalls = new List<int>();

	public static bool isNewhandStartMaster;
	public static bool backToHallWhenGaming;
	public static bool isInitiativaLeave;
	public static bool isWaitingPrivateRoomAllocation;
	#endregion

	/// <summary>
	/// 自己当前的球杆. Each rack starts with the cue the player has dressed up (the one a game begin
	/// reports to the server) until another is chosen in the room; with no player or catalogue
	/// (offline) a plain default cue.
	/// </summary>
	public static CueGoodsOwned curSelfCue
	{
		get
		{
			if (_curSelfCue == null)
			{
				PlayerData player = AppController.Instance.Player;
				if (player != null && player.dressData != null)
				{
					_curSelfCue = player.getCurrentCue;
				}
				else
				{
					_curSelfCue = new CueGoodsOwned();
					if (_curSelfCue.power == 0)
					{
						_curSelfCue.power = DEFAULT_CUE_POWER;
						_curSelfCue.round = DEFAULT_CUE_ROUND;
					}
				}
			}
			return _curSelfCue;
		}
		set
		{
			_curSelfCue = value;
		}
	}

	/// <summary>
	/// 练习场试用球杆: one of each cue in the catalogue, at full durability.
	/// </summary>
	public static CueGoodsOwned[] SupposeCue
	{
		get
		{
			Dictionary<int, CueGoods> cues = AppController.Instance.XConfig.goodsConfig.CUE_GOODS;
			if (_supposeCue == null || _supposeCue.Length != cues.Count)
			{
				List<CueGoodsOwned> lst = new List<CueGoodsOwned>();
				foreach (CueGoods cg in cues.Values)
				{
					CueGoodsOwned cue = new CueGoodsOwned();
					cue.createCueGoods(cg.pnid);
					cue.oid = cg.pnid;
					cue.curDurable = cue.durable;
					lst.Add(cue);
				}
				_supposeCue = lst.ToArray();
			}
			return _supposeCue;
		}
	}

	/// <summary>
	/// Puts the state of one rack back to its start. Players, the rival's cue, win counts and the
	/// room data stay.
	/// </summary>
	public static void rest()
	{
		curTurn = -1;
		lastTurn = -1;
		isOnLineGame = false;
		myTargetBall = 0;
		rivalTargetBall = 0;
		freePutWhiteBall = 0;
		isBallRolling = false;
		isShutBall = false;
		isClickUI = false;
		isWaitingHitBallComfirm = false;
		isReminderShow = false;
		isShowOnlineCountDown = false;

		comboNum = 0;
		comboNumRival = 0;
		maxComboNumSelf = 0;
		maxComboNumRival = 0;
		curHitTime = 0;
		myHitTime = 0;
		hitTime = 0;
		foulType = 0;
		starBigID = 0;
		starBigLevel = 0;

		firstCollistionBall = 0;
		CollistionSideNum = 0;
		CollistionBallList = new List<int>();
		pocketBalls.Clear();
		leftPocketBalls.Clear();
		rightPocketBalls.Clear();
		curPocketBalls.Clear();

		_curSelfCue = null;
		extLineLength = EXT_LINE_LENGTH;
		isAimBoundLine = false;
		isTargetBoundLine = false;
	}

	/// <summary>
	/// Takes the running rack back from the room login data after a reconnect.
	/// </summary>
	public static void dealWithReconnect()
	{
		isOnLineGame = true;
		if (gamePlace.PlaceType == GameType.Match)
		{
			MatchRoomRecData data = matchLoginData;
			curTurn = data.turn;
			myTargetBall = data.selfTarget;
			comboNum = data.curLinkage;
			comboNumRival = data.rivalCurLinkage;
			curHitTime = data.curTotalCue;
			hitTime = data.hitTime;
			freePutWhiteBall = data.freeBall == 1 ? 2 : 0;
			selfTotalLeftTime = data.totalLeftHitTime;
			rivalTotalLeftTime = data.rivalTotalLeftHitTime;
			if (data.rivalPlayerData != null)
			{
				rivalPlayerData = data.rivalPlayerData;
			}
		}
		else
		{
			RoomLoginData data = roomLoginData;
			curTurn = data.curHitState;
			myTargetBall = data.selfBallColor;
			comboNum = data.curLinkage;
			maxComboNumSelf = data.maxLinkage;
			selfWinTimes = data.winTimes;
			curHitTime = data.curTotalCue;
			hitTime = data.hitBallTime;
			freePutWhiteBall = data.freeBall == 1 ? 2 : 0;
			if (data.hasRival == 1)
			{
				comboNumRival = data.curRivalLinkage;
				maxComboNumRival = data.rivalMaxLinkage;
				rivalWinTimes = data.rivalWinTimes;
				rivalPlayerData = data.rivalInfoData;
			}
		}
		lastTurn = curTurn;
		if (myTargetBall == 1)
		{
			rivalTargetBall = 2;
		}
		else if (myTargetBall == 2)
		{
			rivalTargetBall = 1;
		}
		if (rivalPlayerData != null)
		{
			lastRivalPlayerData = rivalPlayerData;
			if (rivalPlayerData.dressData != null)
			{
				curRivalCue = new CueGoodsOwned();
				curRivalCue.createCueGoods(rivalPlayerData.dressData.Cue);
			}
		}
		taketurnTargetBall(curTurn);
	}

	/// <summary>
	/// Sets the aim lines for whoever shoots now: the shooter's cue adds its sight bonus to the
	/// line length, and its sight lines turn on the cushion bounce of the cue ball (blue) and of
	/// the object ball (green).
	/// </summary>
	public static void taketurnTargetBall(int turn)
	{
		CueGoodsOwned cue = (turn == 1 || curRivalCue == null) ? curSelfCue : curRivalCue;
		extLineLength = EXT_LINE_LENGTH + EXT_LINE_STEP * cue.targetLine;
		isAimBoundLine = cue.whiteLine > 0;
		isTargetBoundLine = cue.targetLine > 0;
	}
}
