namespace GameNet.NetWork
{
	public enum PARSE_RESULT
	{
		SUCCESS =			0,		/* 接收解析数据包成功 */
		PACKET_CORRUPT =        -1,		/* 接受到的数据包已经损坏 */
		INVALID_CMD =			-2,		/* 接收到的命令号无效 */
		INVALID_VER =			-3,		/* 接收到的数据包版本错误 */
		INVALID_SIZE =			-4,		/* 接收到的数据包，数据长度无效 */
		DECODE_FAILED =		-5,		/* 解密失败，数据包核心信息不完整 */
	}
	
	/* 连接相关的接口以及信号 */
	public interface ISocketCallback
	{
		void ConnectSucceed();
		void Chat();
	}

	/* 网络传输协议包相关
	 * 注意，目前使用的封包方式，值数据类型为3位，最大数字为8位，实际应该远小于这个限制。
	 * 所以，安全的命令号不要超过此限制。
	 */
	public enum ERL_CMD
	{
		/// <summary>
		/// Command codes are kept within the width limit noted above.
		/// </summary>
		SERVER_CMD_SYNC = 1,//服务端发给客户端心跳检测包
		CLIENT_CMD_SYNC = 2,//客户端发给服务端心跳检测包
		
		CMD_CLIENT_LOGIN = 257,//客户端登录的命令
		CMD_CLIENT_LOGOUT = 258,//客户端退出登录的命令
		CMD_CLIENT_CHAT = 259,//客户端发起聊天的命令
		/// <summary>
		/// 266 is unused in this range.
		/// </summary>
		CMD_CLIENT_BC_ALL_USERS = 260,
		CMD_CLIENT_BC_FRIENDS = 261,
				
	
		CMD_CLIENT_ENTER_ROOM = 262,//客户端每台游戏机的命令
		CMD_CLIENT_LEAVE_ROOM = 263,
		CMD_CLIENT_SET_STATUS = 264,
		CMD_CLIENT_GET_ROOM_USER = 265,
		/// <summary>
		/// The join-game code sits outside the sequential range.
		/// </summary>
		CMD_CLIENT_JOIN_GAME = 275,//进入游戏

		CMD_CLIENT_CREATE_ROOM = 267,
		
		CMD_CLIENT_LIST_PRIVATE_ROOM = 269,//组队，列出已经创建的房间
		CMD_CLIENT_SEARCH_ROOM = 270,//按指令加入房间
		CMD_CLIENT_ENTER_PRIVATE_ROOM = 268,//点击房间，进入房间
		
		
		CLIENT_CMD_CONNECT_GAMESERVER = 2314,//客户端以Http方式向长连接服务端发送请求，要求连接指定游戏服务器
		
		SERVER_CMD_RES_CONN_GAMESEVER = 2315,//服务器返回Http数据请求给客户端
		SERVER_CMD_LOGINSUCCESS = 513,//游戏登录成功
		
		SERVER_CMD_LOGINERR = 514,//服务器告诉客户端，该客户端登录游戏serverID错误或者用户或者密码错误
		
		SERVER_CMD_KICK_OUT = 515,//该客户端已被踢出
		
	
		/// <summary>
		/// 520 is shared with SERVER_CMD_LIST_PRIVATE_ROOM, so the two cannot be told apart by
		/// value.
		/// </summary>
		SERVER_CMD_RES_ROOM_USER = 520,//服务器响应用户列表在房间
		SERVER_CMD_RES_JOIN_GAME = 517,//服务器响应加入游戏
		SERVER_CMD_RES_CREATE_ROOM = 518,//服务器响应建立房间
		
		SERVER_BC_USER_LOGIN = 769,//服务器广播用户进入游戏（自己登陆也会收到，客户端注意判断）
		SERVER_BC_USER_LOGOUT = 770,//服务器广播用户退出游戏（自己推出也会收到，客户端注意判断）
		SERVER_BC_UPDATE_ROOM_USER = 771,//服务器广播房间里面的用户列表有变化
		SERVER_BC_UPDATE_ROOM_COUNTS = 772,//服务器广播更新房间内人数
		
