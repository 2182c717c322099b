/*
 * Turns server messages into C# events: each public handler method reads its message's fields from
 * the shared PacketParser in a fixed order, converts them, and raises the matching event if anyone
 * has subscribed. The parser is given once through the constructor and every handler reads from
 * it, so a handler should be called only when the parser is at the start of that message's body.
 * Most handlers read the whole body before checking for subscribers. The mouse-move and cue-ball
 * placement handlers read their length and bytes only when a subscriber exists.
 */
using UnityEngine;
using System;
using System.Net.NetworkInformation;
using GameNet;
using GameNet.NetWork;

public class SocketCallback {
	/// <summary>
	/// Shared by all handlers; each read takes the next field, so the read order in every method
	/// matches the message layout.
	/// </summary>
	private PacketParser parser;

	public SocketCallback(PacketParser parser){
		this.parser = parser;
	}

	public delegate void connectionCloseMsg(int closeState);		//链接关闭[通信失败]
	public event connectionCloseMsg connectionClose;
	/// <summary>
	/// Reads nothing from the parser; the close state comes from the caller and is passed straight
	/// to subscribers.
	/// </summary>
	public void onConnectionClose(int closeState){
		if (connectionClose != null){connectionClose(closeState);}
	}

	//登陆成功返回用户信息
	public delegate void loginSucceedMsg(int baseChip, string oppInfo, int roomLevel);
	public event loginSucceedMsg getLoginSucceed;
	public void loginSucceed(){
		// Fields arrive as an int base score, a JSON-style string, then a single byte for the room
		// level, and must be read in that order.
		int param1 = parser.ReadInt32();		//底分  当前房间的底值

		string oppInfo = parser.ReadString();	//对战信息 对战信息  json格式：init:(true/false 首次登录),Balls:( 母球的位置，方向，力度)
		int roomLevel = 0;	//加入期号的房间 
		// The byte is widened to int, so roomLevel ranges from 0 to 255.
		roomLevel = System.Convert.ToInt32( parser.ReadByte());
		// The event is raised only after all three fields have been read, so the reads happen even
		// when there is no subscriber.
		if (getLoginSucceed != null)
			getLoginSucceed (param1, oppInfo, roomLevel);
	}

	//开始比赛
	public delegate void getGameWillStartMsg();
	public event getGameWillStartMsg getGameWillStart;
	public void GameWillStart(){
		if (getGameWillStart != null)
			getGameWillStart();
	}

	//收到聊天信息
	public delegate void getChatMsg(int userId, string chatMsg );
	public event getChatMsg getChat;
	public void Chat(){
		// The sender id int comes before the message string.
		int userId = parser.ReadInt32 ();
		string chatMsg = parser.ReadString ();
		if (getChat != null)
			getChat (userId, chatMsg);
	}

	//所有球信息
	public delegate void getBallsInfoMsg(byte[] data, bool isFirst); //通知所有球的位置
	public delegate void getBallForceMsg(byte[] data);		//通知球的力度大小
	public delegate void getLastBallsInfoMsg(byte[] data);	//通知击球前行球的最终状态信息
	public delegate void getBallInfoReconnect(byte[] data); //无membersType区分，断线重连回复击球信息
	public event getBallsInfoMsg getBall;
	public event getBallForceMsg getBallForce;
	public event getLastBallsInfoMsg getLastBallsInfo;
	public event getBallInfoReconnect getBallReconnect;

	public void getBallInfo(){ 
		// Despite its name, this first short selects the sub-type: 0 for force, 1 for the final
		// pre-shot state, 2 for ball positions, and 3 for ball positions flagged as first.
		short endianVal = parser.ReadInt16();				//客户端接受到字节序后转换为小端时检查的检查位
		short shouldLen = parser.ReadInt16 ();				//包身的长度  
		// The body is read before dispatch, so it is consumed even when the selector matches none
		// of the four cases or no handler is attached.
		byte[] tempBytes = parser.ReadBinary(shouldLen);	//分别按照包身长度转换成byte数组
		if (endianVal == 0) {	//通知球的力度大小
			if (getBallForce != null)
				getBallForce (tempBytes);
		} else if (endianVal == 1) { //通知击球前行球的最终状态信息
			if (getLastBallsInfo != null)
				getLastBallsInfo (tempBytes);
		} else if (endianVal == 2) {	//通知所有球的位置
			if (getBall != null)
				getBall(tempBytes, false);//isFirst = false
		}else if(endianVal == 3){		//无membersType区分，断线重连回复击球信息
			if (getBall != null)
				getBall(tempBytes, true);//isFirst = true
		}
	}

