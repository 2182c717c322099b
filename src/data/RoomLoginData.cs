namespace data{
	//   进入游戏登陆返回的信息
public struct RoomLoginData{
	//  是否是断线重连 0 不是 1 是
	public int reconnect;
	//  是否登陆成功
	public int successLogin;
	//  房间id
	public int roomID;
	//  房间底分
	public int roomBaseChip;
	//  局序
	public int roomSession;
	//  总杆数
	public int curTotalCue;
	//  颜色
	public int selfBallColor;
	//  当前连杆
	public int curLinkage;
	//  自己本桌最高连杆
	public int maxLinkage;
	//  自己累积胜局数
	public int winTimes;
	//  游戏状态
	public int curHitState;
	//  最近一次击球失误时间
	public int loseHitBallTime;
	//  当时视距信息
	public int lineOfSightType;
	//  本轮击球最长时间
	public int hitBallTime;
	//  是否自由球
	public int freeBall;
	//  	对手是否已经进入房间
	public int hasRival;
	//  对手当前连杆
	public int curRivalLinkage;
	//  对手最大连杆
	public int rivalMaxLinkage;
	//  对手累积胜局数 
	public int rivalWinTimes;
	//  对手的信息
	public 	PlayerData rivalInfoData;
	//  错误码 0 登陆成功 >0 跳转页面 -1 当前用户在此房中的用户列表找不到 -2 当前房间没有 -3 房间已满
	public int errorCode;
	// 房间场次
	public int serverLevel;
	// 我方换杆次数
	public long someRightNum;
}
}
