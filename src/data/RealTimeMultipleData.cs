namespace data{
/// <summary>
/// Each count is paired with its own multiplier; totalMultiple is the combined total.
/// </summary>
public struct RealTimeMultipleData{
//   用户的标记
	public int userID;
//  最大连击数
	public int userMaxLinkage;
//  最大连击倍数
	public int userMaxLinkageMultiple;
// 并杆数
	public int userMultiBallNum;
// 并杆倍数
	public int userMultiBallMultiple;
// 对方剩余球数
	public int RivalLeftBallNum;
// 对方剩余球数倍数
	public int leftBallMultiple;
// 对方犯规数
	public int rivalFoulNum;
// 对方剩余球数倍数
	public int foulMultiple;
// 进球数
	public int enterBallNum;
// 进球倍数
	public int enterBallNumMultiple;
// 星球数量
	public int starNum;
// 星球倍数
	public int starMultiple;
// 总倍数
	public int totalMultiple;

}
}
