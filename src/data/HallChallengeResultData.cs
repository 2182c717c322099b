namespace data{
	//好友匹配结果
	public struct HallChallengeResultData{
		//发送邀请用户mid
		public int senderMid;
		//发送邀请用户名
		public string senderName;
		//接收邀请用户mid
		public int receiveMid;
		//接收邀请用户名
		public string receiveName;
		//场次ID
		public int placeId;
		//是否成功
		public bool succ;
		//错误码
		public int errorCode;
	}
}