	public void ballReconnect(){
		// Uses the same length-prefixed body as getBallInfo but has no selector short in front,
		// and always goes to getBallReconnect.
		short shouldLen = parser.ReadInt16 ();				//包身的长度  
		byte[] tempBytes = parser.ReadBinary(shouldLen);	//分别按照包身长度转换成byte数组
		if (getBallReconnect != null)
			getBallReconnect (tempBytes);
	}

	//断桌
	public delegate void getBreakOffMsg(int flag);//断桌通知 时间到之后返还金豆
	public event getBreakOffMsg getBreakOff;
	public void breakOff(){
		// The flag is one byte widened to int, so it ranges from 0 to 255.
		byte readByte = parser.ReadByte();
		int flag = Convert.ToInt32(readByte);
		if (getBreakOff != null)
			getBreakOff (flag);
	}

	//轮次
	public delegate void gettaketurnsMsg(int valus, int foul, int ballsnumFold, int curHitTimes);
	public event gettaketurnsMsg getTaketurn;
	public void takeTurn(){
		// Reads four single bytes, each widened to 0..255, and passes them to the event in read
		// order: member, valus, ballsnumFold, curHitTimes.
		int member = System.Convert.ToInt32(parser.ReadByte());
		int valus = System.Convert.ToInt32(parser.ReadByte());			//犯规情况
		int ballsnumFold = System.Convert.ToInt32(parser.ReadByte());	//击球数
		int curHitTimes = System.Convert.ToInt32(parser.ReadByte());	//连击次数
		if (getTaketurn != null)
			getTaketurn (member, valus, ballsnumFold, curHitTimes);
	}
	//游戏结束通知
	public delegate void getGameOverMsg(int winerId, int dizhu, int[,] arr, int sharBigNum);	//底值与对应酒量结算为比分
	public event getGameOverMsg getGameOver;
	public void gameOver(){
		int winnerNum = parser.ReadInt32();
		int valus = parser.ReadInt32 ();//底值
		// Two rows of nine ints; each row's reads fill columns 0 to 8 in read order, so the ninth
		// value read goes to column 8.
		int[,] arr = new int[2,9];
		for (int i = 0; i < 2; i++) {			//按照一定的顺序将信息存放在二维数组中
			int valuTem = parser.ReadInt32 ();
			int valu2Tem = parser.ReadInt32 ();
			int valu3Tem = parser.ReadInt32 ();
			int valu4Tem = parser.ReadInt32 ();
			int valu5Tem = parser.ReadInt32 ();
			int valu6Tem = parser.ReadInt32 ();
			int valu7Tem = parser.ReadInt32 ();
			int valu8Tem = parser.ReadInt32 ();
			int valu1Tem = parser.ReadInt32 ();
			arr [i,0] = valuTem;
			arr [i,1] = valu2Tem;
			arr [i,2] = valu3Tem;
			arr [i,3] = valu4Tem;
			arr [i,4] = valu5Tem;
			arr [i,5] = valu6Tem;
			arr [i,6] = valu7Tem;
			arr [i,7] = valu8Tem;
			arr [i,8] = valu1Tem;
		}
		// Read after both rows, so it always follows the 18 table ints.
		int sharBigNum = parser.ReadInt32();	//本场次总共大奖次数
		int type = System.Convert.ToInt32( parser.ReadByte());	//输赢类型
		int hasChangeRoom = System.Convert.ToInt32(parser.ReadInt16());	//场次是否发生信心改变
		if (getGameOver != null)
			getGameOver (winnerNum, valus, arr, sharBigNum);
	}

	//通知该谁开球
	public delegate void getBallColorMsg(int valus);//参数为0，不产生效果；为1，母球由自己控制；为-1，相反
	public event getBallColorMsg getBallColor;
	public void ballColor(){
		int color = System.Convert.ToInt32(parser.ReadByte());		//1为自己击球 为0或负数 说明对方击球
		if (getBallColor != null)
			getBallColor (color);
	}

	//类似拨动开始游戏的命令
	public delegate void getReadyToHitMsg(int flag);
	public event getReadyToHitMsg getReadToHit;
	public void readyToHit(){
		int anyWayFlag = System.Convert.ToInt32(parser.ReadByte());		//自己开火为1
		if (getReadToHit != null)
			getReadToHit (anyWayFlag);
	}

