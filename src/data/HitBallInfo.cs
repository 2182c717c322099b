/*
 * Shot payload: cue coordinate data plus a list of ball numbers, states and positions.
 */
using System.Collections.Generic;
namespace data{
// 服务端发送玩家击球的信息
public struct HitBallInfo{
	// 球杆三维坐标数据
	public BallForceInfoData ballForceInfoData;
	public List<BallInfoData> list;

}
}
