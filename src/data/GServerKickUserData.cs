namespace data{
/// <summary>
/// kickReason 0 means no reason was given.
/// </summary>
public struct GServerKickUserData{
	// 用户id
	public int userID;
	// 踢出原因, 0 无原因  1 断开 2 请求离开
	public int kickReason;
    
}
}
