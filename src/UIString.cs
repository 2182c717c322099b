/*
 * Holds the Chinese text that the game's screens show, as compile-time string constants on one
 * class, grouped by screen or feature: login, lobby, room and fouls, payment, exchange, tutorial,
 * offline levels, matches, server and web error codes, shop, tasks and friends. Templates carry
 * numbered composite-format placeholders such as {0} and {1}, which a formatting call fills by
 * position, and many wrap their highlighted parts in a bracketed hex token closed by [-]. The
 * class has no methods and no instance state. Besides the constants it exposes a static array of
 * preset chat phrases and a static dictionary from integer keys to payment display names, both
 * built when the type is first initialized. Because const values are copied into referencing code
 * at compile time, an edited constant reaches callers only after they are rebuilt.
 */
using System.Collections.Generic;

/// <summary>
/// 界面中所用到的所有文字都需要定义在这里
/// </summary>
public class UIString
{
	public const string MST_MTKEY_EXPIRED = "账户已过期，请重启游戏！";
	
	public const string MSG_BEEN_LATEST = "当前已经是最新版本！";
	/// <summary>
	/// Templates in this group take their amounts by position: string.Format(MSG_GET_MONEY, 500)
	/// yields 您获得500筹码！. Omitting the argument for {0} throws FormatException, while surplus
	/// arguments are silently ignored.
	/// </summary>
	public const string MSG_GET_MONEY = "您获得{0}筹码！";
	public const string MSG_GET_TICKET = "您获得{0}乐游币！";
	public const string MSG_GET_POWER = "您获得{0}能量值！";
	/// <summary>
	/// Takes two values in order, {0} before 筹码 and {1} before the second currency word. Called
	/// with (500, 3), it shows 500 chips and 3 of the other currency. Swapping the arguments swaps
	/// the amounts without any error.
	/// </summary>
	public const string MSG_GET_MONEY_AND_TICKETS = "您获得{0}筹码和{1}乐游币！";
	public const string MSG_CANNOT_AWARD = "现在还不能领取奖励!";
	/// <summary>
	/// {0} and the following phrase each sit inside their own hex token with a [-] closer. The two
	/// \n\n pairs put blank lines between the three phrases, so the text spans five lines and the
	/// label showing it needs that height.
	/// </summary>
	public const string MSG_QUIT_GAME = "[00FFFF]{0}[-] [FFFFFF]后可领奖[-]\n\n明天回来可领取大量\n\n免费筹码！";
	
	// 破产界面信息
	public const string PUB_BANKRUPT_TEXT = "你破产了";
	public const string PUB_CHIPS_NOTENOUGH = "筹码不足";
	public const string MSG_BANKRUPT_0 = "立即补充筹码，把失去的赢回来！";
	/// <summary>
	/// {0} is the required amount and {1} the room name, each framed by the same hex token and its
	/// [-]. Deleting one closer while editing leaves that token's span unterminated.
	/// </summary>
	public const string MSG_BANKRUPT_1 = "您至少需要[ffee31]{0}[-]筹码才能进入[ffee31]{1}[-]!";
	
	//top of lobby scene message--Level
	public const string MSG_LEVEL_TEXT = "当前等级:{0}";
	
	//newbie guide
	public const string MSG_CURRENT_LEVEL = "现在等级Lv.{0}\n下一等级奖励";
	
	//first pay scene message
	public const string MSG_PRICE_LABEL1 = "={0}";
 	/// <summary>
 	/// LABEL1 puts the value after the equals sign and LABEL2 before it, with a space only in
 	/// LABEL2. With 6 they give =6 and 6 =.
 	/// </summary>
 	public const string MSG_PRICE_LABEL2 = "{0} =";
	public const string MSG_PRICE_LABEL3 = "原价:{0}";
	/// <summary>
	/// {0} is followed by the ten-thousand unit character, so passing 3 shows 3万. The template does
	/// no division, so callers must already express the value in that unit.
	/// </summary>
	public const string MSG_MONEY_LABEL = "{0}万";
	/// <summary>
	/// {0} is the top-up threshold and {1} the bonus, the latter inside a hex token.
	/// MSG_FIRSTPAY_TEXT3 packs the same two values onto two lines and appends 万 to {1}, so there
	/// the bonus must already be in ten-thousands.
	/// </summary>
	public const string MSG_FIRSTPAY_TEXT1 = "首次充值{0}或以上，加送[E6E60B]{1}[-]筹码!";
	public const string MSG_FIRSTPAY_TEXT2 = "充值成功后，系统自动赠送[ffee31]{0}[-]筹码";
	public const string MSG_FIRSTPAY_TEXT3 = "首充≥{0}\n加送{1}万筹码";
	/// <summary>
	/// The 3-5 day range is literal text rather than a placeholder, so a different range means
	/// editing this value.
	/// </summary>
	public const string MSG_DAILY_TEXT1 = "连续登录3-5天\n可获得更多奖励";
	public const string MSG_FIRSTPAY_TITLE = "首冲";
	public const string MSG_DAILY_TITLE = "每日登陆";
	public const string MSG_LEVEL_UP_TITLE = "升级奖励";
	
	//Title
	public const string LABEL_GUEST = "游客登录";
    public const string LABEL_WEIBO = "微博登录";
    public const string LABEL_PHONE = "手机登陆";
    public const string LABEL_WEIXIN = "微信登录";
    /// <summary>
    /// The text opens a parenthesis and stops after the colon, with no placeholder. Whoever uses it
    /// must append the identifier and the closing parenthesis. Match_Player_Info_ID further down
    /// holds {0} and the closer in one template.
    /// </summary>
    public const string GMAE_ID_STR = "(游戏ID:";
	/// <summary>
	/// {0} follows the V directly, so passing 1.2 gives 版本V1.2. A caller that passes a value
	/// already starting with V shows the letter twice.
	/// </summary>
	public const string VERSION_TEXT = "版本V{0}";
	
