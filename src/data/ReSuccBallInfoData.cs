using System.Collections.Generic;
namespace data{
	// 服务端主动修改球的位置
	public struct ReSuccBallInfoData{
		// 当前会场剩余球的信息
		public List<BallInfoData> list;
		// 是否当前用户的出手回合
		public int myTurn;
		// 失误击球时间
		public int loseHitTime;

	}
}
