using System.Collections.Generic;
namespace data{
	//  通知游戏结束的时候
	public struct RoomGameOverData{
		//  本局胜者
		public int winnerID;
		// 信息
		public List<GameOverUserData> listPlayer;
		// 结算类型
		public int clearingType;
		// 非正常赛多倍倍数加成
		public int noNormalMultiple;
		// 房间底分
		public int roomBaseChip;
		// 星球类型
		public int starType;
		// 星球数量
		public int starNum;
		// 星球倍数
		public int starMultiple;
		// 清台倍数
		public int clearTableMultiple;
		// 连击倍数
		public int linkageMultiple;
		// 并杆倍数
		public int multiBallMultiple;
		// 进球倍数
		public int leftBallMultiple;
		// 犯规倍数
		public int foulMultiple;
		// 进球数倍数
		public int enterBallNumMultiple;
		// 总倍数
		public int totalMultiple;
		// vip倍数
		public int vipAddition;
		// 台费
		public long tableCost;
		// 房间关闭时间
		public int roomCloseTime;
		// 广播类型  0 自己胜利  1 自己失败 2 双方平局
		public int broatcastType;
		// 附加说明
		public string additionInfo;

	}
}
