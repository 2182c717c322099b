namespace data{
/// <summary>
/// Chip fields are long, while counts and points are int.
/// </summary>
public struct GameOverUserData{
	//  用户id
	public int userID;
	//  本局赢得的总金币数
	public long userWinTotalChips;
	//  用户目前总金币
	public long userTotalChips;
	//  增加的竞技接分数
	public int userAddLadder;
	//  用户目前的竞技积分
	public int userTotalLadder;
	//  增加的排名变化
	public int userAddRank;
	//  用户当前排名
	public int userCurrRank;
	//  本局增加的经验值
	public int userAddExp;
	//  剩余球杆
	public int userLeftBallNum;
	//  犯规次数
	public int userFoulNum;
	//  进球
	public int userEnterBallNum;
	//  最大连击
	public int userMaxLinkage;
	/// <summary>
	/// Multi-ball count, the counterpart of userMultiBallNum in RealTimeMultipleData.
	/// </summary>
	public int userMultiBall;
	//  比赛积分  比赛得分
	public int userPoint;
	//  评级
	public int userRate;
	//  体力值 如果是随机赛为活力值
	public int userPower;
	//  增加的体力
	public int userAddPower;
	//  下次体力恢复时间 如果是随机赛则为下次活力值恢复时间
	public int userPowerTime;

}
}