	//level

	public const string PUB_NORAML_NAME = "乐游球友";
	public const string PUB_NORMAL_POINT = "一星球童";
	
	//互用的字符串
	public const string PUB_NO_OPEN_FUNCTION = "功能暂未开放";
	public const string PUB_UNKNOW_ERROR = "未知错误，请检查您的网络";
	public const string PUB_SEX_MAN = "男";
	public const string PUB_SEX_WOMAN = "女";

	public const string PUB_NO_ENOUGH_POWER = "您的能量值不足!";
	/// <summary>
	/// Both fixed messages here refuse room entry, one for chips and one for level. Neither names
	/// the room or the required amount.
	/// </summary>
	public const string PUB_NO_ENOUGH_MONEY = "您的筹码不足以进入该房间";
	public const string PUB_NO_ENOUGH_LEVEL = "您的等级不足以进入该房间";
	// 找不到符合要求的战局
	public const string PUB_ENERGY_AND_CHIP_LACK = "找不到符合要求的房间";
	// 当您的筹码数超过x时限制他进次级场，推荐他进高级场玩
	public const string PUB_MORE_CHIP_FOR_EARN_CHIP = "您拥有的筹码超过{0}，无法进入该场次";
	public const string PUB_MORE_CHIP_FOR_OTHER_PLACE = "筹码超出{0}，请前往高级场玩！";
	
	
	// 通用标签
	public const string PUB_GET_LABEL = "领取";
	public const string PUB_GETED_LABEL = "已领取";
	public const string PUB_NOBK_LABEL = "未破产";
	public const string PUB_AWARD_LABEL = "免费领取";
	public const string PUB_SUBMIT = "提交";
	public const string PUB_SURE = "确定";
	public const string PUB_CANCEL = "取消";
	public const string PUB_BACK = "返回";
    public const string PUB_BACK_HALL = "返回大厅";
    public const string PUB_REC_HALL = "重连大厅";
	
	// 大厅界面
	public const string HALL_ALLOT_ROOM_ERROR = "分配房间失败，请检查您的网络！";
	public const string HALL_LOGIN_ROOM_ERROR = "登录房间失败，请检查您的网络！";
	
	
	// 房间界面
	// 用户名为空时用
	public const string ROOM_NORMAL_NAME = "等待对手···";
    /// <summary>
    /// The three chat formats differ only in their hex token. {0} is the sender shown inside
    /// literal square brackets and {1} the message after the closer. Sender A with hi gives
    /// [364797][A]: [-]hi.
    /// </summary>
    public const string Chat_Another = "[364797][{0}]: [-]{1}";
    public const string Chat_Myself = "[52DB64][{0}]: [-]{1}";
    public const string Chat_System = "[963636][{0}]: [-]{1}";
    public const string Chat_SysName = "系统消息";
    /// <summary>
    /// Disabled1 answers a send attempt and Disabled2 announces that incoming messages stop, so the
    /// right one depends on which action hit the disabled setting.
    /// </summary>
    public const string Chat_Disabled1 = "您已关闭世界聊天功能，无法发送聊天消息";
    public const string Chat_Disabled2 = "您已关闭世界聊天功能，将不再接收到聊天消息";
    public const string Chat_Enabled = "您已开启世界聊天功能";
    public const string Chat_Default = "请文明聊天，发表不当言论可能会被封号";
    public const string Chat_InputMsg = "请输入聊天内容！";
    public const string Chat_ChatFast = "请文明聊天，禁止刷屏";
    /// <summary>
    /// Report and Shield both put the player name in {0}, wrapped in the same token as
    /// Chat_Another.
    /// </summary>
    public const string Chat_Report = "您已举报玩家 [364797][{0}][-]";
    public const string Chat_Shield = "您已屏蔽玩家 [364797][{0}][-]";
	/// <summary>
	/// These eight fixed phrases are separate constants and are not elements of ROOM_CHAT_LIST
	/// below.
	/// </summary>
	public const string ROOM_CHAT_1 = "漂亮的一杆!";
	public const string ROOM_CHAT_2 = "快点快点，要出杆如风！";
	public const string ROOM_CHAT_3 = "oops...";
	public const string ROOM_CHAT_4 = "幸运之神眷顾我!";
	public const string ROOM_CHAT_5 = "你的运气太好了!";
	public const string ROOM_CHAT_6 = "敢不敢来三局两胜！";
	public const string ROOM_CHAT_7 = "抢七,要不要?";
	public const string ROOM_CHAT_8 = "有事先走一步，下次再战！";
	/// <summary>
	/// A static array, so one instance is shared by every reader, and element changes made anywhere
	/// are seen everywhere. Each of its 17 entries starts with its 1-based position and an
	/// underscore before the phrase, from 1_ through 17_. A new entry should continue that
	/// numbering to keep the pattern.
	/// </summary>
	public static string[] ROOM_CHAT_LIST = new string[] {
		"1_赶紧的，不要像个老太太！",
		"2_你这乌龟一样的速度，打着还有意思吗",
		"3_祝你好运！",
		"4_我们还是交个朋友吧",
		"5_哇！你这杆太棒了！",
        "6_你这球技太好了！简直神了！",
        "7_简直不可思议！",
        "8_太赞了，竟然可以这么打！",
        "9_哎呀，失误了！",
        "10_意外意外，绝对是意外！",
        "11_不可能，怎么可以这样！",
        "12_不算，再来一局！",
        "13_再见，我会想你的！",
        "14_这不算，怎么也要三局两胜吧！",
        "15_我想休息一会了！",
        "16_你真是难得的好球友！",
        "17_你这盘也就是运气好而已！"
	};
	
