namespace Elvevex.Net{
/// <summary>
/// Client requests to the hall and room server; each value equals the CmdClient member of the same
/// meaning.
/// </summary>
public enum JavaCppCmd{
	// 心跳包
	CPP_BILLIARDS_HEART                         = 0x00001001, // 4097
	// 大厅登录
	CPP_BILLIARDS_LOGIN_HALL                    = 0x00001002, // 4098
	// 创建私人房
	CPP_HALL_CREATE_PRIVATE_ROOM                = 0x00001003, // 4099
	// 获取私人房列表
	CPP_HALL_GET_PRIVATE_ROOM_LIST              = 0x00001005, // 4101
	// 请求房间匹配
	CPP_REQUEST_ROOM_ASSIGMENTS                 = 0x00001007, // 4103
	// 搜索房间
	CPP_LOOK_FOR_PRIVATE_ROOM                   = 0x00001008, // 4104
	// 进入私人房
	CPP_USER_ENTER_PRIVATE_ROOM                 = 0x0000100A, // 4106
	// 游戏服务登录
	CPP_BILLIARDS_LOGIN                         = 0x00000101, // 257
	// 私人房游戏服务器登录
	CPP_PRIVATEBILLIARDS_REQUEST_JOIN_ROOM      = 0x00000132, // 306
	// 换杆
	CPP_BILLIARDS_CHANGE_CUE                    = 0x0000012E, // 302
	// 修杆
	CPP_BILLIARDS_REPAIR                        = 0x00000130, // 304
	// 请求比赛入场
	CPP_REQUEST_MATCH_PLACE_IN                  = 0x0000102A, // 4138
	// 退出匹配队列
	CPP_BILLIARDS_MATCHING_QUIT                 = 0x00001030, // 4144
	// 请求比赛信息
	CPP_BILLIARDS_REQ_MATCHING_INFO             = 0x00001031, // 4145
	// 退出比赛区域
	CPP_USER_OUT_MATCH_PLACE                    = 0x00001033, // 4147
	// 查询在线状态
	CPP_BILLIARDS_FRIENDSTATUS                  = 0x00001037, // 4151
	// 好友对战-是否有对手匹配
	CPP_BILLIARDS_REQUEST_INVITATION_VERIFY     = 0x00001039, // 4153
	// 好友对战-发送对战邀请
	CPP_BILLIARDS_INVITATION                    = 0x00001041, // 4161
	// 好友对战-回应邀请
	CPP_BILLIARDS_INVITATION_RESULT             = 0x00001042, // 4162
}
}
