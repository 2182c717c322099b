using System.Collections;
using System.Collections.Generic;
using collision;
using math;
using room.model;

/// <summary>
/// The ball physics, in table units and seconds. Each runBallCollision(dt) moves the balls on
/// straight lines for dt, handling every collision inside the step in time order (ball-ball,
/// ball-cushion line, ball-jaw point, pocket), then applies the cloth friction for dt: a sliding
/// ball loses slip until it rolls, a rolling ball slows down, side spin wears off. Everything is
/// double arithmetic in a fixed order, so the same shot gives the same table on every client.
/// </summary>
public class CollisionEngine
{
    /// <summary>Number of the first ball the cue ball touched in this shot, 0 for none.</summary>
    public static int firstCollistionBall;
    /// <summary>Cushion contacts of all balls after the cue ball first touched a ball.</summary>
    public static int collistionSideNum;
    /// <summary>Cushion contacts in this shot, per ball number.</summary>
    public static int[] collistionCushionList = new int[32];
    /// <summary>Numbers of the balls the cue ball touched in this shot, in order.</summary>
    public static List<int> collistionBallList = new List<int>();

    /// <summary>Friction on a sliding ball, mu * g: the speed it takes off each second (units/s²).</summary>
    private const double SLIDE_FRICTION = 300;
    /// <summary>Deceleration of a rolling ball (units/s²).</summary>
    private const double ROLL_FRICTION = 130;
    /// <summary>Wear of side spin (rad/s²).</summary>
    private const double SPIN_FRICTION = 15;
    private const double BALL_RESTITUTION = 0.95;
    private const double CUSHION_RESTITUTION = 0.78;
    /// <summary>Friction between ball and cushion, what lets side spin change the rebound.</summary>
    private const double CUSHION_FRICTION = 0.2;
    /// <summary>Collisions handled in one step at most; a pile of touching balls cannot stall a frame.</summary>
    private const int MAX_EVENTS = 1000;

    private static List<Edge> edges;
    private static List<Number2D> points;
    private static bool moving;

    /// <summary>
    /// Advances the table by dt seconds. Returns whether any ball is still moving.
    /// </summary>
    public static bool runBallCollision(double dt)
    {
        if (edges == null)
        {
            buildCushions();
        }
        ArrayList balls = Table.onTableBalls;
        if (!moving)
        {
            // First step of a shot: its results start empty.
            firstCollistionBall = 0;
            collistionSideNum = 0;
            System.Array.Clear(collistionCushionList, 0, collistionCushionList.Length);
            collistionBallList.Clear();
        }

        double left = dt;
        for (int n = 0; n < MAX_EVENTS && left > 0; n++)
        {
            double first = left;
            CollisionPoint hit = null;
            LogicalBall pocketBall = null;
            int pocket = -1;
            for (int i = 0; i < balls.Count; i++)
            {
                LogicalBall a = (LogicalBall)balls[i];
                if (a.state != LogicalBall.nSTATE_IN_PLAY)
                    continue;
                bool aMoves = a.velocity.x != 0 || a.velocity.y != 0;
                if (aMoves)
                {
                    for (int p = 0; p < Config.POCKET_POS.GetLength(0); p++)
                    {
                        double t = timeToCircle(a.position.x - Config.POCKET_POS[p, 0], a.position.y - Config.POCKET_POS[p, 1],
                                                a.velocity.x, a.velocity.y, Config.HOLE_RADIUS);
                        if (t < first)
                        {
                            first = t;
                            hit = null;
                            pocketBall = a;
                            pocket = p;
                        }
                    }
                    foreach (Edge e in edges)
                    {
                        double t = timeToEdge(a, e);
                        if (t < first)
                        {
                            first = t;
                            hit = new BLCollisionPoint(a, (float)System.Math.Atan2(e.end.y - e.start.y, e.end.x - e.start.x), (float)t, 0);
                            pocketBall = null;
                        }
                    }
                    foreach (Number2D q in points)
                    {
                        double t = timeToCircle(a.position.x - q.x, a.position.y - q.y, a.velocity.x, a.velocity.y, Config.BALL_RADIUS);
                        if (t < first)
                        {
                            first = t;
                            hit = new BPCollisionPoint(a, q, (float)t, 0);
                            pocketBall = null;
                        }
                    }
                }
                for (int j = i + 1; j < balls.Count; j++)
                {
                    LogicalBall b = (LogicalBall)balls[j];
                    if (b.state != LogicalBall.nSTATE_IN_PLAY || (!aMoves && b.velocity.x == 0 && b.velocity.y == 0))
                        continue;
                    double t = timeToCircle(b.position.x - a.position.x, b.position.y - a.position.y,
                                            b.velocity.x - a.velocity.x, b.velocity.y - a.velocity.y, Config.BALL_RADIUS * 2);
                    if (t < first)
                    {
                        first = t;
                        hit = new BBCollisionPoint(a, b, (float)t, 0);
                        pocketBall = null;
                    }
                }
            }
            if (hit != null)
            {
                // The float given to the record is only its label; the exact time drives the motion.
                hit.time = first;
            }
            moveBalls(balls, first);
            left -= first;
            if (pocketBall != null)
            {
                pocketBall.state = LogicalBall.nSTATE_IN_POCKET;
                pocketBall.pocket = pocket;
                pocketBall.velocity.x = pocketBall.velocity.y = 0;
            }
            else if (hit is BBCollisionPoint)
            {
                BBCollisionPoint bb = (BBCollisionPoint)hit;
                ballBall(bb.ballA, bb.ballB);
            }
            else if (hit is BLCollisionPoint)
            {
                BLCollisionPoint bl = (BLCollisionPoint)hit;
                double ang = bl.angle;
                LogicalBall ball = bl.ball;
                // The contact normal is the line's normal on the side the ball comes from.
                double nx = -System.Math.Sin(ang), ny = System.Math.Cos(ang);
                if (ball.velocity.x * nx + ball.velocity.y * ny < 0)
                {
                    nx = -nx;
                    ny = -ny;
                }
                ballCushion(ball, nx, ny);
            }
            else if (hit is BPCollisionPoint)
            {
                BPCollisionPoint bp = (BPCollisionPoint)hit;
                double nx = bp.point.x - bp.ball.position.x, ny = bp.point.y - bp.ball.position.y;
                double l = System.Math.Sqrt(nx * nx + ny * ny);
                ballCushion(bp.ball, nx / l, ny / l);
            }
        }

        moving = false;
        foreach (LogicalBall ball in balls)
        {
            if (ball.state == LogicalBall.nSTATE_IN_PLAY)
            {
                friction(ball, dt);
                moving = moving || ball.isMovingOrSpinning;
            }
        }
        return moving;
    }

