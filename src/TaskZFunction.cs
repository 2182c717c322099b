using UnityEngine;

/// <summary>
/// Local task progress: game events advance the player's tasks by condition type (TaskType) and a
/// tip is shown when more rewards become claimable than before.
/// </summary>
public class TaskZFunction
{
	/// <summary>
	/// The claimable count last seen.
	/// </summary>
	private static int canGetNum = 0;

	public static void SetInitCount(int num)
	{
		canGetNum = num;
	}

	/// <summary>
	/// types are TaskType ids; args[0] is read by types 3 and 7 (win flag) and 13 (limit id).
	/// </summary>
	public static void updateTaskStatus(int[] types, object[] args = null)
	{
		int num = AppController.Instance.Player.myTasksData.updateStatus(types, args);
		if (num > canGetNum)
		{
			UIManager.ShowSystemTips(UIString.Task_can_get, UIManager.SystemTipType.CommonType, 2f);
		}
		canGetNum = num;
	}
}
