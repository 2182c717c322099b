namespace data{
	//  游戏开局需要的数据
	public struct GameBeginDataInfo{
		// 用户Mid
		public int mid;
		// 当前局数胜局数  币赛金额决定的ID 标签ID 比分的文字标签
		public int winTimes;
	}
}