	public const string ROOM_LOGIN_SUCC = "登录房间成功";
	// 重连登录成功提示
	public const string ROOM_RECC_LOGIN_SUCC = "重连房间成功";
    
	// 同步服务器桌面信息成功
	public const string ROOM_SERVER_SYNC_TABAL_SUCC = "与服务器同步桌面信息成功";
	public const string ROOM_INFO_NO_TALK = "禁言";
	public const string ROOM_INFO_HAD_NO_TALK = "已禁言";
	
	// 对手信息变更
	// 获取对手名称
	public const string ROOM_RIVAL_ENTER = "您的对手【{0}】进入房间";
	/// <summary>
	/// Despite the name, ROOM_RIVAL_LEVEL holds the leaving message. The four rival templates here
	/// each put the name in {0} between 【 】 brackets.
	/// </summary>
	public const string ROOM_RIVAL_LEVEL = "您的对手【{0}】离开房间";
    public const string ROOM_RIVAL_DROP_OFF = "您的对手【{0}】已经掉线";
    public const string ROOM_RIVAL_ENTER_AFTER_DROP = "您的对手【{0}】重新进入房间成功。";
	
	// 区分球类型
	public const string ROOM_DISTINGUISH_BALL_SINGLE = "您打小号球";
	public const string ROOM_DISTINGUISH_BALL_DOUBL = "您打大号球";
	
	// 换对方
	public const string ROOM_TURN_SELF = "换您击球";
	public const string ROOM_TURN_RIVAL = "换对方击球";
	public const string ROOM_HIT_FOUL = "击球犯规"; // 击球时犯规

    /// <summary>
    /// The break announcement comes in two forms, one for each side.
    /// </summary>
    public const string ROOM_SELF_BEGIN_HIT = "由您开球"; // 本方开球
    public const string ROOM_RIVAL_BEGIN_HIT = "对方开球"; // 对方开球
	
	// 开球犯规提示 少于1球出袋，或未触碰台边
	public const string ROOM_FOUL_LESSPOCKET_OR_HITSIDE = "犯规！开球至少1球落袋或触碰台边";
	// 母球出袋
	public const string ROOM_FOUL_WHITE_POCKET = "母球落袋";
	// 开球打死黑8
	public const string ROOM_FOUL_BEGIN_8_POCKET = "黑8落袋";
	// 游戏超时
	public const string ROOM_FOUL_OUT_TIME = "犯规！击球超时";
	// 首碰不是目标球
	public const string ROOM_FOUL_HIT_RIVAL_BALL = "首碰不是目标球";
	// 无球碰边
	public const string ROOM_FOUL_WITHOUT_HIT_SIDE = "无球碰边";
	// 未碰到任何球
	public const string ROOM_FOUL_WITHOUT_HIT_BALL = "犯规！没有碰触任何球";
	
	// 当前你打的球犯规 连续3次? -> 您连续3次犯规，输掉比赛
	public const string ROOM_FOUL_OVER_SELF_3_FOUL = "您连续3次犯规，输掉比赛";
	// 累计5次超时? -> 您累积5次超时，输掉比赛
	public const string ROOM_FOUL_OVER_SELF_5_TIME_OUT = "您累积5次超时，输掉比赛";
	// 黑8落袋 -> 您黑8失误落袋，比赛结束
	public const string ROOM_FOUL_OVER_SELF_8_POCKET = "您黑8失误落袋，比赛结束";
	
	// 自由击球
	public const string ROOM_FOUL_YOU_GOT_FREE = "您获得自由击球";
	// 当前对手打的球犯规 连续3次
	public const string ROOM_FOUL_OVER_RIVAL_3_FOUL = "对方连续3次犯规";
	// 累计5次超时 -> 对方累计5次超时，您胜出
	public const string ROOM_FOUL_OVER_RIVAL_5_TIME_OUT = "对方累积5次超时，您胜出";
	// 黑8落袋 -> 对方黑8失误落袋，您胜出
	public const string ROOM_FOUL_OVER_RIVAL_8_POCKET = "对方黑8失误落袋，您胜出";

    /// <summary>
    /// This is a fixed end-of-game text for a match ended by time, alongside the foul-based endings
    /// above.
    /// </summary>
    public const string ROOM_FOUL_OVER_TIME_OVER = "比赛时间到，比赛结束";
	
	//对战场特有的提示信息
	public const string ROOM_EARN_CHIP_OVER_WIN_TIP = "恭喜您赚取{0}筹码，把失去的赢回来吧！";
	/// <summary>
	/// The win tip takes the earned chips in {0}, while the lose tip is fixed text.
	/// </summary>
	public const string ROOM_EARN_CHIP_OVER_LOSE_TIP = "很遗憾您挑战失败了，加油吧！";
	public const string ROOM_EARN_CHIP_BTN_LOSE = "继续挑战";
	public const string ROOM_EARN_CHIP_BTN_WIN = "我会努力的";
	public const string ROOM_SERVER_KICK_USER = "未知错误，您被踢出房间";
	public const string ROOM_CONNECT_ERROR_KICK_USER = "网络状态不稳定，请检查网络设置";
	
	// 断线重连
	public const string ROOM_CONNECT_ERROR = "您与服务器断开连接\n正在自动重连\n请耐心等待...";
	// 断线重连失败
	public const string ROOM_CONNECT_ERROR_DELAY = "网络似乎不给力哦！\n球局仍在进行中，\n请尽快检查网络设置";
	/// <summary>
	/// DELAY says the match is still running and asks for a quick return, while NO_GAME sends the
	/// player back to the hall. Both use \n to split the message over three lines.
	/// </summary>
	public const string ROOM_CONNECT_ERROR_NO_GAME = "网络似乎不给力哦！\n请返回大厅，\n尽快检查您的网络设置";
	
