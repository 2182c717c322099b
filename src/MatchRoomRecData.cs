/// <summary>
/// turn and selfTarget both use 0 to mean no active player or no target, so zero must not be read
/// as the first side or ball.
/// </summary>
public struct MatchRoomRecData{
	//  是否重连成功
	public int reconnection;
	//  是否登录成功
	public int succ;
	//  桌子id-房间id
	public int roomID;
	//  竞技场房间等级(冠、亚枪等)
	public int roomLevel;
	// 比赛进入阶段(冠、亚、季)
	public int stage;
	// 阶段冠军奖励
	public int championAward;
	// 当前总杆数（仅作为记录用，不影响比赛结果）
	public int curTotalCue;
	// 当前连杆数（仅作为记录用，不影响比赛结果）
	public int curLinkage;
	// 指示用户下次击球角色（0:没有角色-比赛结束，1:白球,2:黄球,3:红球,4:花球）
	public int selfTarget;
	// 指示当前出手方，0：无出手，1：左方，2：右方
	public int turn;
	// 自己的总击球时间
	public int totalLeftHitTime;
	// 当次击球时长
	public int loseHitTime;
	// 当次视距
	public int lineOfSightType;
	// 当前击球时间
	public int hitTime;
	// 是否有自由球（0︰否，1：是）
	public int freeBall;
	// 对方当前连杆数
	public int rivalCurLinkage;
	// 对方总剩余击球时间
	public int rivalTotalLeftHitTime;
	// 对手玩家信息
	public PlayerData rivalPlayerData;
	// 错误码
	public int errorCode;
	//  当前用户可用使用的换杆次数
	public long someParm;
}
