namespace data{
//  服务器提出到大厅的原因
public struct KickUserToHallData{
	//  0 无原因 1 匹配用户断线 2 用户被踢出 3 重复登陆
	public int kickReason;

}
}
