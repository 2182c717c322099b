namespace data{
	//  竞技赛出手的数据
	public struct RoomBroadcastTurnData{
		// 标识是否当前用户
		public int selfHit;
		// 犯规类型
		public int foulType;
		// 连杆
		public int currentCombo;
		// 击球次数累计 累计每个回合的击球次数
		public int hitTotalCue;
		// 星球倍数
		public int starMultiple;
		// 星球洞口
		public int starHole;
		// 剩余换杆的次数
		public int cueLeftUse;
		//  当前出手剩余总时间
		public int curRoundTime;
	}
}
