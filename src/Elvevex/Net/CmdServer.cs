/*
 * Numeric codes for messages received from the hall and game servers, together with codes for
 * connection and error states. Hall messages sit in 0x1001–0x1044 plus 0x1401, in-game messages in
 * 0x102–0x131, and match messages partly in each range. Many members repeat a CmdClient value,
 * such as heart-beat 0x1001, chat 0x1013, challenge 0x1041/0x1042, ball arm 0x111 and cue change
 * 0x12E. Several replies are the request value plus one, such as 0x1003→0x1004 or 0x130→0x131, but
 * not all: challenge check 0x1039 is answered by 0x1040. Equal numbers need not mean equal
 * meaning, since 0x1033 is Cmd_MatchGame_VS here but Cmd_Match_Out_Room in CmdClient.
 */
namespace Elvevex.Net{
public enum CmdServer{
	#region Magic Number(幻数)
	// 心跳包
	Cmd_Heart_Server                        							= 0x00001001, // 4097
	// 网络连接状态
	Cmd_Connecting                      								= 0x00009000, // 36864
	/// <summary>
	/// The connection and error states use values from 0x4444 to 0x9999, all above the highest
	/// protocol code here (0x1401), so a switch can tell them apart from server commands.
	/// Cmd_ConnectError, Cmd_SendError, Cmd_ReceiveError and Cmd_ServerError pair by name with the
	/// four ErrorCode members, but their numbers differ from ErrorCode's 0–3.
	/// </summary>
	Cmd_Connected                       								= 0x00009999, // 39321
	Cmd_ConnectError                    								= 0x00008888, // 34952
	Cmd_SendError                       								= 0x00007777, // 30583
	Cmd_ReceiveError                    								= 0x00006666, // 26214
	Cmd_ServerError                     								= 0x00005555, // 21845
	Cmd_Connected_Test                  								= 0x00004444, // 17476	
	
	// 创建私人房
	Cmd_Back_Create_PriRoom                								= 0x00001004, // 4100
	// 返回私人房列表
	Cmd_Back_PriRoom_List               								= 0x00001006, // 4102
	// 自我提出房间
	Cmd_Back_Server_Kick_User			 								= 0x00001401, // 5121 
	// 快速加入私人房
	Cmd_Back_Look_For_PriRoom           								= 0x00001008, // 4104
	// 大厅搜索房间返回结果
	Cmd_Back_Allot_Result               								= 0x0000100B, // 4107
	// 请求无错误
	Cmd_Back_Hall_Error                 								= 0x0000100C, // 4108
	// 大厅消息回调
	Cmd_Back_Hall_Login_Result          								= 0x0000100D, // 4109
	/// <summary>
	/// This is one of three kick codes. It sits in the hall range next to the hall login result,
	/// while Cmd_Back_Server_Kick_User is 0x1401 and Cmd_Back_Game_Server_Kick_User is 0x119 in the
	/// game range.
	/// </summary>
	Cmd_Back_Hall_Kick_User             								= 0x0000100E, // 4110
	// arena场 大厅登陆结果返回
	Cmd_Back_Private_Room_Allocation	                				= 0x00001044, // 4164
	// 大厅在线人数实时广播
	Cmd_Online_Count_New                								= 0x00001011, // 4113
	// 刷新金币/钻石的数量
	Cmd_Refersh_Assets                  								= 0x00001012, // 4114
	// 公告
	Cmd_Message_Boardcast               								= 0x00001019, // 4121
	// 大厅聊天
	Cmd_Chat_Public_Message                    							= 0x00001013, // 4115
	// 查询在线状态
	Cmd_Back_Player_Online_Status       								= 0x00001038, // 4152
	// 好友对战-是否有对手匹配返回
	Cmd_Back_Hall_Challenge_Rival_Check 								= 0x00001040, // 4160
	// 好友对战-发送对战邀请
	Cmd_Hall_Challenge_Rival            								= 0x00001041, // 4161
	// 好友对战-回应邀请
	Cmd_Back_Hall_Challenge_Rival       								= 0x00001042, // 4162
	// 推荐广告返回
	Cmd_ElvevexAd_Control                 								= 0x00001043, // 4163