	// 聊天输入框默认文字
	public const string ROOM_INPUT_CHAT = "请输入内容...";
	/// <summary>
	/// Repair takes the cost or item text in {0}, e.g. 修复200 for 200.
	/// </summary>
	public const string Store_NO_Chip = "没有商品可以提供购买！";
	public const string Repair = "修复{0}";
	
	// 退出界面按钮
	public const string Quit_Submit_Label = "再来一局";
	public const string Quit_Cancel_Label = "退出";

    /// <summary>
    /// Three placeholders in order: winner name, place of the win, and chips won. Each sits in its
    /// own hex token with a [-] closer.
    /// </summary>
    public const string Board_Horn_Label = "恭喜 [FFFF00]{0}[-] 在 [FCEA27]{1}[-]凭借精湛球技 赢得[FCEA27]{2}[-]筹码！";
    public const string Welcome_To_Pool = "欢迎进入乐游台球，您将在这里获得世界级台球体验！";

    // 支付相关
    public const string Net_Off_Line = "无法连接服务器，请检查您的网络!";
    /// <summary>
    /// The payment texts from here to Pay_Success are fixed, with no placeholders. Pay_Success
    /// tells the player to restart if goods are not received.
    /// </summary>
    public const string Data_Parse_Error = "数据解析出错!";
    public const string PayCode_Error = "计费码配置错误，请联系管理员!";
    public const string Goods_Error = "商品配置出错，请联系管理员!";
    public const string Order_Failure = "下单失败，请稍后重试!";
    public const string Pay_Failure = "支付失败，请稍后重试!";
    public const string Pay_Success = "支付成功！若未及时收到商品，请重启游戏后查看";


    // 乐游币兑换界面
    public const string Weicome_To_Exchange = "欢迎来到兑奖中心，抽奖更有惊喜哦！";
    /// <summary>
    /// Lottery takes the cost in {0} and MyBcoins takes the current balance.
    /// </summary>
    public const string Exchange_Lottery_Text = "消耗{0}乐游币";
    public const string Exchange_MyBcoins_Text = "当前乐游币：{0}";
    public const string Exchange_Success = "兑换成功";
    public const string Exchange_Doing = "正在兑换...";
    /// <summary>
    /// ChipsAward appends 筹码 after {0}, while CueAward does not. With CueAward, {0} must therefore
    /// be the item's full display name.
    /// </summary>
    public const string Exchange_ChipsAward = "恭喜你获得\n[FFF01B]{0}[-]筹码";
    public const string Exchange_CueAward = "恭喜你获得\n[FFF01B]{0}[-]";
    public const string Ticket_NOT_Enough = "乐游币不足，快去做日常任务赚取乐游币吧！";

    /// <summary>
    /// {0} is the online count placed after the coloured label, e.g. 1200 gives the label followed
    /// by 1200.
    /// </summary>
    public const string ONLINE_PLAYER_LABEL = "[00CBF1]在线玩家[-] {0}";

    public const string Award_Message_Push = "您有一笔筹码未领取哦！完全免费哟！";

    /// <summary>
    /// These one- or two-character fragments carry no placeholder and are meant to be joined with
    /// numbers by the caller. plus_symbol and minus_symbol mark gains and losses.
    /// </summary>
    public const string Sign_Win = "赢";
    public const string Sign_Lose = "输";
    public const string Sign_Win2 = "胜";
    public const string Sign_Lose2 = "负";
    public const string Sign_Per = "倍";
    public const string Award = "奖金:";
    public const string LOW = "低于";
    public const string plus_symbol = "+";
    public const string minus_symbol = "-";
    public const string MSG_LOGINSSO_FAILED = "登录失败，请稍后重试...";
    /// <summary>
    /// {0} is followed by a literal percent sign, so the caller passes a percentage: 42 gives
    /// Loading...... 42%, while 0.42 would show 0.42%.
    /// </summary>
    public const string LOAD_PROGRESS_TEXT = "Loading...... {0}%";
    public const string MSG_INTOGAME_LOADING = "正在进入房间，请稍后... ...";
    public const string MSG_INTOGAME_ERROR = "正在进入房间，请稍后... ...";

    public const string Msg_Net_Slow_Waiting = "您网络有点慢，数据发送中，请稍候...";
    public const string Msg_Still_Gaming_Quickly_Back = "球局仍在进行中，请检查网络，尽快回到游戏中";

    // 头像上传
    public const string MSG_PHOTO_SUCCESS = "头像上传成功！";
    public const string MSG_PHOTO_FAILED = "头像上传失败！";

