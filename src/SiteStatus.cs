/// <summary>
/// Numbering matches the Status codes in MatchSite and MatchEnterResult, so those ints can be cast
/// directly.
/// </summary>
public enum SiteStatus
{
	// 自己胜利
	Win=0,
	// 自己失败
	Lose=1,
	// 空位站点
	Nobody = 2,
	// 自己正在击球
	Shoot=3,
	// 对方正在击球
	UShoot=4,
	// 轮空
	Waiting=5,
	// 自己已放弃
	Giveup = 6,	
}