    /// <summary>
    /// The cushion outline of Config.TABLE_POINTS: every side is a line, every corner a point.
    /// </summary>
    private static void buildCushions()
    {
        edges = new List<Edge>();
        points = new List<Number2D>();
        int count = Config.TABLE_POINTS.GetLength(0);
        for (int i = 0; i < count; i++)
        {
            int k = (i + 1) % count;
            Edge e = new Edge();
            e.setStart(Config.TABLE_POINTS[i, 0], Config.TABLE_POINTS[i, 1]);
            e.setEnd(Config.TABLE_POINTS[k, 0], Config.TABLE_POINTS[k, 1]);
            edges.Add(e);
            points.Add(new Number2D(Config.TABLE_POINTS[i, 0], Config.TABLE_POINTS[i, 1]));
        }
    }

    /// <summary>
    /// When a point at offset (px, py) moving with (vx, vy) towards the origin comes within
    /// radius of it; 0 if it already is and still approaching, double.MaxValue if never.
    /// </summary>
    private static double timeToCircle(double px, double py, double vx, double vy, double radius)
    {
        double b = px * vx + py * vy;
        if (b >= 0)
            return double.MaxValue;
        double a = vx * vx + vy * vy;
        double c = px * px + py * py - radius * radius;
        if (c <= 0)
            return 0;
        double disc = b * b - a * c;
        if (disc < 0)
            return double.MaxValue;
        return c / (-b + System.Math.Sqrt(disc));
    }

    /// <summary>
    /// When the ball's edge reaches the inside of the cushion line e, double.MaxValue if it does
    /// not within the line's length (its ends are checked as points).
    /// </summary>
    private static double timeToEdge(LogicalBall ball, Edge e)
    {
        double dx = e.end.x - e.start.x, dy = e.end.y - e.start.y;
        double len = System.Math.Sqrt(dx * dx + dy * dy);
        dx /= len;
        dy /= len;
        double rx = ball.position.x - e.start.x, ry = ball.position.y - e.start.y;
        double h = rx * -dy + ry * dx;
        double vn = ball.velocity.x * -dy + ball.velocity.y * dx;
        if (h < 0)
        {
            h = -h;
            vn = -vn;
        }
        if (vn >= 0)
            return double.MaxValue;
        double t = (h - Config.BALL_RADIUS) / -vn;
        if (t < 0)
            t = 0;
        double along = (rx + ball.velocity.x * t) * dx + (ry + ball.velocity.y * t) * dy;
        if (along < 0 || along > len)
            return double.MaxValue;
        return t;
    }

    private static void moveBalls(ArrayList balls, double t)
    {
        if (t <= 0)
            return;
        foreach (LogicalBall ball in balls)
        {
            if (ball.state == LogicalBall.nSTATE_IN_PLAY)
            {
                ball.position.x += ball.velocity.x * t;
                ball.position.y += ball.velocity.y * t;
            }
        }
    }

