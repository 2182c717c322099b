using System.Collections.Generic;
namespace data{
	/// <summary>
	/// listEnterBallN0 and listBallInfo can be null if absent.
	/// </summary>
	public struct BallHitInfoData{
		// 第一个击中的球球号
		public int	firstHitBallNum;
		//  单前用户第一个击打球撞击的库边数
		public int hitSideNum;
		// 第一次进球的数量
		public int	enterBallNum;
		// 入袋的对应类型的球
		public List<int> listEnterBallN0;
		// 球杆编号
		public int hitCue;
		// 星球倍数
		public int starMultiple;
		// 星球袋口
		public int starEnterHole;
		// 球杠运动轨迹点
		public List<BallInfoData>  listBallInfo;
	}
}
