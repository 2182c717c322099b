/*
 * Holds the single ball of a collision point. The base receives distance before time, the reverse
 * of this constructor's parameter order.
 */
using room.model;

namespace collision
{
public class BallCollisionPoint : CollisionPoint
{
    private LogicalBall m_cBall;

    public BallCollisionPoint(LogicalBall ball, float time, float dist) : base(dist, time)
    {
        m_cBall = ball;
    }

    public LogicalBall ball
    {
        get { return m_cBall; }
    }
}
}
