namespace data{
	//  玩家击球后服务端推送的信息
	public struct RoomBroadcastHit{
		// 是否自己击球 0 - 0 1 - 1
		public int selfHit;
		// 击球剩余时间 单位：秒
		public int hitTime;
		// 当前用户能量值
		public int curEnergy;
		// 下次能量恢复值
		public int nextEnergyRestore;
	}
}
