namespace data{
//  修杆返回的信息
public struct RepairCueData{
//   是否修杆成功  0 失败  1 成功
	public int succ;
//  修复的球杆的编号
	public int oid;
//  球杆可使用的总书序
	public int dueTime;
//   球杆剩余可使用书序
	public int leftUseTimes;
//   修复需要的金额
	public int repairCost;
//   修复后用户剩余的金额
	public long afterRepairTotalMoney;
//   修杆错误码 0 修杆成功  -1 换杆与修杆的id冲突 -2 用户当前无此球杆 
	public int errorCode;
}
}