    //新手攻略界面
    public const string Newhand_Fail_get = "您已经领取了新手奖励";
    public const string Newhand_succ_get = "恭喜您获得了{0}筹码的新手奖励！";
    /// <summary>
    /// {0} is inserted after the colon and space as given, so the caller decides whether it is a
    /// count, a fraction like 3/6, or a percentage.
    /// </summary>
    public const string Newhand_Progress = "进度： {0}";
    public const string Newhand_1_title = "快速定位瞄准线";
    public const string Newhand_1_content = "点击球桌任意位置，可快速定位瞄准线，点击波纹区域试试";
    public const string Newhand_2_title = "移动瞄准线";
    public const string Newhand_2_content = "在球桌任意区域滑动调整瞄准线，试着与红色虚线重合";
    public const string Newhand_3_title = "微调瞄准线";
    public const string Newhand_3_content = "滑动微调标尺微调瞄准线，试着与红色虚线重合";
    public const string Newhand_4_title = "调整母球击球面位置";
    public const string Newhand_4_content = "拇指按着母球往下移动，试着将击球点移至黄色目标点";
    public const string Newhand_5_title = "出杆击球";
    public const string Newhand_5_content = "拇指向下滑动预选力度，松开完成一次击球，试着将1号球击入袋中";
    public const string Newhand_6_title = "自由球";
    public const string Newhand_6_content = "在球桌任意区域移动母球，试着将母球移至黄色区域";
    public const string Newhand_5_title1 = "击球任务";
    /// <summary>
    /// content1 states the 1000-chip reward as literal text, while content2 describes the same task
    /// without a reward.
    /// </summary>
    public const string Newhand_5_content1 = "将桌面上的所有目标球击落袋，奖励1000筹码";
    public const string Newhand_5_content2 = "将桌面上的所有目标球击落袋";
    public const string Newhand_8_title = "您出师啦";
    /// <summary>
    /// The 3000-chip amounts in this and the next message are literal, not placeholders.
    /// </summary>
    public const string Newhand_8_content = "您学完了高手秘籍，获得3000筹码";
    public const string Newhand_Message1 = "您学完了新手教程，获得3000筹码";
    public const string Newhand_Message2 = "您已经掌握了基础的球技，开启您的大师之路吧";
    public const string Newhand_Message3 = "您学完了新手教程，赶快一展您的球技吧";
    public const string Newhand_Message4 = "您的球技愈发成熟，可以大展身手啦";

    //单机相关
    public const string StandAlone_Tips_Less_Chips = "您的筹码不足";
    public const string StandAlone_Tips_Unlock_Need = "解锁关卡";
    /// <summary>
    /// Two placeholders around a hyphen, e.g. (2, 5) gives 第2-5关.
    /// </summary>
    public const string StandAlone_Level_Name = "第{0}-{1}关";
    public const string StandAlone_Over_Title_Succ = "挑战成功";
    public const string StandAlone_Over_Title_Fail = "挑战失败";
    public const string StandAlone_Unlock_Fail = "未满足解锁条件";
    public const string StandAlone_Unlock_Succ = "解锁关卡成功，您消费{0}筹码";
    public const string StandAlone_Sub_Succ = "同步单机数据成功";
    public const string StandAlone_Sub_Fail = "同步单机数据失败";
    public const string StandAlone_Level_Com_Last = "请先完成上一关";
    /// <summary>
    /// The first foul template takes the number of strokes removed and the second the seconds
    /// removed, e.g. 5 gives 犯规，扣除5秒.
    /// </summary>
    public const string StandAlone_Foul_Minus_Cue = "犯规，扣除{0}杆";
    public const string StandAlone_Foul_Minus_CountDown = "犯规，扣除{0}秒";
    /// <summary>
    /// {0} is the speaker shown before the colon inside a hex token, and {1} is the star count
    /// needed. Hints 2 and 3 reuse only {0}.
    /// </summary>
    public const string StandAlone_NextLevelHint = "[ff5895]{0}:[-]收集{1}颗星星才可以继续下一个关卡，加油哦!";
    public const string StandAlone_NextLevelHint2 = "[ff5895]{0}:[-]恭喜您！您当前拥有的星星数足够，可以继续下一关卡啦！";
    public const string StandAlone_NextLevelHint3 = "[ff5895]{0}:[-]恭喜您！您已解锁所有关卡！";
    public const string StandAlone_EnterOffLineHall = "无法连接到网络，已进入单机模式";
    public const string StandAlone_HaveNetToConnect = "已连接到网络，请尝试重新连接";
    public const string StandAlone_Reconnect = "重新连接";
    public const string StandAlone_NormalToOffLineHall = "与服务器断开连接，已进入单机模式";

    //挑战赛
    public const string Match_Preliminaries = "预选赛";
    public const string Match_Semifinals = "半决赛";
    public const string Match_Finals = "决赛";
    public const string Match_Champion = "冠军";
    public const string Match_Win_Next = "恭喜您成功晋级下一场";
    public const string Match_Lose_Stop = "很遗憾您被淘汰了！";
    public const string Match_Over_Tips_1 = "恭喜您成功晋级半决赛！";
    public const string Match_Over_Tips_2 = "恭喜您成功晋级决赛！";
    public const string Match_Over_Tips_3 = "恭喜您赢得冠军！";
    public const string Match_Over_Tips_4 = "恭喜您赢得亚军！加油！";
    /// <summary>
    /// {0} is a count of seconds written directly before a literal s, so passing 5 gives 5s.
    /// </summary>
    public const string Match_Over_Down_tips = "[06BD74]{0}s[-]后自动关闭";
    public const string Match_Rival_GiveUp = "对手弃权，您获得晋级比赛资格";
    /// <summary>
    /// Unlike GMAE_ID_STR, this template carries the closing parenthesis and a {0} for the
    /// identifier.
    /// </summary>
    public const string Match_Player_Info_ID = "(游戏ID:{0})";

    //其他账号登陆
    public const string Login_Password_No_Same = "两次输入的密码不一致，请重新输入密码";
    public const string Login_Phone_Number_Error = "手机号码有误，请重新输入";
    public const string Login_No_Phone_Info = "信息不全，请认真核查";
    public const string Login_No_Phone_Code = "请输入验证码";

    //服务端message
    public const string ERROR_RECONNECT_FAILED = "上局游戏已结束";
    public const string ERROR_SERVER_ERROR = "网络错误，请重新启动游戏";
    public const string ERROR_NOT_MY_TURN = "你的网络不佳，击球超时！";
    public const string ERROR_DIFF_TABLE_INFO = "双方球局数据不一致，正在等待服务器重新读取。";
    public const string ERROR_MATCH_REPAIR = "比赛场正在维护，请稍后再试！";
    public const string ERROR_SERVER_MORE_CHIP = "您的筹码超过要进入场次上限，请选择更高级的场次进行游戏";

