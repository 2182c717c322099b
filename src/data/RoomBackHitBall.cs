namespace data{
//服务端返回有可以击球的信息
public struct RoomBackHitBall{
	// 出手等待时间 单位：秒（超出此时间后结束此局游戏）
	public int agreeBeginHit;
	// 错误码 将跳到哪个界面
	public int errorCode;

}
}
