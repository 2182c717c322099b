namespace Elvevex.Net{
/// <summary>
/// In-room requests. Most values equal the CmdClient member of the same meaning; CHATEXP and TURN
/// have none there and take the code of the server's forward (Cmd_Back_Chat_Exp, Cmd_Back_Rotation).
/// </summary>
public enum EggCmd_Output{
	// 游戏准备
	P2P_BILLIARDS_READY                         = 0x00000106, // 262
	// 玩家击球实时包
	P2P_BILLIARDS_BALLPOSITION                  = 0x00000108, // 264
	// 击球结果
	P2P_BILLIARDS_HITBALL                       = 0x0000010C, // 268
	// 聊天表情
	P2P_BILLIARDS_CHATEXP                       = 0x00000110, // 272
	// 修改视距
	P2P_BILLIARDS_MOVEARM                       = 0x00000111, // 273
	// 移动白球
	P2P_BILLIARDS_MOVE_PUTCUEBALL               = 0x00000112, // 274
	// 转动
	P2P_BILLIARDS_TURN                          = 0x00000113, // 275
	// 退出游戏
	P2P_BILLIARDS_BACK                          = 0x00000114, // 276
	// 再来一局
	P2P_BILLIARDS_TOUTAN                        = 0x00000115, // 277
	// 摆白球
	P2P_BILLIARDS_PUTCUEBALL                    = 0x00000121, // 289
	// 断线重连请求桌子信息
	P2P_BILLIARDS_TABLEINFO                     = 0x00000122, // 290
	// 切后台
	CMD_BILLIARDS_PLAY_BG                       = 0x00000126, // 294
}
}
