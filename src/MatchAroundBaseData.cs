/// <summary>
/// gameTime is in seconds, so 300 means a five-minute game.
/// </summary>
public struct MatchAroundBaseData{
	// 房间id
	public int roomID;
	//  所在阶段关数
	public int stage;
	// 奖励金额
	public int championAward;
	//  单盘总时间 单位秒
	public int gameTime;
}
