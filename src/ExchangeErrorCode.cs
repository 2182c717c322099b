using UnityEngine;

/// <summary>
/// Result codes from the exchange server; 1 is success in both task and exchange replies.
/// </summary>
public class ExchangeErrorCode {
	/// <summary>
	/// 任务未完成
	/// </summary>
	public const int Exchange_TASK_NOT_COMPLETE = 300;
	/// <summary>
	/// 奖品已领取
	/// </summary>
	public const int Exchange_HAS_GET = 301;
	/// <summary>
	/// 孔雀币不足
	/// </summary>
	public const int Exchange_Lack_Ticket = 302;
	/// <summary>
	/// 时间范围之外
	/// </summary>
	public const int Exchange_Time_Over = 303;
	/// <summary>
	/// 物品数量不足
	/// </summary>
	public const int Exchange_Lack_Good = 304;
	/// <summary>
	/// 兑换物品不在线
	/// </summary>
	public const int Exchange_Good_Not_Online = 305;
	
}
