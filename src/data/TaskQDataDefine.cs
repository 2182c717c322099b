namespace data
{
	/// <summary>
	/// Objective type ids of the task XML (the first field of each tcontents entry); each matches the
	/// defineTaskId that its TaskQData class sets, as TaskConfig.analysisTaskType maps them.
	/// </summary>
	public static class TaskQDataDefine
	{
		public const int FIGHT = 1;//一共玩牌的局数 TaskQDataFight
		public const int WIN_TIMES = 2;//一共赢的局数 TaskQDataWinTimes
		public const int REACH_LEVEL = 3;//到达等级 TaskQDataReachLevel
		public const int TODAY_FIGHT = 4;//今天玩牌的局数 TaskQDataTodayFight
		public const int TODAY_WIN_TIMES = 5;//今天赢的局数 TaskQDataTodayWinTs
		public const int TODAY_PLACE_F = 6;//今天玩在某场 TaskQDataTodayPlaceF
		public const int TODAY_PWTS = 7;//今天赢在某场 TaskQDataTodayPWTs
		public const int PLACE_FIGHT = 8;//一共玩在某场 TaskQDataPlaceFight
		public const int PLACE_WIN_TIMES = 9;//一共赢在某场 TaskQDataPWF
		public const int ACTIVITY_PAY = 11;//完成活动充值 TaskQDataActivityPay
		public const int ACT_PAY_MOUNT = 12;//充值达到一定金额 TaskQDataActPayMount
	}
}
