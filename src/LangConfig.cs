/// <summary>
/// Lang config.
/// </summary>
public class LangConfig
{
	public LangConfig ()
	{
	}
	
	/// <summary>
	/// Holds every display string by numeric id. It stays null until init runs, and getString and
	/// getStringWithParam use that null as their trigger for lazy loading.
	/// </summary>
	private static string[] LangArr =null;
	
	/// <summary>
	/// Builds a fresh array and fills it with fixed text. A second call discards the previous array
	/// and rebuilds it with the same contents.
	/// </summary>
	public static void init()
	{
		// The 509 slots cover ids 0 to 508, but only some are filled. Ids 104–107, 172–200,
		// 205–249, 271–299 and 306–500 stay null, and any id outside 0–508 makes both lookups
		// throw IndexOutOfRangeException.
		LangArr = new string[509];
		//初始化所有文字对象
		LangArr[0] = "胜";
		LangArr[1] = "负";
		LangArr[2] = "经验值达到";
		
		LangArr[3] = "比赛即将开始";
		
		LangArr[4] = "您应该击打全色球！";
		LangArr[5] = "您应该击打双色球！";
		LangArr[6] = "轮到您进行击球！";
		LangArr[7] = "轮到对方进行击球！";
		LangArr[8] = "失误！母球入袋！";
		LangArr[9] = "击球失误，交换击球选手";
		LangArr[10] = "黑八提前入袋，比赛结束！";	
		// Entries with {n} placeholders are format strings meant for getStringWithParam. Read
		// through getString they come back with the braces intact, and \n becomes a line break in
		// the shown text.
		LangArr[11] = "筹码不足，赛场下限为\n 【 {0} 】 筹码\n建议您进入更低底筹场进行游戏";
		LangArr[12] = "很抱歉，您的网络不稳定\n是否继续尝试";
		LangArr[13] = "您获得发球权";
		LangArr[14] = "对方获得发球权";		
		LangArr[15] = "无有效球触边";		
		LangArr[16] = "无有效球触碰";		
		LangArr[17] = "进入球桌";
		LangArr[18] = "超时，交换击球选手";
		LangArr[19] = "游客";
		
		LangArr[20] = "台球新人";
		
		LangArr[21] = "网络延迟，房间连接断开，请返回大厅";
		LangArr[22] = "确定要退出游戏么？";
		LangArr[23] = "正在重连";
		LangArr[24] = "重连成功";
		LangArr[25] = "请检查你的网络设置";
		
		LangArr [26] = "结算赢家球局  总共{0}倍";
		LangArr [27] = "总共  ";
		
		// This entry takes two arguments: getStringWithParam(28, 3, 5) puts 3 in {0} and 5 in {1}.
		// Passing only one argument makes string.Format throw FormatException.
		LangArr [28] = "{0}连杆！-{1}秒！";
		LangArr [29] = "善用连杆奖励，在{0}秒内清台";
		LangArr [30] = "挑战失败！请再接再厉";
		LangArr [31] = "挑战成功！总共用时{0}秒";
		LangArr [32] = "恭喜你诞生新的记录！总共用时{0}秒";
		LangArr [33] = "guess";
		LangArr [34] = "91账户";
		LangArr [35] = "×";
		LangArr [36] = "游客登录";	
		LangArr [37] = "9 1登录";
		LangArr [38] = "新浪微博";
		LangArr [39] = "腾讯账号";
		LangArr [40] = "返回上一步， +{0}秒";
			 
		LangArr [41] = "请 领 取 由 博 雅 台 球 推 广 中 心 免 费 赞 助 的";
		LangArr [42] = "{0} 筹 码 ，祝 您 好 运 ！";
		LangArr [43] = "（每日限领一次）";
		LangArr [44] = "输入信息...";
		LangArr [45] = "登录失败，请检查您的网路";
		LangArr [46] = "请登陆后再进行联网游戏";
		LangArr [47] = "（您只可进行单人挑战）";
		LangArr [48] = "我们再来一局吧~~";	
		LangArr [49] = "您获得每日奖励 {0} 筹码";
		
		LangArr [50] = "您的网络恢复稳定";
		LangArr [51] = "（您可登陆进行网上对战）";
		LangArr [52] = "{0}，欢迎您回来!";
		
		LangArr [53] = "努力上传中，请稍等";
		LangArr [54] = "重   试";
		LangArr [55] = "上传失败，请检查网络连接";
		LangArr [56] = "确   定";
		LangArr [57] = "上传头像成功";
		LangArr [58] = "网路信号差，与房间断开连接";
		
		// Bracketed tags such as [900000]...[-] are part of the stored text. Neither lookup method
		// interprets or strips them.
		LangArr [59] = "读取信息失败，请[900000]刷新[-]页面";
		
		LangArr [60] = "LOADING...";
		LangArr [61] = "正在提交...";
		LangArr [62] = "提交成功，感谢支持";
		LangArr [63] = "成功提交问卷获得 {0} 筹码";
		LangArr [64] = "博雅台球";		//分享title
		LangArr [65] = "提交失败";
		LangArr [66] = "请求中...";
		LangArr [67] = "提交成功，感谢您的支持";
		LangArr [68] = "提交失败，请检查网络连接";
		LangArr [69] = "点击编辑问题...";
		LangArr [70] = "正在处理，请等待...";
		LangArr [71] = "您获得破产补助 {0} 筹码";
		
		LangArr [72] = "至";
		LangArr [73] = "进行中";
		LangArr [74] = "接受挑战";
		LangArr [75] = "领取奖励";
		LangArr [76] = "已领取奖励";
		LangArr [77] = "领取奖励失败";
		LangArr [78] = "\n完成任务获得筹码+{0}";
		LangArr [79] = "\n完成任务获得经验+{0}";
		LangArr [80] = "\n完成任务获得道具+{0}";
		LangArr [81] = "任务完成";
		LangArr [82] = "恭喜，您已经完成全部日常任务";
		LangArr [83] = "恭喜，您已经完成全部成长任务";
		LangArr [84] = "正在登录服务器";
		LangArr [85] = "正在获取职业生涯列表";
		LangArr [86] = "休闲场";
		LangArr [87] = "标准场";
		LangArr [88] = "专业场";
		LangArr [89] = "大师场";
		LangArr [90] = "领取时间未到，请稍后点击领取。";
		LangArr [91] = "恭喜获得在线时长奖励{0}筹码";
		LangArr [92] = "领取奖励失败";
		LangArr [93] = "正在获取任务列表……";
		LangArr [94] = "正在获取排行榜信息……";
		LangArr [95] = "请输入所在城市";
		LangArr [96] = "点击输入个性签名";
		LangArr [97] = "这家伙很懒，什么都没有留下～";
		LangArr [98] = "地球";
		LangArr [99] = "正在接收...";
		LangArr [100] = "休闲";
		LangArr [101] = "标准";
		LangArr [102] = "专业";
		LangArr [103] = "大师";
		//特殊情况
		LangArr [108] = "博雅球友";
		LangArr [109] = "￥";
		LangArr [110] = "价格：";
		LangArr [111] = "筹码";
		LangArr [112] = "当前筹码";
		LangArr [113] = "获取商品信息";
		LangArr [114] = "下单中。。。";
		LangArr [115] = "您获得{0}筹码";
		// Ids 116, 117 and 118 are assigned again further down. The later assignments overwrite
		// these, so the lookups return the later texts.
		LangArr [116] = "该关卡尚未解锁";
		LangArr [117] = "您的星星未到{0}颗，请继续努力";
		LangArr [118] = "您的等级不足，请联机对局提升等级";
		LangArr [119] = "等级{0}解锁";
		LangArr [120] = "击球犯规，扣{0}杆";
		LangArr [121] = "请先完成当前关卡再进行下一个关卡的挑战";
		LangArr [122] = "恭喜你完成该关卡组";
		
		
		// Replaces the texts stored earlier for 116–118. The writes to 119–122 below store the
		// same text those slots already hold.
		LangArr [116] = "功能暂未开放";
		LangArr [117] = "此关需前一关达到{0}颗星才开启。";
		LangArr [118] = "欢迎各位球友，进入[ff9100]游戏大厅[-]，可与玩家对局[ff9100]提升等级[-]哦。";
		
		
		LangArr [119] = "等级{0}解锁";
		LangArr [120] = "击球犯规，扣{0}杆";
		LangArr [121] = "请先完成当前关卡再进行下一个关卡的挑战";
		LangArr [122] = "恭喜你完成该关卡组";
		
		LangArr [123] = "游 戏 帮 助";
		LangArr [124] = "基 本 玩 法";
		LangArr [125] = "游 戏 流 程";
		LangArr [126] = "筹 码 计 算";
		LangArr [127] = "获 取 筹 码";
		LangArr [128] = "单 机 介 绍";
		LangArr [129] = "界 面 介 绍";
		LangArr [130] = "正在游戏中，请勿中途退赛离场。";
		
		LangArr [131] = "请先刷新房间信息";
		LangArr [132] = "请输入房间名(20字以内)";
		LangArr [133] = "可设置数字密码(10位以内)";
		LangArr [134] = "请输入房间密码";
		LangArr [135] = "房间已加密";
		LangArr [136] = "无法进入房间";
		LangArr [137] = "密码错误";
		LangArr [138] = "房间已满";
		LangArr [139] = "请进入其他房间";
		LangArr [140] = "房间不存在";
		LangArr [141] = "请输入房间 ID";
		LangArr [142] = "请输入房间名";
		LangArr [143] = "房间不存在";
		LangArr [144] = "请输入有效的房间 ID";
		LangArr [145] = "网络繁忙，请稍后重新创建房间";
		LangArr [146] = "请在此输入密码";
		LangArr [147] = "您的密码有误，请再次输入";
		LangArr [148] = "房间满员";
		LangArr [149] = "请选择其他房间";
		LangArr [150] = "房间已加密";
		LangArr [151] = "请选择其他房间";
		LangArr [152] = "版本错误";
		LangArr [153] = "正在创建中...";
		LangArr [154] = "进入中...";
		LangArr [155] = "查询中...";
		
		LangArr [156] = "筹码不足，赛场下限为【{0}】筹码建议您进入更低\n筹码场进行游戏";
		LangArr [157] = "很抱歉，该场次进入上限为【{0}】筹码为保护新人，\n请您移步高底筹场游戏";
		LangArr [158] = "确定";
		LangArr [159] = "取消";
		LangArr [160] = "滑动取消托管";
		LangArr [161] = "托管中... ...";
		LangArr [162] = "正在重新连接球局...";
		LangArr [163] = "上轮球局已结束";
		LangArr [164] = "您还未购买";
		LangArr [165] = "等级不足，赛场开放等级为【Lv > {0}】请进入更低底\n筹场进行游戏";
		LangArr [166] = "等级过高，赛场开放等级为【Lv <= {0}】请进入更高底\n筹场进行游戏";
		LangArr [167] = "当前商品已经不能购买，请下载最新游戏版本";
		LangArr [168] = "无法登入房间，请重新登录游戏";
		LangArr [169] = "博雅账号";
		LangArr [170] = "游客已绑定博雅通行证，请登录";
		LangArr[171] = "博雅用户";
		
		LangArr[201] = "游客用户";
		LangArr[202] = "91用户";
		LangArr[203] = "腾讯用户";
		LangArr[204] = "微博用户";
		
		LangArr[250] = "50    底 筹";
		LangArr[251] = "200   底 筹";
		LangArr[252] = "500   底 筹";
		LangArr[253] = "1000  底 筹";
		
		LangArr[254] = "开启[ffb400]{0}级瞄准线[-]系统";
		
		LangArr[255] = "等待领奖({0})";
		LangArr[256] = "领取奖励({0})";
		
		LangArr[257] = "等级";
		LangArr[258] = "当日清台";
		LangArr[259] = "清台筹码";
		LangArr[260] = "总资产";
		LangArr[261] = "胜局(胜率)";
		
		LangArr[262] = "温馨提示: 本排行榜每隔30分钟刷新，每天00:00重置";
		LangArr[263] = "等级";
		LangArr[264] = "您的网络不稳定，数据传输超时";
		
		LangArr [265] = "您已经连续领奖{0}天，连续登陆3天可进行幸运大抽奖";
		LangArr[266] = "认证成功";
		LangArr[267] = "认证失败，请核实认证信息";
		LangArr[268] = "无法领取当前筹码";
		
		LangArr[269] = "温馨提示: 本排行榜每隔1小时刷新";
		
		LangArr[270] = "第三方用户无法绑定博雅账号";
		
		
		/* 微信 */
		LangArr[300] = "获得球童礼包{0}筹码";
		
		/* 新手引导 */
		LangArr[301] = "[ffb400]欢迎来到《博雅台球》[-]\n      Hi~我是新手引导员[ffb400]Elin[-]，下面让我带您领略我们的游戏魅力吧！[ffb400]仅需几秒[-]即可轻松上手噢！\n\n      请点击屏幕右下方的按钮领取[ffb400]筹码礼包[-]。";
		LangArr[302] = "[ffb400]移动球杆[-]：点击桌面或滑动可移动球杆进行瞄准。";
		LangArr[303] = "[ffb400]击球力度[-]：屏幕右侧的力度条可调节击球力度。";
		LangArr[304] = "[ffb400]击球[-]：点击屏幕右下方的击球按钮即可完成击球。";
		LangArr[305] = "\n恭喜您掌握《博雅台球》的基本操作!\n请先到[ffb400]单人模式[-]下挑战吧！\n期待您将来在[ffb400]联网游戏大厅[-]一展身手哦！";
		// Ids 501–508 follow a run of unfilled slots. 508 is the highest id the array can hold.
		LangArr[501] = "来个三局两胜吧！";
		LangArr[502] = "没问题，多打几局。";
		LangArr[503] = "网络延迟的人伤不起啊！";
		LangArr[504] = "我晕，这样都进！";
		LangArr[505] = "有事先走一步哦，回来再战！";
		LangArr[506] = "我嚓，我真是球技与人品具佳啊！";
		LangArr[507] = "运气也是实力的一部分啊，哈哈！";
		LangArr[508] = "第一次【{0}】筹码 ，第二次【{1} 】筹码";
	}
	
	
	/// <summary>
	/// Returns the raw stored text for an id, loading the table on first use. Unfilled ids return
	/// null, and placeholders are left unformatted.
	/// </summary>
	public static string getString(int i)
	{
		// This null check and the one in getStringWithParam are the only triggers for init, so the
		// table is loaded before it is indexed.
		if(LangArr==null){ init();}
		return LangArr[i];
	}
	
	
	/// <summary>
	/// Gets the string with parameter.
	/// </summary>
	/// <returns>The string with parameter.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="paramArr">Parameter arr.</param>
	public static string getStringWithParam(int id,params object[] paramArr)
	{
		if(LangArr==null){ init();}
		
		// string.Format fills the placeholders from paramArr in order, so getStringWithParam(49,
		// 200) yields the id-49 text with 200 in place of {0}. An unfilled id makes string.Format
		// throw ArgumentNullException, and extra arguments are ignored.
		return string.Format( LangArr[ id ],paramArr);
	}
}
