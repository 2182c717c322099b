using System.Collections;
using math;
using room.model;

/// <summary>
/// Aim prediction for the cue: where the cue ball, sent straight from a point, first meets a
/// ball or a cushion, and whether one ball can reach another directly.
/// </summary>
public class CueEngine
{
    /// <summary>The ball the cue is aimed at, null when the aim meets a cushion first.</summary>
    public static LogicalBall aimBall;
    /// <summary>Where the cue ball's centre is at the first contact.</summary>
    public static Number2D aimPoint = new Number2D(0, 0);
    /// <summary>The direction the struck ball leaves in, or the cue ball's rebound off the cushion.</summary>
    public static Number2D aimDirection = new Number2D(0, 0);

    /// <summary>
    /// Follows the cue ball from start along the unit direction (dx, dy) to its first contact and
    /// sets aimBall, aimPoint and aimDirection.
    /// </summary>
    public static void aim(Number2D start, double dx, double dy)
    {
        double r = Config.BALL_RADIUS;
        double best = double.MaxValue;
        aimBall = null;
        foreach (LogicalBall ball in Table.onTableBalls)
        {
            if (ball == Table.guideBall || ball.state != LogicalBall.nSTATE_IN_PLAY)
                continue;
            double s = reach(ball.position.x - start.x, ball.position.y - start.y, dx, dy, r * 2);
            if (s < best)
            {
                best = s;
                aimBall = ball;
            }
        }
        double nx = 0, ny = 0;
        int count = Config.TABLE_POINTS.GetLength(0);
        for (int i = 0; i < count; i++)
        {
            int k = (i + 1) % count;
            double ax = Config.TABLE_POINTS[i, 0], ay = Config.TABLE_POINTS[i, 1];
            double ex = Config.TABLE_POINTS[k, 0] - ax, ey = Config.TABLE_POINTS[k, 1] - ay;
            double len = System.Math.Sqrt(ex * ex + ey * ey);
            ex /= len;
            ey /= len;
            // Distance of the start from the line, and how fast the path closes on it.
            double h = (start.x - ax) * -ey + (start.y - ay) * ex;
            double closing = dx * -ey + dy * ex;
            double side = h < 0 ? -1 : 1;
            if (closing * side < 0)
            {
                double s = (System.Math.Abs(h) - r) / -(closing * side);
                double along = (start.x + dx * s - ax) * ex + (start.y + dy * s - ay) * ey;
                if (s >= 0 && along >= 0 && along <= len && s < best)
                {
                    best = s;
                    aimBall = null;
                    nx = -ey * side;
                    ny = ex * side;
                }
            }
            double sp = reach(ax - start.x, ay - start.y, dx, dy, r);
            if (sp < best)
            {
                best = sp;
                aimBall = null;
                nx = (start.x + dx * sp - ax) / r;
                ny = (start.y + dy * sp - ay) / r;
            }
        }
        if (best == double.MaxValue)
        {
            best = 0;
        }
        aimPoint = new Number2D(start.x + dx * best, start.y + dy * best);
        if (aimBall != null)
        {
            double tx = aimBall.position.x - aimPoint.x, ty = aimBall.position.y - aimPoint.y;
            double l = System.Math.Sqrt(tx * tx + ty * ty);
            aimDirection = new Number2D(tx / l, ty / l);
        }
        else
        {
            double d = dx * nx + dy * ny;
            aimDirection = new Number2D(dx - 2 * d * nx, dy - 2 * d * ny);
        }
    }

    /// <summary>
    /// Whether ball a, sent straight at ball b, reaches it without touching another ball.
    /// </summary>
    public static bool JudgeTwoBallDirectImpact(LogicalBall a, LogicalBall b)
    {
        double dx = b.position.x - a.position.x, dy = b.position.y - a.position.y;
        double len = System.Math.Sqrt(dx * dx + dy * dy);
        if (len == 0)
            return true;
        dx /= len;
        dy /= len;
        double diam = Config.BALL_RADIUS * 2;
        foreach (LogicalBall c in Table.onTableBalls)
        {
            if (c == a || c == b || c.state != LogicalBall.nSTATE_IN_PLAY)
                continue;
            double s = reach(c.position.x - a.position.x, c.position.y - a.position.y, dx, dy, diam);
            if (s < len - diam)
                return false;
        }
        return true;
    }

    /// <summary>
    /// How far along the unit direction (dx, dy) a point comes within radius of the offset
    /// (px, py); double.MaxValue if it never does ahead.
    /// </summary>
    private static double reach(double px, double py, double dx, double dy, double radius)
    {
        double along = px * dx + py * dy;
        if (along <= 0)
            return double.MaxValue;
        double off2 = px * px + py * py - along * along;
        double r2 = radius * radius;
        if (off2 > r2)
            return double.MaxValue;
        return System.Math.Max(0, along - System.Math.Sqrt(r2 - off2));
    }
}
