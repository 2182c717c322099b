/// <summary>
/// Per-turn state for a match; the time fields are remaining counts that shrink as the turn goes
/// on.
/// </summary>
public struct MatchChangTurnData{		
	// 回合
	public int turn;
	//  犯规类型
	public int foulType;
	//  击球次数累计 累计每个回合的击球次数
	public int hitTotalCue;
	//  连杆
	public int currentLinkage;
	//  击球剩余时间
	public int hitTime;
	//  当前出手剩余总时间
	public int currentLeftTotalTime;
	// 换杆剩余次数
	public int cueLeftUse ;
}
