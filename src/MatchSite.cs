/// <summary>
/// Status follows the SiteStatus numbering, so casting to SiteStatus gives the same meaning.
/// </summary>
public struct MatchSite{
	//  站点号
	public int Site;
	//  状态 0自己胜利  1自己失败  2空位站点  3自己正在击球   4对方正在击球   5轮空   6自己已放弃
	public int Status;
	// 用户mid
	public int Mid;
	//  剩余击球时间
	public int LastTime;
	// 剩余球数
	public int LastBall;
}
