namespace data{
//   大厅私人房信息
public struct HallPriRoomData{
	// 房间ID
	public int roomID;
	// 房主的Mid;
	public int createID;
	// 房间等级
	public int roomLevel;
	// 房间底分
	public long roomBaseChip;
	// 房间人数
	public int roomHumanNum;
	// 桌子编号
	public int tableID;
	// 私人房视距 1-短视距 2-长视距  3不限
	public int lightOfSight;
	// 私人房约战时预留字段
	/// <summary>
	/// 1-红点 0-白点 3无红点
	/// </summary>
	public int reserve;
	// 房间名称 
	public string roomName;

}
}
