/*
 * Holds a 2D point with Euclidean distance and component-wise arithmetic; addNumber2D and
 * subNumber2D return new objects and leave both operands unchanged, while copyFrom overwrites this
 * object's fields in place.
 */
namespace math
{
    /// <summary>
    /// A point or vector on the table plane, in table units.
    /// </summary>
    public class Number2D
    {
        public double x;
        public double y;

        public Number2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public static double distance(Number2D a, Number2D b)
        {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            // For example, (0, 0) and (3, 4) give sqrt(9 + 16) = 5.
            return System.Math.Sqrt(dx * dx + dy * dy);
        }

        public Number2D addNumber2D(Number2D v)
        {
            return new Number2D(x + v.x, y + v.y);
        }

        public Number2D subNumber2D(Number2D v)
        {
            return new Number2D(x - v.x, y - v.y);
        }

        public void copyFrom(Number2D v)
        {
            x = v.x;
            y = v.y;
        }
    }
}
