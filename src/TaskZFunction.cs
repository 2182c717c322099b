/// <summary>
/// Local task progress: game events advance the player's tasks (MyTasksData.updateStatus, by the
/// condition types of TaskType) and a tip tells when more tasks become claimable than before.
/// </summary>
public static class TaskZFunction
{
	private static int canGetNum;

	/// <summary>
	/// The number of claimable tasks as the hall shows them; later rises are counted from here.
	/// </summary>
	public static void SetInitCount(int num)
	{
		canGetNum = num;
	}

	/// <summary>
	/// data is what updateStatus reads for types 3, 7 and 13 (data[0]).
	/// </summary>
	public static void updateTaskStatus(int[] types, object[] data = null)
	{
		int num = AppController.Instance.Player.myTasksData.updateStatus(types, data);
		if (num > canGetNum)
		{
			UIManager.ShowSystemTips("您有任务已完成，快去领取奖励吧！");
		}
		canGetNum = num;
	}
}