    //服务端kick原因
    public const string ERROR_SERVER_KICK_0x0109 = "你的账户已在别处登陆，请重新登陆游戏";
    /// <summary>
    /// The kick messages are fixed texts. Their names carry the kick code as it stands and are the
    /// only link between a code and its text.
    /// </summary>
    public const string ERROR_SERVER_KICK_0x0200 = "您的帐号在别处登录";
    public const string ERROR_SERVER_KICK_0x0201 = "长时间未操作，您被踢出房间";
    public const string ERROR_SERVER_KICK_0x0202 = "网络不佳，与服务器断开链接";
    public const string ERROR_SERVER_KICK_0x0203 = "服务器维护中，请稍后再试";
    public const string ERROR_SERVER_KICK_0x0206 = "数据异常，球局作废";

    //球杆错误码
    public const string ERROR_SERVER_CUE_0x0111 = "系统错误，请重新登录游戏！";
    /// <summary>
    /// The cue error texts are fixed, with no placeholders.
    /// </summary>
    public const string ERROR_SERVER_CUE_0x0112 = "该道具不存在，请重新登录游戏！";
    public const string ERROR_SERVER_CUE_0x0113 = "道具已过期，无法使用！";
    public const string ERROR_SERVER_CUE_0x0114 = "修复后可继续使用！";
    public const string ERROR_SERVER_CUE_0x0115 = "筹码不足，修理失败！";
    public const string ERROR_SERVER_CUE_0x0116 = "道具已是最新状态，无需修复";
    public const string ERROR_SERVER_CUE_0x0117 = "您的账户已过期，请重新登陆游戏";

    //php错误码
    public const string ERROR_PHP_2 = "网络出错，请稍后再试！";
    /// <summary>
    /// The number in each ERROR_PHP name is part of the identifier only. Nothing in this class
    /// looks a text up by code, so matching a code to its message is left to callers.
    /// </summary>
    public const string ERROR_PHP_5 = "你的账号已被封，无法登陆游戏！";
    public const string ERROR_PHP_100 = "您的账号在别处登录，请重新登录！";
    public const string ERROR_PHP_103 = "您长时间无操作，请重新登录！";
    public const string ERROR_PHP_104 = "您已领取过破产补助，无法重复领取！";
    public const string ERROR_PHP_112 = "破产补助领取时间未到，无法领取";
    public const string ERROR_PHP_113 = "您当前未破产，无法领取破产补助！";
    public const string ERROR_PHP_114 = "您已领取过登陆奖励，无法重复领取！";
    public const string ERROR_PHP_115 = "您当前未升级，无法领取升级奖励！";
    public const string ERROR_PHP_116 = "您已领取过升级奖励，无法重复领取！";
    public const string ERROR_PHP_117 = "您的登陆信息验证出错，请重新登陆！";
    public const string ERROR_PHP_118 = "您已领取过新手教程奖励，无法重复领取！";
    public const string ERROR_PHP_119 = "您上传的图片格式错误，请上传png、jpg、jepg格式的图片！";
    public const string ERROR_PHP_120 = "您的头像上传失败，请重新上传！";
    public const string ERROR_PHP_10230 = "您当前获得的星星不足，无法解锁该关卡！";
    public const string ERROR_PHP_10231 = "您当前筹码数不足，无法解锁该关卡！";
    public const string ERROR_PHP_10300 = "您当前未完成此任务，无法领取乐游券奖励";
    public const string ERROR_PHP_10301 = "您已领取过乐游券奖励，无法重复领取！";
    public const string ERROR_PHP_10302 = "您的乐游券不足，无法兑换此奖品！";
    public const string ERROR_PHP_10303 = "兑换系统未到开放时间，请您在开放时间内兑换奖品!";
    public const string ERROR_PHP_10304 = "该奖品已被兑换完毕，您当前无法兑换此奖品！";
    public const string ERROR_PHP_10305 = "该奖品还未上线，您无法兑换此奖品！";
    
    /// <summary>
    /// The ERROR_P_JD texts are fixed. Some carry a trailing space that is shown as written.
    /// </summary>
    public const string ERROR_P_JD_10450 = "手机验证码发送失败"; 
    public const string ERROR_P_JD_10451 = "手机验证码验证失败 "; 
    public const string ERROR_P_JD_10452 = "手机号不存在 "; 
    public const string ERROR_P_JD_10453 = "两次验证码不一致"; 
    public const string ERROR_P_JD_10454 = "手机已经绑定过 "; 
    public const string ERROR_P_JD_10455 = "登录错误，账号或密码错误";
    public const string ERROR_P_JD_10500 = "IOS支付成功回调失败 ";
	
	// shop错误码
    public const string ERROR_PHP_11001 = "配置不存在"; 
    /// <summary>
    /// The shop error texts take no arguments.
    /// </summary>
    public const string ERROR_PHP_11002 = "该道具不可卖，无法购买该道具"; 
    public const string ERROR_PHP_11003 = "您的筹码不足，无法购买该道具"; 
    public const string ERROR_PHP_11004 = "您的乐游币不足，无法购买该道具";
    public const string ERROR_PHP_11005 = "您的乐游币不足，无法购买该道具";
    public const string ERROR_PHP_11006 = "您未到达该道具的解锁等级，无法购买该道具";
    public const string ERROR_PHP_11007 = "无法重复购买该道具";
    public const string ERROR_PHP_11008 = "道具发货失败";
    public const string ERROR_PHP_11009 = "您没有该道具，没法使用该道具";
    public const string ERROR_PHP_11010 = "道具回收失败";
    public const string ERROR_PHP_11011 = "无法修复该道具";
    public const string ERROR_PHP_11012 = "您的修复费用不足，无法修复该道具";
    public const string ERROR_PHP_11013 = "道具修复失败";
    public const string ERROR_PHP_11014 = "耐久度不足，无法继续使用该道具";
    public const string ERROR_PHP_11015 = "您的球杆不存在，无法操作该球杆";
    public const string ERROR_PHP_11016 = "道具扣费失败";
	
