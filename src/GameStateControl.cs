//游戏状态控制类

public class GameStateControl
{
	/// <summary>
	/// All fields are static, so each game mode and view shares one copy, and a value stays as it
	/// is from one game to the next unless something assigns it.
	/// </summary>
	public static int curTurn=-1;//当前轮次，－1代表不做判断轮次
	public static int lastTurn=-1;//前一轮次，－1代表不做判断轮次
	public static bool isMarkBalls=true;//当前是否需要只有你和查看机器所标记的ball
	public static bool isStartGame;//游戏是否开始
	public static bool isRoomPortConnectFail;//游戏是否已经开始并建立好了socket
	public static bool isNetworkClose;	
	public static bool isOnLineGame;
	public static int myTargetBall=-1; //我（包括机器）需要瞄准的球
	public static int rivalTargetBall=-1;
	public static int freePutWhiteBall;
	/// <summary>
	/// SingleGameExample compares this shot count with a level's shot limit and raises a count of 0
	/// to 1 in its result.
	/// </summary>
	public static int rodTimes;
	/// <summary>
	/// FreeShotGame locks the last-step button while this is true.
	/// </summary>
	public static bool isBallRolling;
	public static bool isShutBall;
	public static bool isClickUI;
	public static bool isAimBoundLine; 		//是否下蓝线
	public static bool isTargetBoundLine;	//是否下绿线
	public static int rivalDropped;
	public static bool isRivalReconnect;
	public static bool reconnectSndStatus;
	public GameStateControl ()
	{

	}
}
