/// <summary>
/// Status uses the same codes as SiteStatus: 0 to 6.
/// </summary>
public struct MatchEnterResult{
	// 重新进入 0 正常进入  1 串入(标识用户入赛服后，会继续送入一条进入比赛成功的数据)
	public int Reconnect;
	// 是否进入比赛成功
	public int Success;
	// 进场比赛的站点
	public int Position;
	// 跳转界面
	public int RoomLevel	;
	// 比赛场的大厅id
	public int RoomHallID;
	// 比赛房间id
	public int RoomId;
	// 场上其他的用户信息列表
	public int Site;
	// 状态 0自己胜利  1自己失败  2空位站点  3自己正在击球   4对方正在击球   5轮空   6自己已放弃
	// result成功时，如果收到对应站点数据为空，设置状态为轮空
	public int Status;

	// 错误码  -1: 查询轮空房间 竞技场场次Count >增加阶段场次ExtraCount
	public int ErrCode;
	//  拓展字段 取第i位 0 轮空 1 胜利 2 失败 3 放弃
	public long Extends;
}   