		SERVER_CMD_RES_LABA_ERR = 528,  //服务器返回指定的服务区人数超过最大值
		
		SERVER_CMD_BACK_ONLINE_NUM=277,//服务器返回在线人数
		
		/// <summary>
		/// This duplicates the value of SERVER_CMD_RES_ROOM_USER.
		/// </summary>
		SERVER_CMD_LIST_PRIVATE_ROOM = 520,//服务器通知组队房间列表
		
		SERVER_CMD_SEARCH_ROOM = 521,//服务器通知搜索到房间
		SERVER_CMD_RES_ENTER_PRIVATE_ROOM = 519,//服务器响应进入组队房间
		
		
		SERVER_BC_ActivityInfo = 525,//服务器下发活动信息包
		
		SERVER_CMD_UPDATEVERSION = 526,//服务器检测到客户端版本有更新
		
		SERVER_CMD_HORSE_RACE_LAMP_MSG = 524,//服务器发送跑马灯信息
	};
	
	public enum CLIENT
	{
		CLIENT_MSG_MOUSE_MOVE = 0x2001, 	/* 客户端有鼠标移动 */
		CLIENT_MSG_MOUSE_DOWN = 0x2002, 	/* 客户端有鼠标按下 */
		
		CLIENT_MSG_MOUSE_UP = 0x2003, 		/* 客户端有鼠标松开 */
		
		CLIENT_MSG_IN_HAND = 0x2018, 		/* 客户端有出杆的动作 */
		
		CLIENT_MSG_PUT_DOWN_WHITE = 0x201b,	/* 客户端采用摆白球模式*/
		
		
		/// <summary>
		/// This shares the value 0x2003 with CLIENT_MSG_MOUSE_UP.
		/// </summary>
		CLIENT_COMMAND_BALL_INFO = 0x2003,  //命令球的当前状态信息

		CLIENT_MSG_TAKE_TURNS= 0x2011,    //交换
		
		CLIENT_MSG_GAME_AGAIN= 0x2014,//客户端通知服务器继续再玩
		
		USER_GET_GIFT = 4353,	//礼物奖励
		
		CLIENT_MSG_VERSION_AND_FROM = 8233,//客户端发送更新版本号
		
	};
	
	public enum GENERAL
	{
		/* 针对Client端GameSocket类，也就说GameClient到GateSever之间的状态和交互命令号 */
		CONNECTSUCCEED = 0x101,
		/// <summary>
		/// Takes the next value after CONNECTSUCCEED, which is 0x102, and CONNECTCLOSE takes 0x103.
		/// </summary>
		CONNECTFAILED,
		CONNECTCLOSE,
		
		CLIENT_COMMAND_LOGIN			= 0x2019, 	/* 请求登陆到服务器 */
		CLIENT_COMMAND_LOGOUT			= 0x1002, 	/* 主动请求退出 */
		CLIENT_COMMAND_USER_CHAT		= 0x1003, 	/* 用户发送聊天消息 */
		CLIENT_COMMAND_SEND_FACE		= 0x1004, 	/* 客户端发送出表情包的命令   发到server上面 */
		
		SERVER_COMMAND_LOGIN_ERR		= 0x1005, 	/* 登陆失败：原因（1）没有该用户名（2）密码错误  这个信息就是bm发来的*/
		SERVER_COMMAND_OTHER_ERR		= 0x1006, 	/* 其他错误 */
		SERVER_COMMAND_LOGIN_SUCCESS	= 0x1007, 	/* 登陆成功消息 */
		SERVER_COMMAND_LOGOUT_SUCCESS	= 0x1008, 	/* 退出成功确认消息 */
		SERVER_COMMAND_RECONNECT_SUCCESS	= 0x1009, 	/* 聊天重登陆成功消息 才能发送聊天数据*/
		SERVER_COMMAND_CHAT_HISTORY		= 0x100A, 	/* 聊天历史 */
		SERVER_BROADCAST_SYSMSG			= 0x100B, 	/* 系统消息 */
		SERVER_BROADCAST_PAUSESERVER	= 0x100C,	/* 维护服通知 */
		SERVER_BROADCAST_USER_LOGIN		= 0x100D, 	/* 某用户登陆广播 */
		SERVER_BROADCAST_USER_LOGOUT	= 0x100E, 	/* 某用户退出广播 */
		
