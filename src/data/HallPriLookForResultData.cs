namespace data{
	// 快速搜索返回
	public struct HallPriLookForResultData{
		// 是否快速搜索到房间 1-成功 0-失败 
		public int lookForResult;
		// 失败原因
		public int failResult;
		// 私人房的信息
		public HallPriRoomData hallPriRoomData;
	}
}
