using System.Collections;
using math;
using room.model;
using Xunit;

/// <summary>
/// The table physics through CollisionEngine, stepped as BallControl steps it.
/// </summary>
public class PhysicsTests
{
    static LogicalBall ball(int number)
    {
        return (LogicalBall)Table.onTableBalls[number];
    }

    /// <summary>A 16-ball table with only the cue ball and the given balls on it, all at rest.</summary>
    static void table(params double[] xy)
    {
        Table.BALLS_COUNT = 16;
        Table.BALLS_ARRAY = Table.BALLS_ARRAY_ONLINE;
        Table.TRIANGLE_MATRIX = Table.TRIANGLE_MATRIX_ONLINE;
        Table.instanse().initBalls();
        for (int i = 1; i < 16; i++)
        {
            ball(i).state = LogicalBall.nSTATE_OUTSIDE_TABLE;
        }
        for (int i = 0; i < xy.Length / 2; i++)
        {
            ball(i).state = LogicalBall.nSTATE_IN_PLAY;
            ball(i).position = new Number2D(xy[2 * i], xy[2 * i + 1]);
        }
    }

    static void shoot(double vx, double vy)
    {
        Table.guideBall.velocity.x = vx;
        Table.guideBall.velocity.y = vy;
        CollisionEngine.runBallCollision(GameConfig.ENGINE_CYCLE_TIME);
    }

    static void runUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            CollisionEngine.runBallCollision(GameConfig.ENGINE_CYCLE_TIME);
        }
        Assert.True(done());
    }

    [Fact]
    public void BallBall()
    {
        // A cut: the cue ball meets ball 1 a little below its centre line.
        table(-100, 0, 0, 8);
        shoot(600, 0);
        runUntil(() => ball(1).velocity.x != 0);
        Assert.Equal(1, CollisionEngine.firstCollistionBall);
        Assert.Equal(new[] { 1 }, CollisionEngine.collistionBallList.ToArray());
        // Ball 1 leaves along the line of centres, the cue ball at right angles to it.
        Number2D v0 = ball(0).velocity, v1 = ball(1).velocity;
        Assert.True(v1.y > 0 && v0.y < 0);
        Assert.True(System.Math.Abs(v0.x * v1.x + v0.y * v1.y) < 0.1 * (v0.x * v0.x + v0.y * v0.y + v1.x * v1.x + v1.y * v1.y));
        runUntil(() => !CollisionEngine.runBallCollision(GameConfig.ENGINE_CYCLE_TIME));
        Assert.True(ball(1).position.x > 50);
    }

    [Fact]
    public void BallCushion()
    {
        table(100, 100);
        shoot(0, 300);
        double before = ball(0).velocity.y;
        runUntil(() => ball(0).velocity.y < 0);
        Assert.Equal(1, CollisionEngine.collistionCushionList[0]);
        // No ball was touched first, so the cushion does not count as one after contact.
        Assert.Equal(0, CollisionEngine.collistionSideNum);
        Assert.InRange(-ball(0).velocity.y / before, 0.6, 0.8);
        Assert.InRange(ball(0).position.y, 100, 142);
        Assert.Equal(100, ball(0).position.x, 6);
    }

    [Fact]
    public void SideSpinBendsTheRebound()
    {
        table(100, 100);
        Table.guideBall.w.z = -40;
        shoot(0, 300);
        runUntil(() => ball(0).velocity.y < 0);
        Assert.True(ball(0).velocity.x > 0);
    }

    [Fact]
    public void Pocket()
    {
        table(-200, -50, 200, 50);
        // Straight at the corner pocket at (-310, -158); ball 1 rolls into the top right one.
        ball(1).velocity.x = 330;
        ball(1).velocity.y = 327;
        shoot(-330, -324);
        runUntil(() => ball(0).state == LogicalBall.nSTATE_IN_POCKET && ball(1).state == LogicalBall.nSTATE_IN_POCKET);
        Assert.Equal(0, ball(0).pocket);
        Assert.Equal(3, ball(1).pocket);
        ball(0).dropPocket();
        Assert.Equal(LogicalBall.nSTATE_POCKETED, ball(0).state);
        Assert.Equal(-310, ball(0).position.x);
        Assert.False(ball(0).isMovingOrSpinning);
    }

    /// <summary>
    /// A break comes to rest on the table, and the same break gives the same table again, as
    /// both online clients need.
    /// </summary>
    [Fact]
    public void BreakIsRepeatable()
    {
        string[] result = new string[2];
        for (int n = 0; n < 2; n++)
        {
            table(-175, 0);
            Table.replay();
            shoot(1500, 40);
            runUntil(() => !CollisionEngine.runBallCollision(GameConfig.ENGINE_CYCLE_TIME));
            foreach (LogicalBall b in Table.onTableBalls)
            {
                Assert.False(b.isMovingOrSpinning);
                if (b.state == LogicalBall.nSTATE_IN_PLAY)
                    Assert.InRange(b.position.x, -295.001, 295.001);
                result[n] += b.state + ":" + b.position.x.ToString("R") + "," + b.position.y.ToString("R") + " ";
            }
        }
        Assert.Equal(result[0], result[1]);
    }
}