	//任务错误码
	public const string ERROR_PHP_12000 = "任务已经完成";
	/// <summary>
	/// The task error texts are fixed.
	/// </summary>
	public const string ERROR_PHP_12001 = "任务不存在";
	public const string ERROR_PHP_12002 = "网络错误，请重新启动游戏";
	
	//好友错误码
	 public const string ERROR_PHP_10400 = "该玩家已经是您的好友";
	 /// <summary>
	 /// The friend error texts are fixed. ERROR_PHP_10404 has the same wording as
	 /// FriendPlayerNotExist further down.
	 /// </summary>
	 public const string ERROR_PHP_10401 = "您的好友数目已经达到上限";
	 public const string ERROR_PHP_10402 = "该玩家已经在您的黑名单里";
	 public const string ERROR_PHP_10403 = "您的黑名单人数已经达到上限";
	 public const string ERROR_PHP_10404 = "该用户不存在";

    //shop 提示信息
    public const string Shop_Durable_Str = "耐久度 ";
    /// <summary>
    /// Current value first, maximum second: (80, 100) gives 耐久度 80/100. The next constant is the
    /// fixed form with dashes in place of both numbers, and Shop_Durable_Str above is the bare
    /// prefix ending in a space.
    /// </summary>
    public const string Shop_current_durable = "耐久度 {0}/{1}";
    public const string Shop_NO_abrasion_durable = "耐久度 --/--";
    /// <summary>
    /// Six positional values, each on its own line: power, spin, aim and time bonuses, an
    /// experience multiplier after x, and the durability text. A call with fewer than six arguments
    /// throws FormatException.
    /// </summary>
    public const string Shop_Property_description = "力量  +{0}\n旋转  +{1}\n瞄准  +{2}\n时间  +{3}\n经验  x{4}\n耐久度  {5}";
    /// <summary>
    /// Min and max templates each take the level bound in {0}.
    /// </summary>
    public const string Shop_Unable_buy_LevelMin = "购买失败！购买等级最低为{0}级";
    public const string Shop_Unable_buy_LevelMax = "购买失败！购买等级最高为{0}级";
    public const string Shop_Repair_str = "修理";
    public const string Shop_Recycle_succ = "回收成功！获得{0}筹码!";
    public const string Shop_Buy_succ = "购买成功!";
    /// <summary>
    /// {0} is the cue's name inside a hex token. The my-cues label in the same text is literal.
    /// </summary>
    public const string Shop_Buy_Cue_Succ = "您获得[ffff00]{0}[-]球杆！请到[ffff00]'我的球杆'[-]使用！";
    public const string Shop_Change_Cue_InHall = "装备成功!";
    /// <summary>
    /// Rival and self variants both take the cue name in {0} between 【 】.
    /// </summary>
    public const string Shop_Rival_Change_Cue_Succ = "对手成功切换[FFF000]【{0}】[-]球杆,一大波猛烈的攻击即将来临！";
    public const string Shop_Self_Change_Cue_Succ = "成功切换[FFF000]【{0}】[-]球杆,一杆在手，天下我有！";
    public const string Shop_Cue_Repair_Succ = "您的球杆修复成功，快用它来战斗吧！";
    /// <summary>
    /// The fallback cue name is literal text here, not a placeholder.
    /// </summary>
    public const string Shop_Cue_Change_To_Default = "当前球杆耐久度已为0，已切换成[FFF000]【杆准球杆】[-]！";
    public const string Shop_IOS_Pay_Succ = "您的商品即将发送给您，请耐心等待，如有疑问请联系相关客服！";

    /// <summary>
    /// Each tutorial hint opens with a highlighted term in a hex token, then its explanation.
    /// </summary>
    public const string NewHandCountDown = "[FF0000]倒计时：[-]需在规定时间内完成击球，否则犯规";
    public const string NewHandColorHit = "[FF0000]花色：[-]决定你击打的球组";
    public const string NewHandTinyModify = "[FF0000]微调,[-]精细调整球杆方向";
    public const string NewHandSpinHit = "[FF0000]加塞：[-]调节出杆时的击球点";
    public const string NewHandClubHit = "[FF0000]球杆,[-]，点击这里可切换球杆";
    public const string NewHandGameoverHint1 = "误入黑八或最后击入黑八时母球同时落袋，都将判输";
    /// <summary>
    /// The ball ranges 1~7 and 9~15 are literal text.
    /// </summary>
    public const string NewHandGameoverHint2 = "开球后第二杆将区分花色（非同时击入不同花色）。全色球（1~7号），花色球（9~15号）";
    public const string NewHandGameoverHint3 = "区分花色后，需将己方球组全部落袋后（不论球序），方可击打8号球";
    public const string NewHandGameoverHint4 = "善于使用左侧的微调及加塞，可以更好地控制出杆方向及母球走位";
    public const string NewHandGameoverHint5 = "系统将收取赢家一定数量的台费";
    public const string Lock_for_min_level = "Lv.{0}解锁";
    /// <summary>
    /// {0} is the remaining time text placed before 后, and {1} the points regained. For example,
    /// 5分钟 and 10 give 5分钟后+10点.
    /// </summary>
    public const string Energy_recover_hint = "{0}后+{1}点";

