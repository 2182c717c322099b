/*
 * Records a ball colliding at an angle, adding that angle to BallCollisionPoint's ball, time and
 * distance.
 */
using room.model;
using math;

namespace collision
{
public class BLCollisionPoint : BallCollisionPoint
{
    private float _angle;

    public BLCollisionPoint(LogicalBall ball, float angle, float time, float dist):base(ball, time, dist)
    {
        _angle = angle;
    }

	public float angle{
		get { return _angle; }
	}
}
}
