namespace collision
{
    /// <summary>
    /// 碰撞信息类，存储下一个碰撞的具体参数
    /// </summary>
    public class CollisionPoint
    {
        /// <summary>
        /// 碰撞时距
        /// </summary>
        private double _distance;
        /// <summary>
        /// 碰撞时间
        /// </summary>
        private double _time;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="distance">碰撞距离</param>
        /// <param name="time">碰撞时间</param>
        public CollisionPoint(double distance, double time)
        {
            // Distance is fixed here. Only time has a setter, so a collision's time can be
            // adjusted later while its distance stays as it was constructed.
            _distance = distance;
            _time = time;
        }
        /// <summary>
        /// 碰撞时距
        /// </summary>
        public double dist { get { return _distance; } }
        /// <summary>
        /// 碰撞时间
        /// </summary>
        public double time { get { return _time; } set { _time = value; } }

    }
}
