/*
 * Numeric command codes on the client side of the protocol, each set explicitly. Hall requests use
 * 0x1001–0x1042, in-game requests use 0x101–0x132, and match requests such as enter, quit and info
 * go back to the 0x1000 range. Several members carry the same value as a CmdServer member, for
 * example heart-beat 0x1001, chat 0x1013, challenge 0x1041 and 0x1042, hit-ball package 0x108 and
 * cue change 0x12E. A lookup by number in either enum therefore gives the matching name.
 */
namespace Elvevex.Net{
public enum CmdClient{
	#region Magic Number(幻数)
	
	// 心跳包
	Cmd_Heart_Client                    = 0x00001001, // 4097
	// 大厅登录
	Cmd_Login_Hall                      = 0x00001002, // 4098
	// 创建私人房
	Cmd_Creat_Private_Room              = 0x00001003, // 4099
	// 获取私人房列表
	Cmd_Get_PriRoom_List                = 0x00001005, // 4101
	// 快速比赛点击
	Cmd_Allot_Room                      = 0x00001007, // 4103
	// 搜索房间
	Cmd_Look_For_PriRoom                = 0x00001008, // 4104
	// 快速加入私人房
	Cmd_Join_PriRoom					= 0x0000100A, // 4106
	// 大厅在线人数实时广播
	Cmd_Game_Online                     = 0x00001010, // 4112
	// 大厅聊天
	Cmd_Chat_Public_Message				= 0x00001013, // 4115
	// 聊天开关
	Cmd_Chat_Public_Enabled             = 0x00001036, // 4150
	// 查询在线状态
	Cmd_Player_Online_Status            = 0x00001037, // 4151
	// 好友对战-是否有对手匹配
	Cmd_Hall_Challenge_Rival_Check		= 0x00001039, // 4153
	// 好友对战-发送对战邀请
	Cmd_Hall_Challenge_Rival            = 0x00001041, // 4161
	// 好友对战-回应邀请
	Cmd_Back_Hall_Challenge_Rival       = 0x00001042, // 4162

	// 游戏服务登录
	Cmd_Game_Server_Login               = 0x00000101, // 257
	// 私人房游戏服务器登录
	Cmd_Private_Game_Server_Login       = 0x00000132, // 306
	// 游戏准备
	Cmd_Game_Server_Prepare             = 0x00000106, // 262
	/// <summary>
	/// Same value, 0x108, as CmdServer.Cmd_Hit_Ball_Package.
	/// </summary>
	Cmd_Hit_Ball_Package                = 0x00000108, // 264
	// 开始击球
	Cmd_Hit_Balls_Send                  = 0x0000010C, // 268
	Cmd_Get_New_Star                    = 0x0000010D, // 269
	// 随机赛再来一局
	Cmd_Again                           = 0x00000115, // 277

	// 退出游戏
	Cmd_Back_User_Exit					= 0x00000114, // 276
	/// <summary>
	/// Every member sets its own value. A member inserted above this line without one would take
	/// 0x115, the value of Cmd_Again, and C# accepts that duplicate silently. This value, 0x111,
	/// also equals CmdServer.Cmd_Move_Ball_Arm.
	/// </summary>
	Cmd_Move_Ball_Arm                   = 0x00000111, // 273
	// 要球（放回白球）
	Cmd_Back_Move_Put_White_Ball		= 0x00000112, // 274
	// 自由球
	Cmd_Back_Put_White_Ball             = 0x00000121, // 289
	/// <summary>
	/// These three match CmdServer's user-info codes in name and value; their values run 0x11E,
	/// 0x125, 0x11F, not in list order.
	/// </summary>
	Cmd_User_Base_Info                  = 0x0000011E, // 286
	Cmd_User_Value_Info                 = 0x00000125, // 293
	Cmd_User_Equip_Info                 = 0x0000011F, // 287
	// 断线重连
	Cmd_Get_Table_Info                  = 0x00000122, // 290
	// 切后台
	Cmd_Lose_Focus						= 0x00000126, // 294
	// 竞技赛 再次进入房间
	Cmd_Redistribution_Room				= 0x00001020, // 4128
	// 竞技赛 退赛
	Cmd_Match_Out_Room                  = 0x00001033, // 4147
	// 换杆
	Cmd_Change_Cue						= 0x0000012E, // 302
	// 修杆
	Cmd_Repair_Cue						= 0x00000130, // 304
	// 进入竞技场
	Cmd_Match_Enter						= 0x0000102A, // 4138
	// 取消排队
	Cmd_Match_Quit						= 0x00001030, // 4144
	// 竞赛主界面
	Cmd_Match_Info						= 0x00001031, // 4145
	#endregion  

}
}