	//对手登录
	public delegate void getOppLoginMsg( string oppInfo );
	public event getOppLoginMsg getOppLogin;
	public void oppLogin(){
		string tempInfo = parser.ReadString();			//用户信息
		if (getOppLogin != null)
			getOppLogin (tempInfo);
	}

	//对手退出
	public delegate void getOppLogoutMsg();
	public event getOppLogoutMsg getOppLogout;
	public void oppLogout(){
		if (getOppLogout != null)
			getOppLogout ();
	}

	//操作信息
	public delegate void getMouseMoveDataMsg(byte[] points);	//操作信息，轨迹信息
	public event getMouseMoveDataMsg getMouseMoveData;
	public void mouseMoveData(){
		// The length and body are read only when a handler is attached; with no subscriber this
		// method makes no reads.
		if(getMouseMoveData != null){
			short dataCount = parser.ReadInt16 ();
			byte[] dataBody = parser.ReadBinary (dataCount);
			getMouseMoveData (dataBody);
		}
	}

	//摆置母球接受
	public delegate void getResetWhiteBallMsg(byte[] loc);
	public event getResetWhiteBallMsg getResetWhiteBall ;
	public void resetWhiteBall(){
		// Uses the same conditional read as mouseMoveData: nothing is read without a subscriber.
		if (getResetWhiteBall != null){
			short dataCount = parser.ReadInt16 ();
			byte[] dataBody = parser.ReadBinary (dataCount);
			getResetWhiteBall (dataBody);
		}
	}

	//放置母球
	public delegate void getPutDownWhiteBallMsg( byte[] loc );
	public event getPutDownWhiteBallMsg getPutDownWhiteBall;
	public void putDownWhiteBall(){
		// Uses the same conditional read as mouseMoveData: nothing is read without a subscriber.
		if (getPutDownWhiteBall != null){
			short dataCount = parser.ReadInt16 ();
			byte[] dataBody = parser.ReadBinary (dataCount);
			getPutDownWhiteBall (dataBody);
		}
	}

	//登陆错误信息
	public delegate void getLoginErrorMsg( int param1, int param2 );
	public event getLoginErrorMsg getLoginError;
	public void loginError(){
		// Two ints in order, passed to the event as param1 and param2.
		int userId = parser.ReadInt32();
		int command = parser.ReadInt32 ();
		if (getLoginError != null)
			getLoginError (userId, command);
	}

	//同步时钟
	public delegate void getServerSYNMsg();
	public event getServerSYNMsg getServerSYN;
	public void serverSYN(){ 
		if (getServerSYN != null)
			getServerSYN();
	}
	//闲置状态接收的比赛语言信息
	public delegate void getServerExpreAndTalkMsg( string info );
	public event getServerExpreAndTalkMsg getServerExpreAndTalk; 
	public void serverExpreAndTalk(){ 
		string talkContext = parser.ReadString ();
		if (getServerExpreAndTalk != null)
			getServerExpreAndTalk (talkContext);
	}
	//勋章对局
	public delegate void getServerPlayAgainMsg();
	public event getServerPlayAgainMsg getServerPlayAgain;
	public void serverPlayAgain(){
		if (getServerPlayAgain != null)
			getServerPlayAgain();
	}

	public delegate void getOPPStarBigMsg( int activityID, int starbig, int level ); //activityID 类型(0加速，1加准，2吃的值，3翻倍), starbig 吃到奖励，  以及level 等級
	public event getOPPStarBigMsg getOppStarBig;
	public void oppStarBig(){			//对方吃到星球的信息
		// Each of the three shorts is widened to int and keeps its sign.
		int activityId = System.Convert.ToInt32(parser.ReadInt16());	//获奖活动
		int starBig = System.Convert.ToInt32(parser.ReadInt16());		//获奖类型
		int level = System.Convert.ToInt32(parser.ReadInt16());			//获奖等级
		if (getOppStarBig != null)
			getOppStarBig (activityId, starBig, level);
	}

	public delegate void getOnlineAwardMsg( int time ); 	//time时间
	public event getOnlineAwardMsg getOnlineAward;
	public void backOnlineAward(){					//服务器通知时间奖励		
		int time = System.Convert.ToInt32( parser.ReadInt32());
		if (getOnlineAward != null)
			getOnlineAward (time);
	}
	
	public delegate void getBackRivalDroppedMsg();	//对方6分钟没有动作
	public event getBackRivalDroppedMsg getBackRivalDropped;
	public void backRivalDropped(){
		if (getBackRivalDropped != null)
			getBackRivalDropped ();
	}

