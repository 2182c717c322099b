/*
 * Records a collision between two balls. The CollisionPoint base holds its time and distance.
 */
using room.model;
using math;

namespace collision
{
public class BBCollisionPoint : CollisionPoint
{
    private LogicalBall _ballB;
    private LogicalBall _ballA;

    public BBCollisionPoint(LogicalBall ballA, LogicalBall ballB, float time, float dist) : base(dist, time)
    {
        _ballA = ballA;
        _ballB = ballB;
    }

    public LogicalBall ballA
    {
        get { return _ballA; }
    }

    public LogicalBall ballB
    {
        get { return _ballB; }
    }

    /// <summary>
    /// True when the given ball is either participant, compared with ==.
    /// </summary>
    public bool ballCollided(LogicalBall ball)
    {
        return ball == _ballA || ball == _ballB;
    }
}

}
