/// <summary>
/// winChips is the gain for this match and totalChips is the balance after it, both long to hold
/// large balances.
/// </summary>
public struct MatchOverUserData{
	//  用户mid
	public int mid;	
	// 获得的总金币数
	public long winChips;
	// 用户目前所有金币数
	public long totalChips;
	//  经验加成
	public int addExp;
	//  竞技积分加成  
	public int addPoint;
	/// <summary>
	/// ranking is the final place in this match.
	/// </summary>
	public int ranking;
}
