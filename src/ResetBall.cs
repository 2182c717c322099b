using UnityEngine;
using System.Collections;
using math;
using room.model;

/// <summary>
/// Finds where the cue ball may be dropped back on the table: a clear spot near the requested
/// point, kept inside the allowed rectangle, or null when none is found.
/// </summary>
public class ResetBall{
	
	//the rect of table
	public static Rectangle tableAreaRect = Config.TABLE_RECT;
	//the rect of first reset area
	public static Rectangle startAreaRect = Config.TABLE_START_RECT;
	
	/**primary ball obj*/
	private static float ballRadius = Config.BALL_RADIUS;
	private static ArrayList ballList = room.model.Table.onTableBalls;
	/// <summary>
	/// Squared ball diameter, so overlap tests compare squared distances and skip a square root per
	/// ball.
	/// </summary>
	private static double diam2 = Config.BALL_RADIUS * 2 * Config.BALL_RADIUS * 2;
	
	/// <summary>
	/// 得到白球复位时可检入的点。
	/// isStart 是首次上场
	/// </summary>
	/// <returns>The near point.</returns>
	public static Number2D getNearPoint (LogicalBall ballObj,Number2D inputPoint,bool isStart) {
		// Refreshed on every call because the static initializer only captured the list once, and
		// the table's ball list can be replaced between placements.
		ballList = room.model.Table.onTableBalls;
		double x = inputPoint.x;
		double y = inputPoint.y;
		//if it is first time reseting,we use start area
		Rectangle rect;
		// On the first placement only the start area is allowed; afterwards the whole table is.
		if (isStart) {
			rect = startAreaRect;
		} else {
			rect = tableAreaRect;
		}
		Number2D targetBall = isPointInBall(ballObj, x, y, ballList);
		
		//if point is in ball, need to search near point
		if (targetBall != null) {
			Number2D nearPoint = searchNearPoint(ballObj, targetBall, x, y, ballList);
			if (nearPoint != null) {
				//becase searchNearPoint find two ball's point,so maybe it outoftable
				Number2D umpirePoint = outUmpire(nearPoint.x, nearPoint.y, rect);
				// A nudged point means the spot found beside the balls lies outside the area, and
				// moving it back could land on a ball again, so the placement is refused.
				if (umpirePoint.x != nearPoint.x || umpirePoint.y != nearPoint.y) {
					return null;
				} else {
					x = nearPoint.x;
					y = nearPoint.y;
				}
			} else {
				return null;
			}
		}
		
		//fitstly,we check point whether is out area
		Number2D resultPoint = outUmpire(x, y, rect);
		//secondly,we check whether point is in ball,if so,give up
		Number2D finalTargetBall = isPointInBall(ballObj, resultPoint.x, resultPoint.y, ballList);
		if (finalTargetBall != null) {
			return null;
		}
		
		return resultPoint;
	}
	
