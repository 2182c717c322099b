using System.Collections.Generic;
namespace data{
//  获取私人房信息
public struct HallPriRoomListData{
	// 总房间数量
	public int TotalRoomNum;
	// 私人房的信息
	public List<HallPriRoomData> list;
   
}
}
