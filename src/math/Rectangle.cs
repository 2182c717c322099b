namespace math
{
    /// <summary>
    /// An axis-aligned area: (x, y) is its lower corner, so top is the smaller y and bottom the
    /// larger one.
    /// </summary>
    public class Rectangle
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rectangle(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float left { get { return x; } }
        public float right { get { return x + width; } }
        public float top { get { return y; } }
        public float bottom { get { return y + height; } }
    }
}
