using System.Collections.Generic;
namespace data{
//   登陆大厅返回结果
public struct HallLoginData{
	// 1-登陆成功 0-登陆失败 
	public int result;
	// 错误码  -1大厅ID不匹配 -2游戏appid不匹配
	public int errorCode;
	// 报0
	public int roomID;
	// 玩家的数量暂时用不到，暂时弃用
	public int roomLevel;
	// 报0
	public int roomHallID;
	// 报0
	public int roomType;
	// 场次的数量
	public int levelSiteNum;
	// 场次的信息
	
	public List<HallSiteData> list;

}
}
