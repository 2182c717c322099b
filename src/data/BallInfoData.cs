namespace data{
/// <summary>
/// ballNum identifies the ball; the position is the pair xPos and yPos.
/// </summary>
public struct BallInfoData{
	// 球的编号
	public int ballNum;
	// 球的状态
	public int ballState;
	//  球的位置坐标xPos
	public double xPos;
	//  球的位置坐标yPos
	public double yPos;

}
}
