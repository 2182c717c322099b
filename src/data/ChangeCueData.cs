namespace data{
/// <summary>
/// succ uses 1 for success, while errorCode uses 0 for success.
/// </summary>
public struct ChangeCueData{
	// 是否更换成功  0 失败 1 成功
	public int succ;
	//  替换掉的那只球杆的原编号
	public int oid;
	//  球杆编号
	public int pnid;	
	// 替换掉的球杆的当前书序还可替换的局数
	public int leftUse;
	// 错误码 0 换杆成功 -1 未拥有所需换的球杆 -2 大厅id错误
	public int errorCode;
}
}
