namespace data{
	//  球的三维空间坐标
	public struct BallForceInfoData{
		//  白球的X坐标
		public double	x;
		//  白球的Y坐标
		public double	y;
		//  白球的Z坐标
		public double	z;
		//  白球的撞击球之前的X坐标值
		public double    xW;
		//  白球的撞击球之前的Y坐标值
		public double    yW;
		//  白球的撞击球之前的Z坐标值
		public double    zW;
	}
}