	// 游戏登陆结果
	Cmd_Back_Game_Login_Result          								= 0x00000102, // 258
	// 对手进入房间游戏
	Cmd_Back_Rival_Enter_Room           								= 0x00000103, // 259
	// 对手掉线游戏
	Cmd_Back_Rival_Level_Room           								= 0x00000104, // 260
	// 对手断线游戏
	Cmd_Back_Rival_Drop_Off             								= 0x00000105, // 261
	// 游戏开始
	Cmd_Back_Game_Begin                 								= 0x00000107, // 263
	// 回应能否击球
	Cmd_Back_Hit_Ball                   								= 0x00000109, // 265
	// 开始出手
	Cmd_Back_Begin_Hit                  								= 0x0000010A, // 266
	// 更换出手方(发刷新金币，刷新经验由客户端自己发)
	Cmd_Back_Change_Hit                 								= 0x0000010B, // 267
	// 自由球特性返回
	Cmd_Back_Star                       								= 0x0000010E, // 270
	// 区别花色球 645
	Cmd_Back_Distinguish_Ball           								= 0x0000010F, // 271
	// 转发聊天表情
	Cmd_Back_Chat_Exp                   								= 0x00000110, // 272
	// 接受发球请求
	Cmd_Back_Move_Put_White_Ball        								= 0x00000112, // 274
	// 要球
	Cmd_Back_Put_White_Ball             								= 0x00000121, // 289
	/// <summary>
	/// At 0x113 this value falls between the white-ball code 0x112 and user exit 0x114, although it
	/// is listed after 0x121. List position has no effect because every value is explicit.
	/// </summary>
	Cmd_Back_Rotation                   								= 0x00000113, // 275
	// 小局退出房间
	Cmd_Back_User_Exit                  								= 0x00000114, // 276
	// 游戏结束
	Cmd_Back_Game_Over                  								= 0x00000116, // 278
	Cmd_Power_Game_Result               								= 0x00000127, // 295
	// 重连
	Cmd_Back_Reconnect                  								= 0x00000117, // 279
	// 经典赛再来一局返回
	Cmd_Back_Again                      								= 0x00000118, // 280
	// kick用户
	Cmd_Back_Game_Server_Kick_User      								= 0x00000119, // 281
	// 修改球的位置
	Cmd_ReccSucc_Table_info             								= 0x0000011A, // 282
	// 实时倍数
	Cmd_Real_Multiple                   								= 0x0000011B, // 283
	// 修改视距
	Cmd_Move_Ball_Arm                  									= 0x00000111, // 273
	// 玩家击球实时包
	Cmd_Hit_Ball_Package                								= 0x00000108, // 264
	/// <summary>
	/// These are equal in name and value to the three CmdClient user-info members, and likewise run
	/// 0x11E, 0x125, 0x11F.
	/// </summary>
	Cmd_User_Base_Info                  								= 0x0000011E, // 286
	Cmd_User_Value_Info                 								= 0x00000125, // 293
	Cmd_User_Equip_Info                 								= 0x0000011F, // 287
	// 进入竞技场回调
	Cmd_Match_Enter_Room								                = 0x00000128, // 296
	// 每局出手的回调
	Cmd_Match_Change_Turn                              					= 0x00000129, // 297
	// 竞技场赛事结束
	Cmd_Match_Game_Over                 								= 0x0000012A, // 298
	// 更换球杆回调
	Cmd_Back_Change_Cue                 								= 0x0000012F, // 303
	// 更换球杆请求
	Cmd_Change_Cue						                				= 0x0000012E, // 302
	// 修杆
	Cmd_Back_Repair_Cue                 								= 0x00000131, // 305

	// 进入竞技场回调
	Cmd_EnterMatch_Result											    = 0x0000102B, // 4139
	// 竞技场比赛结果数据
	Cmd_MatchGame_Info												    = 0x0000102C, // 4140
	//  竞技场比赛开始	
	Cmd_MatchGame_Start												    = 0x0000102D, // 4141
	// 竞技场比赛阶段更新数据 
	Cmd_MatchGame_Update											    = 0x0000102E, // 4142
	//  竞技场变更之后推荐的用户数据  
	Cmd_MatchGame_NewPlayer											    = 0x0000102F, // 4143
	// 竞技场准赛信息
	Cmd_MatchGame_VS												    = 0x00001033, // 4147
	// 竞技场放弃回调
	Cmd_MatchGiveUp_Result											    = 0x0000012D, // 301
	// 每阶段结束
	Cmd_MatchGame_End												    = 0x00001034, // 4148
	// 竞技场赛事结束
	Cmd_MatchGame_Over												    = 0x00001032, // 4146
	// 对手放弃提示
	Cmd_Rival_GiveUp_Game											    = 0x00001035, // 4149

	/// <summary>
	/// At 0x12C this sits one below Cmd_MatchGiveUp_Result (0x12D) and is the only member placed
	/// after the match block.
	/// </summary>
	Cmd_MathcROOM_Login_Result                          				= 0x0000012C,// 300
	#endregion


}
}