	/// <summary>
	/// 判断输入点是否和球有碰撞。
	/// 如果有返回碰撞球物理坐标，如果没有返回null
	/// </summary>
	/// <returns>The point in ball.</returns>
	static private Number2D isPointInBall (LogicalBall ballObj, double x, double y, ArrayList ballList) {
		for (int i = 0,il = ballList.Count; i < il; i ++) {
			LogicalBall tempBallObj = (LogicalBall)ballList[i];
			if (tempBallObj.number != ballObj.number && tempBallObj.state == LogicalBall.nSTATE_IN_PLAY) {
				// 排除自身与审判球
				Number2D tempBallPos = tempBallObj.position;
				// 可检入点实际代表白球的质心
				// 判断 tempBall 是否在离 tempPos 最近允许范围内有球
				double diffx = x - tempBallPos.x;
				double diffy = y - tempBallPos.y;
				double dist = diffx * diffx + diffy * diffy;
				// 小于直径的平方才算碰撞
				if (dist <= diam2) {
					return tempBallPos;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// 此方法要做的事是求出来距离（输入点）和（有碰撞的球的）圆心距离一个球的距离的点
	/// 比如 n 个球码放在坐标原点，初始球和输入点距离 d，那么最终输出一个与输入出所在的球的圆心
	/// 距离一个球直径也为 d 的点。
	/// Returns the near point.
	/// </summary>
	/// <param name="targetBall">Target ball.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="ballList">Ball list.</param>
	public static Number2D searchNearPoint (LogicalBall ballObj, Number2D targetBall, double x, double y, ArrayList ballList) {
		// Pushes the point straight out from the hit ball's centre to one diameter plus 2 units
		// away. With radius 10 and the input 5 units right of the centre, the result is 22 units
		// right.
		Number2D inputPos = new Number2D(x, y);
		Number2D targetPos = new Number2D(targetBall.x, targetBall.y);
		double dist = Number2D.distance(targetPos, inputPos);
		// targetPos 做原点
		Number2D inputPosOffset = inputPos.subNumber2D(targetPos);
		if (dist != 0) {
			double offset = (ballRadius * 2 + 2) / dist;
			inputPosOffset = new Number2D(inputPosOffset.x * offset, inputPosOffset.y * offset);
		} else {
			// A point exactly on the centre has no direction, so it is moved to the left by the
			// same distance.
			inputPosOffset = new Number2D(-2 * ballRadius - 2, inputPosOffset.y);
		}
		// 还原自原来的坐标系
		Number2D newPoint = targetPos.addNumber2D(inputPosOffset);
		// 判断该位置是否可行
		if (isPointInBall(ballObj, newPoint.x, newPoint.y, ballList) != null) {
			// Pushing out landed on a neighbouring ball, so the search falls back to spots beside
			// pairs of balls.
			return searchNearPointOnTwoBall(ballObj, targetBall, x, y, ballList);
		}
		return newPoint;
	}
	/// <summary>
	/// 求出对于两个球在他们外接多边形（由一个矩形和两个 类似 '(' 形状的东西共同组成 ）内离输入点最近的点
	/// </summary>
	/// <returns>The near point on two ball.</returns>
	/// <param name="targetBall">Target ball.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="ballList">Ball list.</param>
	public static Number2D searchNearPointOnTwoBall (LogicalBall ballObj, Number2D targetBall, double x, double y, ArrayList ballList) {
		// 存放距离目标位置最近的点集合
		ArrayList nearPointArr = new ArrayList();
		int ballNum = ballList.Count;
		for (int i = 0; i < ballNum - 1; i ++) {
			LogicalBall ballAObj = (LogicalBall)ballList[i];
			// 排除自身与审判球
			if (ballObj.number == ballAObj.number || ballAObj.state != LogicalBall.nSTATE_IN_PLAY) {
				continue;
			}
			for (int j = i + 1; j < ballNum; j ++) {
				LogicalBall ballBObj = (LogicalBall)ballList[j];
				// 排除自身与审判球
				if (ballObj.number == ballBObj.number || ballBObj.state != LogicalBall.nSTATE_IN_PLAY) {
					continue;
				}
				Number2D posA = ballAObj.position;
				Number2D posB = ballBObj.position;
				double diffx = posA.x - posB.x;
				double diffy = posA.y - posB.y;
				double xyDist2 = diffx * diffx + diffy * diffy;
				// Pairs too far apart leave a gap wide enough for a ball, so they are skipped.
				if (xyDist2 >= diam2 * 4) {
					continue;
				}
				// 两个球心连线与水平线夹角
				double angle = System.Math.Atan2(posA.y - posB.y, posA.x - posB.x);
				// 开平方
				double xyDist = System.Math.Sqrt(xyDist2);
				double cosa = System.Math.Cos(angle);
				double sina = System.Math.Sin(angle);
				// 两球中点
				double midx = (posA.x + posB.x) / 2;
				double midy = (posA.y + posB.y) / 2;
				// 常数
				double magic = (diam2 + xyDist) / xyDist;
				// 增量
				double addx = cosa * magic;
				double addy = sina * magic;
				// 中垂线对应外接多边形的两个点
				double x1 = midx + addy;
				double y1 = midy - addx;
				double x2 = midx - addy;
				double y2 = midy + addx;
				if (isPointInBall(ballObj, x1, y1, ballList) == null) {
					nearPointArr.Add(new Number2D(x1, y1));
				}
				if (isPointInBall(ballObj, x2, y2, ballList) == null) {
					nearPointArr.Add(new Number2D(x2, y2));
				}
			}
		}
		ballNum = nearPointArr.Count;
		Number2D closestPoint = new Number2D(0, 0);
		Number2D inputPoint = new Number2D(x, y);
		// Candidates farther than 10000 units from the input are never chosen.
		double mindist = 10000;
		for (int i = 0; i < ballNum; i ++) {
			Number2D nearPoint = (Number2D)nearPointArr[i];
			double tempDist = Number2D.distance(inputPoint, nearPoint);
			if (tempDist < mindist) {
				mindist = tempDist;
				closestPoint = nearPoint;
			}
		}
		return closestPoint;
	}
	
	/// <summary>
	/// Returns the near point.
	/// </summary>
	/// <returns>The umpire.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="rect">Rect.</param>
	public static Number2D outUmpire (double x, double y, Rectangle rect) {
		Number2D point = new Number2D(0, 0);
		// 3 只相当于一个缓冲值，增加一点缓冲值可以避免边界的临界值问题
		double offset = 3;
		if (x < rect.left + ballRadius) {
			x = rect.left + ballRadius + offset;
		}
		if (x > rect.right - ballRadius) {
			x = rect.right - ballRadius - offset;
		}
		if (y < rect.top + ballRadius) {
			y = rect.top + ballRadius + offset;
		}
		if (y > rect.bottom - ballRadius) {
			y = rect.bottom - ballRadius - offset;
		}
		point.x = x;
		point.y = y;
		return point;
	}
	
}
