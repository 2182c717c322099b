namespace Elvevex.Net{
/// <summary>
/// Hall and profile requests; each value equals the CmdClient member of the same meaning.
/// </summary>
public enum EggCmd{
	// 大厅在线人数实时广播
	CMD_BILLIARDS_GAMEONLINE                    = 0x00001010, // 4112
	// 竞技赛 再次进入房间
	CMD_BILLIARDS_REDISTRIBUTIONROOM            = 0x00001020, // 4128
	// 查询连进球数
	CMD_BILLIARDS_STARMULTIPLE                  = 0x0000010D, // 269
	// 用户基本信息
	CMD_BILLIARDS_USERINFO_BASICINFO            = 0x0000011E, // 286
	// 用户数值信息
	CMD_BILLIARDS_USERINFO_BASEVALUE            = 0x00000125, // 293
	// 用户装备信息
	CMD_BILLIARDS_USERINFO_BASEEQUIP            = 0x0000011F, // 287
}
}
