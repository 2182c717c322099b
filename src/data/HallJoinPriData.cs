namespace data{
	//  快速加入私人房返回  加入私人房的结果
	public struct HallJoinPriData{
		// 是否加入房间成功 1-成功 0-失败
		public int result;
		// 失败代码
		public int failCode;
		// 私人房长ID
		public int tableLongID;
		// 私人房短ID
		public int tableShortID;
	}
}