    /// <summary>
    /// Two balls of equal mass meet: the speeds along the line of centres are exchanged, less
    /// the restitution loss; the spins stay, so the cue ball then follows or draws.
    /// </summary>
    private static void ballBall(LogicalBall a, LogicalBall b)
    {
        double nx = b.position.x - a.position.x, ny = b.position.y - a.position.y;
        double l = System.Math.Sqrt(nx * nx + ny * ny);
        nx /= l;
        ny /= l;
        double vn = (a.velocity.x - b.velocity.x) * nx + (a.velocity.y - b.velocity.y) * ny;
        if (vn <= 0)
            return;
        double j = (1 + BALL_RESTITUTION) / 2 * vn;
        a.velocity.x -= j * nx;
        a.velocity.y -= j * ny;
        b.velocity.x += j * nx;
        b.velocity.y += j * ny;

        LogicalBall other = a.number == 0 ? b : (b.number == 0 ? a : null);
        if (other != null)
        {
            if (firstCollistionBall == 0)
            {
                firstCollistionBall = other.number;
            }
            if (!collistionBallList.Contains(other.number))
            {
                collistionBallList.Add(other.number);
            }
        }
    }

    /// <summary>
    /// The ball meets a cushion whose contact lies along (nx, ny) from its centre. The speed into
    /// the cushion comes back less the restitution loss, and the rolling spin with it; the
    /// cushion's friction works on the slip at the contact, which is where side spin bends the
    /// rebound.
    /// </summary>
    private static void ballCushion(LogicalBall ball, double nx, double ny)
    {
        double r = Config.BALL_RADIUS;
        double vn = ball.velocity.x * nx + ball.velocity.y * ny;
        if (vn <= 0)
            return;
        double sx = -r * ball.w.y, sy = r * ball.w.x;
        double sn = sx * nx + sy * ny;
        ball.velocity.x -= (1 + CUSHION_RESTITUTION) * vn * nx;
        ball.velocity.y -= (1 + CUSHION_RESTITUTION) * vn * ny;
        sx -= (1 + CUSHION_RESTITUTION) * sn * nx;
        sy -= (1 + CUSHION_RESTITUTION) * sn * ny;
        ball.w.x = sy / r;
        ball.w.y = -sx / r;

        double tx = -ny, ty = nx;
        double slip = ball.velocity.x * tx + ball.velocity.y * ty - r * ball.w.z;
        double dv = System.Math.Min(CUSHION_FRICTION * (1 + CUSHION_RESTITUTION) * vn, System.Math.Abs(slip) * 2 / 7);
        if (slip > 0)
            dv = -dv;
        ball.velocity.x += dv * tx;
        ball.velocity.y += dv * ty;
        ball.w.z -= 2.5 * dv / r;

        if (ball.number >= 0 && ball.number < collistionCushionList.Length)
        {
            collistionCushionList[ball.number]++;
        }
        if (firstCollistionBall != 0)
        {
            collistionSideNum++;
        }
    }

    /// <summary>
    /// The cloth over dt seconds. The slip u = v - s, where s = (-R w.y, R w.x) is the speed the
    /// spin alone would roll at, falls at 7/2 of the sliding friction (v loses 1 part, s gains
    /// 5/2) until the ball rolls; from then on v and s slow together.
    /// </summary>
    private static void friction(LogicalBall ball, double dt)
    {
        double r = Config.BALL_RADIUS;
        double vx = ball.velocity.x, vy = ball.velocity.y;
        double sx = -r * ball.w.y, sy = r * ball.w.x;
        double ux = vx - sx, uy = vy - sy;
        double u = System.Math.Sqrt(ux * ux + uy * uy);
        double rest = dt;
        if (u > 0)
        {
            double slide = u / (3.5 * SLIDE_FRICTION);
            if (slide > dt)
            {
                double f = SLIDE_FRICTION * dt / u;
                vx -= f * ux;
                vy -= f * uy;
                sx += 2.5 * f * ux;
                sy += 2.5 * f * uy;
                rest = 0;
            }
            else
            {
                // Rolling from here: v and s meet at v - (u/3.5) * direction of u.
                vx -= ux / 3.5;
                vy -= uy / 3.5;
                sx = vx;
                sy = vy;
                rest = dt - slide;
            }
        }
        if (rest > 0)
        {
            double v = System.Math.Sqrt(vx * vx + vy * vy);
            double nv = v - ROLL_FRICTION * rest;
            if (nv <= 0)
            {
                vx = vy = 0;
            }
            else
            {
                vx *= nv / v;
                vy *= nv / v;
            }
            sx = vx;
            sy = vy;
        }
        ball.velocity.x = vx;
        ball.velocity.y = vy;
        ball.w.x = sy / r;
        ball.w.y = -sx / r;

        double wz = ball.w.z;
        if (vx == 0 && vy == 0)
        {
            // A ball at rest no longer turns on the spot.
            wz = 0;
        }
        else if (wz > 0)
        {
            wz = System.Math.Max(0, wz - SPIN_FRICTION * dt);
        }
        else if (wz < 0)
        {
            wz = System.Math.Min(0, wz + SPIN_FRICTION * dt);
        }
        ball.w.z = wz;
    }
}
