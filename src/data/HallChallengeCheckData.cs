namespace data{
//好友匹配结果
	public struct HallChallengeCheckData{
		//是否可以匹配
		public bool succ;
		//匹配用户mid
		public int rivalMid;
		//匹配用户名
		public string rivalName;
		//匹配用户虚拟币
		public long rivalMoney;
		//匹配用户状态
		public int status;
		/// <summary>
		/// Read it when succ is false.
		/// </summary>
		public int errorCode;
	}
}