		/// <summary>
		/// The sync commands use small values separate from the 0x1000 range.
		/// </summary>
		CLIENT_COMMAND_SYN			= 0x0a, 	/* 客户端请求同步，走GameLobby代理的同步流程 */
		SERVER_BROADCAST_SYN		= 0x0b,		/* GameLobby代理的服务器端应答的同步命令 */
		
	};
	
	/* 游戏逻辑
	 */
	public enum SERVER
	{
		SERVER_MSG_LOGIN_SUCCESS = 0x201a,   //通知指定用户登录成功
		SERVER_MSG_BREAK_OFF = 0x2010,   //通知指定用户打断
		SERVER_MSG_TAKE_TURNS = 0x2012,   //通知指定用户开球
		
		SERVER_MSG_GAME_WILL_STAET = 0x200e,   //游戏将要开始
		
		SERVER_MSG_GAME_OVER	= 0x2013,   //游戏结束
		
		SERVER_COMMAND_EXPRE_TALK = 0x2017,	//表情
		
		SERVER_MSG_DIFFERENT_BALL_COLOR	= 0x2016, 	/* 不同球色通知 */
		
		SERVER_OPP_LOGIN			= 0x201c, 	/* 对方登陆消息 */
		SERVER_OPP_LOGOUT			= 0x201d, 	/* 对方离开消息 */
		
		SERVER_MSG_RECONNECT_SUCCESS		= 0x201e, 	//重登陆成功
		
		SERVER_MSG_PLAYER_OFFLINE		= 0x2022, 	//客户端发送断线重连的时候，如果对方已经掉线，那么服务器直接给予客户端提示：对方已经掉线
		
		SERVER_MSG_OPP_RECONNECTSUCCESS		= 0x2023, 	//对方重登陆成功
		
		SERVER_MSG_PLAY_AGAIN = 0x2024,//服务器发送继续玩的回复
		
		VERIFI_BOX_TIME				= 0x1102, 	/* 验证奖励倒计时命令 */
		
		SERVER_MSG_STAR_BAG = 0x2030,//宝箱信息
		
		SERVER_MSG_STAR_NOTICE = 0x400c,//新币奖局通知
		
		/***********************德州牌局相关**********************/
		
		SERVER_MSG_READY_TO_HIT	= 0x3002, 	/* 到达叫牌测试 */
		SERVER_COMMAND_SIT_FAILED	= 0x3001, 	/* 坐下失败 */
		SERVER_COMMAND_DEAL_CARD	= 0x3002, 	/* 发牌 */
		SERVER_COMMAND_CAN_NOT_PLAY	= 0x3003, 	/* 不能玩游戏，原因：等待其他玩家，积分不够，无筹码买入积分 */
		SERVER_COMMAND_RELOAD_DATA	= 0x3004, 	/* 请求客户端重置数据 */
		SERVER_COMMAND_STOP_GAME	= 0x3005, 	/* 停止一局游戏 */
		SERVER_COMMAND_USER_WIN		= 0x3006, 	/* 发送奖赏 */
		SERVER_COMMAND_INVALID_PROP	= 0x3009, 	/* 服务器返回无效的道具 */
		
		
		
