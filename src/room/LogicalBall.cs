using math;

namespace room.model
{
    /// <summary>
    /// One ball of the simulation, in table units: position, velocity (units per second) and spin
    /// w (radians per second, with the signs the cue gives it: w.x and w.y roll the ball, w.z is
    /// side spin, negative when the ball turns anticlockwise seen from above). A ball rolls
    /// without slipping when w.x = velocity.y / R and w.y = -velocity.x / R.
    /// </summary>
    public class LogicalBall
    {
        public const int nSTATE_IN_PLAY = 0;
        /// <summary>Has just dropped into a pocket; BallControl turns it into POCKETED.</summary>
        public const int nSTATE_IN_POCKET = 1;
        public const int nSTATE_POCKETED = 2;
        /// <summary>Not used on this table (a challenge level that leaves the ball out).</summary>
        public const int nSTATE_OUTSIDE_TABLE = 3;

        public int number;
        public int state = nSTATE_IN_PLAY;
        public Number2D position = new Number2D(0, 0);
        public Number2D velocity = new Number2D(0, 0);
        public Number3D w = new Number3D(0, 0, 0);
        /// <summary>Row of Config.POCKET_POS the ball fell into, -1 while on the table.</summary>
        public int pocket = -1;
        /// <summary>Orientation for the view, a unit quaternion (x, y, z, w).</summary>
        public double rotX, rotY, rotZ, rotW = 1;

        public LogicalBall(int number)
        {
            this.number = number;
        }

        public bool isMovingOrSpinning
        {
            get { return velocity.x != 0 || velocity.y != 0 || w.x != 0 || w.y != 0 || w.z != 0; }
        }

        /// <summary>
        /// Puts the ball back in play at rest. The ball gets a position of its own, since callers
        /// may have given several balls the same one.
        /// </summary>
        public void init()
        {
            state = nSTATE_IN_PLAY;
            pocket = -1;
            position = new Number2D(position.x, position.y);
            initPos();
        }

        /// <summary>
        /// Stops the ball where it is placed.
        /// </summary>
        public void initPos()
        {
            velocity.x = velocity.y = 0;
            w.x = w.y = w.z = 0;
        }

        /// <summary>
        /// Turns the ball's orientation by its spin over dt seconds.
        /// </summary>
        public void updateVisualBall(double dt)
        {
            double wl = w.modulo;
            if (wl == 0)
                return;
            double half = -wl * dt / 2;
            double s = System.Math.Sin(half) / wl;
            double ax = w.x * s, ay = w.y * s, az = w.z * s, aw = System.Math.Cos(half);
            double x = aw * rotX + ax * rotW + ay * rotZ - az * rotY;
            double y = aw * rotY - ax * rotZ + ay * rotW + az * rotX;
            double z = aw * rotZ + ax * rotY - ay * rotX + az * rotW;
            double q = aw * rotW - ax * rotX - ay * rotY - az * rotZ;
            double n = System.Math.Sqrt(x * x + y * y + z * z + q * q);
            rotX = x / n;
            rotY = y / n;
            rotZ = z / n;
            rotW = q / n;
        }

        /// <summary>
        /// Ends the drop: the ball is pocketed, at rest at the centre of its pocket.
        /// </summary>
        public void dropPocket()
        {
            state = nSTATE_POCKETED;
            initPos();
            if (pocket >= 0)
            {
                position = new Number2D(Config.POCKET_POS[pocket, 0], Config.POCKET_POS[pocket, 1]);
            }
        }
    }
}
