namespace math
{
    /// <summary>
    /// A three-component vector: the cue's force (table units per second) or a ball's spin
    /// (radians per second about x, y and z).
    /// </summary>
    public class Number3D
    {
        public double x;
        public double y;
        public double z;

        public Number3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// A new zero vector on every read, so no caller can change a shared one.
        /// </summary>
        public static Number3D ZERO
        {
            get { return new Number3D(0, 0, 0); }
        }

        public double modulo
        {
            get { return System.Math.Sqrt(x * x + y * y + z * z); }
        }

        /// <summary>
        /// Scales this vector to length 1; a zero vector stays zero.
        /// </summary>
        public void normalise()
        {
            double m = modulo;
            if (m != 0)
            {
                x /= m;
                y /= m;
                z /= m;
            }
        }
    }
}
