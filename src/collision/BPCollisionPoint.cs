/*
 * Records a ball colliding at a 2D point, adding that point to BallCollisionPoint's ball, time and
 * distance.
 */
using room.model;
using math;

namespace collision
{
public class BPCollisionPoint : BallCollisionPoint
{
    private Number2D _point;

    public BPCollisionPoint(LogicalBall ball, Number2D point, float time, float dist):base(ball, time, dist)
    {
        _point = point;
    }

    public Number2D point 
	{
		get { return _point;}
	}
}
}
