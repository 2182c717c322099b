namespace data{
	// 快速比赛返回
	public struct HallAllotRoomResultData{
		// 开桌结果 0-失败 1-成功
		public int	allotResult;
		// 桌子编号
		public int tableID;
		// ＊＊错误码＊＊* -1 房间ID为0
		public int errorCode;
	}
}