    /// <summary>
    /// Pick by rank band: top_three takes the rank, top_hundred the rank and points still needed,
    /// and top_out only the points needed.
    /// </summary>
    public const string Rank_top_three = "您排第{0}名，位居[f6ff00]名人堂[-]。";
    public const string Rank_top_hundred = "您排第{0}名，再赢{1}大师分进[f6ff00]TOP3[-]。";
    public const string Rank_top_out = "未入榜！再赢{0}大师分进[f6ff00]TOP100[-]。";

    //任务提示
    public const string Task_not_open = "该任务为锁定状态";
    public const string Task_Group_is_over = "该组任务已经完成";
    public const string Task_can_get = "你有任务奖励可以领取";

    // 好友结点
    public const string FriendAddToBlackList = "请输入要加入黑名单的玩家ID";
    public const string FriendSearchMid = "请输入您要查找的ID";
    public const string FriendAddSucc = "添加成功";
    public const string FriendAddFriendSucc = "添加好友成功";
    public const string FriendDeleteSucc = "删除成功";
    public const string FriendDeleteFriendSucc = "删除好友成功";
    /// <summary>
    /// {0} is the level after Lv. and {1} the title, each in its own hex token.
    /// </summary>
    public const string FriendLevelInfoStr = "[4DED45]Lv.{0}[-] [F6E731]{1}[-]";
    public const string FriendGameIdStr = "(游戏ID: {0})";
    public const string FriendPlayerNotExist = "该用户不存在";
    public const string FriendForbidAddSelfFriend = "不能添加自己为好友";
    public const string FriendAlreadyAdd = "对方已经是您的好友了";
    public const string FriendForbidAddSelfBlack = "不能添加自己进黑名单";
    public const string FriendAddFriendStr = "添加好友";
    public const string FriendAddFriendAlreadyStr = "已添加";
    public const string FriendSelfStr = "自己";
    public const string Friend_RivalStr = "对方";

    /// <summary>
    /// Each status template takes the friend's name in {0} directly before the status phrase.
    /// </summary>
    public const string Friend_Status_Offline = "{0}离线";
    public const string Friend_Status_In_Hall = "{0}在大厅";
    public const string Friend_Status_In_Room_No_Rival = "{0}在房间等待中";
    public const string Friend_Status_In_Room_Battle = "{0}在房间对战中";
    public const string Friend_Status_In_Match = "{0}在比赛场";

    /// <summary>
    /// {0} is the challenger's name, and {1} is inserted before 约战请求. Each sits in the same hex
    /// token.
    /// </summary>
    public const string Friend_Challenge_Receive = "[D8DFFF][FCEA27]{0}[-]向您发起[FCEA27]{1}[-]约战请求";
    public const string Friend_Challenge_Rival_Reject = "{0}拒绝了您的约战请求";
    /// <summary>
    /// {0} is the rival's name and {1} the seconds left, shown on a second line after \n.
    /// </summary>
    public const string Friend_Challenge_Informimg_Rival = "正在通知[FCEA27]{0}[-] \n倒计时:{1}秒";
    public const string Friend_Challenge_Try_Again = "有人比您先发起约战请求，请稍后再试";
    public const string Friend_Challenge_Fail_Due_To_BlackList = "你在对方黑名单中，约战失败";

    public const string Friend_OPP_Version_Diff = "对方版本与您不一致，无法约战";
    public const string Friend_OPP_Version_Low = "对方版本过低，无法约战";

    //其他登向界面
    public const string Login_phone_title = "账号登陆";
    public const string Login_input_phone_elvevex_number = "请输入手机号码/旧乐游账号";
    public const string Login_input_phone_number = "请输入手机号码";
    public const string Login_input_phone_password = "请输入密码";
    public const string Login_input_phone_password_again = "请输入确认密码";
    public const string Login_input_phone_ver = "请输入验证码";

    public const string Login_input_elvevex_number = "请输入乐游账号";
    public const string Login_title_elvevex = "乐游账号登陆";
    public const string Login_title_phone_regist = "账号注册";
    public const string Login_title_phone = "手机号码登陆";
    public const string Login_title_phone_find = "找回密码";
    /// <summary>
    /// The reward amount and item name are literal, so a changed reward means editing this text.
    /// </summary>
    public const string Login_award_text1 = "当前为游客模式，为了您的账号安全，建议使用以上方式登录游戏，首次使用手机方式登录可获得[FFFF00]3000筹码[-]和[FFFF00]捷豹SLP01球杆[-]哦";
    /// <summary>
    /// {0} is meant for one of the three Login_target_ values that follow. Passing
    /// Login_target_phone gives 您当前使用的手机账号登陆，账号更安全.
    /// </summary>
    public const string Login_award_text2 = "您当前使用的{0}账号登陆，账号更安全";
    public const string Login_target_phone = "手机";
    public const string Login_target_weixin = "微信";
    public const string Login_target_weibo = "微博";
    
    // 通用跑马灯
    public const string NewPointNameTips = "恭喜您获得 {0} 称号！";
    /// <summary>
    /// {0} is the unlocked room's name, placed directly before 解锁了.
    /// </summary>
    public const string NewUnlockRoomTips = "{0} 解锁了，快来玩吧！";

    //支付名称转换
    public static Dictionary<int, string> PayModeName = new Dictionary<int, string>() 
	{
		{0,"短信"},
		{215,"OPPO支付"},
		{110,"华为支付"},
		{127,"联想支付"},
		{136,"360支付"},
		{171,"微信支付"},
		{198,"银联"},
		{238,"安智支付"},
		{244,"支付宝"},
		{99,"苹果支付"}
	};
}