	public delegate void getBackRivalTrusteeshipMsg();		//您已经6分钟没操作进入断线模式
	public event getBackRivalTrusteeshipMsg getBackRivalTrusteeship;
	public void backRivalTrusteeship(){
		if (getBackRivalTrusteeship != null)
			getBackRivalTrusteeship ();
	}

	public delegate void getBackReconnectSuccessMsg(int gameLevel, int roomId, int curHitTime, int colorId, int realCombo, int ballsnumFold, int selfWinTimes, int valus, int time, int hasRival, string info, int realComboRival, int ballsnumFoldRival, int rivalWinTimes, int rivalTime);
	public event getBackReconnectSuccessMsg getBackReconnectSuccess;
	public void backReconnectSuccess(){
		int levelId = System.Convert.ToInt32( parser.ReadByte());		//房间等级
		int roomId = parser.ReadInt32();			//房间id
		int optTime = System.Convert.ToInt32(parser.ReadByte());		//当前击球轮次,因为这是断线重连后产生的问题，过后要重置为0
		int colorId = System.Convert.ToInt32(parser.ReadByte());		//表示该给谁击球 自己为1，对方为0，0为随机产生击球者，自己为2，对方为-1
		// Maps a raw 2 to -1 and leaves other values unchanged: raw 2 becomes -1, raw 1 stays 1,
		// and raw 0 stays 0.
		colorId = (colorId == 2)?-1 : colorId;
		int combo = System.Convert.ToInt32(parser.ReadByte());			//当前连击数
		int ballsnumFold = System.Convert.ToInt32(parser.ReadByte());	//当前击球数
		int userWin = System.Convert.ToInt32(parser.ReadByte());		//自己的比赛次数
		int otherWin = System.Convert.ToInt32(parser.ReadByte());		//对方的比赛次数

		int valus = 0; 		//自己如果存在的话，自己的份数
		// valus is a full int read after the two win-count bytes and before the hasRival byte.
		valus = parser.ReadInt32();
		int hasRival = 0;	//对手在线1 不在线0 离开房间-1
		hasRival = System.Convert.ToInt32 (parser.ReadByte ());//对方数值
		string info = string.Empty; //对方信息
		int realCombo=0;	//对方实际连击数
		int ballsnumFoldRival=0;	//对方连击击球次数
		int winTimeRival=0;		//对方赢球次数
		int time=0;						//对方值
		// Rival details follow only when hasRival is 1. For any other value they are not read, and
		// the event gets an empty info string and zeros.
		if (hasRival == 1) {
			info = parser.ReadString ();
			realCombo = System.Convert.ToInt32 (parser.ReadByte ());		//对方实际连击数
			ballsnumFoldRival= System.Convert.ToInt32 (parser.ReadByte ());//对方连击击球次数
			winTimeRival = System.Convert.ToInt32 (parser.ReadByte ());		//对方赢球次数
			time = parser.ReadInt32 ();										//对方得分值
		}
		// Fifteen arguments are passed in read order, with the rival fields after the player's
		// own.
		if (getBackReconnectSuccess != null)
			getBackReconnectSuccess (levelId, roomId, optTime, colorId, combo, ballsnumFold, userWin, otherWin, valus, hasRival, info, realCombo, ballsnumFoldRival, winTimeRival, time);
	}

	public delegate void getNoticeStarMsg( int hasStar, int[] stars, int starBag, int level );
	public event getNoticeStarMsg getNoticeStar;
	public void noticeStar(){
		int activeNum = System.Convert.ToInt32(parser.ReadByte()); 	//多少个特殊落袋
		// Each special pocket contributes two bytes, so 3 pockets give 6 entries and 0 pockets
		// give an empty array.
		int dataSize = activeNum * 2;								//—>返回int数组串
		int[] tempArr = new int[dataSize];
		for(int i =0; i<dataSize; i++){								//依次序遍历出所有活动通知
			tempArr[i]= System.Convert.ToInt32(parser.ReadByte());
		}
		// These two shorts follow the byte list, so they are read only after all dataSize bytes.
		int starBag = System.Convert.ToInt32(parser.ReadInt16());	//获得几个星星
		int level = System.Convert.ToInt32(parser.ReadInt16());		//当前第几关
		// The first argument is the entry count dataSize, not activeNum, so 3 pockets arrive as 6.
		if(getNoticeStar != null)
			getNoticeStar(dataSize, tempArr, starBag, level);
	}

}