		SERVER_BROADCAST_USER_SIT	= 0x4001, 	/* 某用户坐下 */
		SERVER_BROADCAST_USER_STAND	= 0x4002, 	/* 某用户站起 */
		SERVER_BROADCAST_START_GAME	= 0x4003, 	/* 广播开始发牌 */
		SERVER_BROADCAST_USER_CALL	= 0x4004, 	/* 用户叫牌 */
		SERVER_BROADCAST_USER_OPEN	= 0x4005, 	/* 话牌外面的两张JQKA */
		SERVER_BROADCAST_USER_DICE_RESULT	= 0x4006, 	/* 用户摇骰子的结果 */
		SERVER_BROADCAST_STOP_GAME	= 0x4007, 	/* 一局结束广播 */
		SERVER_BROADCAST_READY_START	= 0x4008,	/* 广播结束，倒计时 */
		SERVER_BROADCAST_BREAK_GAME	= 0x4009, 	/* 广播用户弃牌 */
		SERVER_BROADCAST_USER_GIFT_BUY = 0x400b, 	/* 广播用户购买的礼物 */
		/************************************************************/
		
		SERVER_DETECT_CONN	= 0x7001, 	/* 检测客户端是否断线的命令，正常情况下客户端不需要发送此命令到服务器 */
		CLIENT_ECHO_CONN	= 0x7002, 	/* 客户端设计为能够应答服务器的SERVER_DETECT_CONN命令 */		
		CLIENT_CMD_CONNECT_GAMESERVER = 2049,	//客户端以Http方式向数据平台服务端发送请求，要求连接指定游戏服务器
		
		CLIENT_COMMAND_SEND_GIFE		= 0x802, 	/* 客户端发送礼物的命令  发到server上面 */
		
		SERVER_COMMAND_PACKETVERERR	= 0x902, 	/* 客户端数据包版本错误 */
	};
	
	public enum SERVER_ERR
	{
		USERCHIPIN_ERR					= 0x3001,/* 用户下注错误，原因：无该用户 */
		/// <summary>
		/// This shares 0x3002 with USERCHIPIN_ERR's neighbour range and with
		/// SERVER.SERVER_COMMAND_DEAL_CARD.
		/// </summary>
		COMMAND_PACKETVERERR	= 0x3002, 	/* 客户端数据包版本错误 */
	}
	
	/* 常量定义
	 */
	public enum PACKET
	{
		/// <summary>
		/// Receive buffer sizes in bytes.
		/// </summary>
		TCP_MIN_BUFFER =			1024,	/* TCP 最小接受缓冲区 */
		TCP_DEFAULT_BUFFER = 	8192,	/* TCP 默认接受缓冲区 */
		TCP_MAX_BUFFER = 		16384,	/* TCP 最大接受缓冲区 */
	}
	
	/* 内置常量定义
	 */
	public enum DEFINITIONS
	{
		/// <summary>
		/// These mirror the SERVER values so the two enums stay in step.
		/// </summary>
		SERVER_DETECT_CONN		= (int)SERVER.SERVER_DETECT_CONN, 	/* 服务器检测连接 */
		CLIENT_ECHO_CONN		= (int)SERVER.CLIENT_ECHO_CONN, 		/* 客户端应答检测连接 */
		SERVER_PACKET_VER		= 1, 					/* 包的版本 */
		SERVER_PACKET_SUBVER	= 1, 					/* 包的子版本 */
		/// <summary>
		/// This many missed checks count as a dropped connection.
		/// </summary>
		CONBROKEN_INERVAL		= 10, 					/* 掉线确认次数 */
		DETECT_CONN_TIME		= 30, 					/* 心跳检测时间定时器参数 */
		
		CLIENT_CMD_CONNECT_GAMESERVER	= (int)SERVER.CLIENT_CMD_CONNECT_GAMESERVER, 		/* 连接GameServer */
		SERVER_CMD_CONNECT_GAMESERVER_SUCCESS	= 0x901, 			/* 连接GameServer 成功 */
		/// <summary>
		/// This has the same value as SERVER_COMMAND_PACKETVERERR in SERVER.
		/// </summary>
		SERVER_CMD_CONNECT_GAMESERVER_FAILED	= 0x902, 				/* 连接GameServer 失败 */
	}
}
