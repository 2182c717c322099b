/*
 * Runs one TCP session to a game room. It opens the connection to the room address held in
 * GlobalConfig, sends login and device packets once connected, and offers one method per outgoing
 * message; each method frames its fields with PacketBuilder and hands the bytes to SocketClient.
 * Incoming bytes go from SocketClient to the SocketEventDispatcher, which the constructor gives
 * the SocketCMDProcessor; the processor and SocketCallback share one PacketParser. A one-second
 * timer counts ticks of silence, sends a heartbeat every ninth tick and reports a close after 31,
 * and received data or a server heartbeat resets the count. CreatConnection must be called before
 * any send; DisConnection stops the timer.
 */
using System;
using GameNet.NetWork;
using UnityEngine;

namespace GameNet.NetWork
{
	public class GameRoomSocket
	{
		private SocketClient myTCP;
		private SocketCMDProcessor socketProcess;
		public SocketCallback socketCallback;
		private SocketEventDispatcher socketHandler;
		private GlobalConfig globalConfig;

		/// <summary>
		/// Created anew on each successful connect and set back to null by stopTimer, so it is null
		/// while no session is running.
		/// </summary>
		private System.Timers.Timer timer;
		/// <summary>
		/// Seconds since data last arrived; written by the timer callback and by the receive and
		/// heartbeat handlers.
		/// </summary>
		private int timeTmp;
		
		public GameRoomSocket (SocketEventDispatcher eventHandler)
		{
			// The callback and the processor share one parser, so when a handler runs, the parser
			// holds the header and body of the packet being dispatched.
			PacketParser parse = new PacketParser ();
			socketCallback = new SocketCallback (parse);
			socketProcess = new SocketCMDProcessor (parse, socketCallback);
			// A server heartbeat reported through the callback clears the silence counter, the
			// same way received data does.
			socketCallback.getServerSYN += getServerSYN;
			
			myTCP = new SocketClient ();
			myTCP.SocketMessageReceivedFromServer += new EventHandler<SocketMessageReceivedFromServer> (OnReceiveMessageFromServer);
			myTCP.CreateConnectCompleted += new EventHandler<CreateConnectionAsyncArgs> (OnCreateConnectionComplete);
			myTCP.CloseHandler += new EventHandler (CloseHandler);
			myTCP.ConnectError += new EventHandler (ConnectError);
			myTCP.ReconnectHandler += new EventHandler (ReconnectHandler);				
			socketHandler = eventHandler;
			// Needs a scene object named GlobalHall that carries a GlobalConfig component; without
			// it the constructor throws here.
			globalConfig = GameObject.Find ("GlobalHall").GetComponent<GlobalConfig> ();
			
			// With a null dispatcher the processor is never attached.
			if (socketHandler != null) {
				socketHandler.SetProcess (socketProcess);
			}						
		}
		
		private void startTimer ()
		{
			// A 1000 ms interval with AutoReset, so onTimer runs once a second on a thread-pool
			// thread until stopTimer is called.
			timer = new System.Timers.Timer (1000);
			timer.Elapsed += new System.Timers.ElapsedEventHandler (onTimer);
			timer.AutoReset = true;
			timer.Enabled = true;
			timeTmp = 0;
		}
		
		private void onTimer (object source, System.Timers.ElapsedEventArgs e)
		{
			timeTmp ++;
			
			// Worked case: if nothing arrives, heartbeats go out at ticks 9, 18 and 27, and tick
			// 31 reports close code 1 and stops the timer; any received message sets the count
			// back to 0 and the sequence starts over.
			if (timeTmp % 9 == 0) {
				sendSyn ();
			}
			
			if (timeTmp >= 31) {
				socketCallback.onConnectionClose (1);	
				stopTimer ();
			}
		}
		
		private void stopTimer ()
		{
			if (timer != null) {
				// Removing a newly created delegate works because delegates compare equal by
				// target and method.
				timer.Elapsed -= new System.Timers.ElapsedEventHandler (onTimer);
				timer.Stop ();
				timer = null;
			}
			timeTmp = 0;
		}
		
		
		public void CreatConnection ()
		{
			// Address and port are read when this is called, so the current room in GlobalConfig
			// must already be set.
			myTCP.CreateConnection (globalConfig.CurrRoomIp, globalConfig.CurrRoomPort);
		}
		
		public void DisConnection ()
		{
			myTCP.DisConnect ();
			stopTimer ();
		}
		
		private void OnCreateConnectionComplete (object sender, CreateConnectionAsyncArgs e)
		{					
			// A failed connect reports close code 2 and starts no timer.
			if (e.ConnectionOk == false) {
				
				socketCallback.onConnectionClose (2);
				//连接失败
				return;
			}
			
			// The timer starts before the login is sent, so a server that never answers the login
			// also hits the 31-second limit.
			startTimer ();
			
			sendLogin ();
			sendVersionAndPlat ();
		}
		
		private void CloseHandler (object sender, EventArgs e)
		{
			// Socket close, reconnect and error events all report code 0, unlike the timeout (1)
			// and the failed connect (2).
			socketCallback.onConnectionClose (0);
		}
		
		private void ReconnectHandler (object sender, EventArgs e)
		{
			socketCallback.onConnectionClose (0);
		}
		
		private void ConnectError (object sender, EventArgs e)
		{
			socketCallback.onConnectionClose (0);
		}
		#region//下面是向服务器发送
		//登陆房间
		public void sendLogin ()
		{
			string json = JSONFXControl.getJsonString (globalConfig.selfData);
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			// Body: room id and mid as 4-byte ints, then mtkey and the JSON of selfData, each as a
			// length-prefixed, zero-terminated UTF-8 string.
			builder.GetHeader ().CMD = 8217;
			builder.WriteInt32 (globalConfig.CurrRoomId);
			builder.WriteInt32 (globalConfig.selfData.mid);
			builder.WriteString (globalConfig.selfData.mtkey);
			builder.WriteString (json);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		//保存设备信息和服务器版本信息
		public void sendVersionAndPlat ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_MAX_BUFFER);
			
			builder.GetHeader ().CMD = 8233;
			builder.WriteInt32 (globalConfig.did);
			builder.WriteInt32 (globalConfig.platid);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		//发送聊天内容
		public void SendChat (string str)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 4099;
			builder.WriteString (str);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		//发送球的数据
		public void SendBallInfo (byte[] data, int isForce = 0)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_MAX_BUFFER);
			
			builder.GetHeader ().CMD = 8195;
			// Layout: isForce and data.Length as 2-byte fields, then the raw bytes.
			// Convert.ToInt16 throws OverflowException above 32767, and data that exceeds this
			// builder's capacity is not written, so the packet goes out without it.
			builder.WriteInt16 (Convert.ToInt16 (isForce));
			builder.WriteInt16 (Convert.ToInt16 (data.Length));
			builder.WriteBinary (data, data.Length);
			
			Byte[] dataBuffer = builder.Build ();
			myTCP.Send (dataBuffer);
		}
		
		//发送断线重连球的数据
		public void SendReconnectBallInfo (byte[] data)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_MAX_BUFFER);
			
			builder.GetHeader ().CMD = 16388;
			// A length field and raw bytes, as in SendBallInfo but without the flag field.
			builder.WriteInt16 (Convert.ToInt16 (data.Length));
			builder.WriteBinary (data, data.Length);
			
			Byte[] dataBuffer = builder.Build ();
			myTCP.Send (dataBuffer);
		}		
		
		public void allBallStopNotifyServer (int firstBall, byte[] pocketBalls, int collisionBall, int beatBallCount, 
		                          int starBigLevel, int chipBigLevel)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_MAX_BUFFER);
			
			builder.GetHeader ().CMD = 8209;
			// Every value is sent as one byte; Convert.ToByte throws OverflowException outside 0
			// to 255, which includes more than 255 pocketed balls.
			builder.WriteByte (Convert.ToByte (firstBall));
			int pocketCount = pocketBalls.Length;
			builder.WriteByte (Convert.ToByte (pocketCount));
			// Each pocketed ball follows the count as one byte, in array order.
			for (int i = 0; i < pocketCount; i ++) {
				builder.WriteByte (pocketBalls [i]);
			}
			builder.WriteByte (Convert.ToByte (collisionBall));
			builder.WriteByte (Convert.ToByte (beatBallCount));
			builder.WriteByte (Convert.ToByte (starBigLevel));
			builder.WriteByte (Convert.ToByte (chipBigLevel));
			
			Byte[] dataBuffer = builder.Build ();
			myTCP.Send (dataBuffer);
		}
		
		//客户端准备击球
		public void clientReadToHit ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			// Header-only packet: the body stays empty, so Build returns 9 bytes with Size 7 and
			// check code 0.
			builder.GetHeader ().CMD = 12290;
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		//通知服务端客户再来一局
		public void playAgainGame ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 8212;
			
			Byte[] dataBuffer = builder.Build ();
			myTCP.Send (dataBuffer);
		}
		
		//发送鼠标点下的情况
		public void sendMouseDown ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			builder.GetHeader ().CMD = 8194;
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		public void sendMouseUp ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 8195;
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		public void sendMouseMove (byte[] points)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 8193;
			builder.WriteInt16 (Convert.ToInt16 (points.Length));
			builder.WriteBinary (points, points.Length);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		//发送星星的活动id,当前星星数量，以及对应的等级
		public void sendStarBigSyn (int activityID, int starbig, int level)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 8240;
			// Each value must fit in a signed 16-bit int, or Convert.ToInt16 throws.
			builder.WriteInt16 (Convert.ToInt16 (activityID));
			builder.WriteInt16 (Convert.ToInt16 (starbig));
			builder.WriteInt16 (Convert.ToInt16 (level));
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		//发送白球坐标
		public void sendResetWhiteBall (byte[] loc)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			builder.GetHeader ().CMD = 8216;
			builder.WriteInt16 (Convert.ToInt16 (loc.Length));
			builder.WriteBinary (loc, loc.Length);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		public void sendExpreAndTalk (string info)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 8215;
			builder.WriteString (info);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		public void sendPutDownWhiteBall (byte[] loc)
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 8219;
			builder.WriteInt16 (Convert.ToInt16 (loc.Length));
			builder.WriteBinary (loc, loc.Length);
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		public void sendSyn ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			// The heartbeat that onTimer sends; it has an empty body, like clientReadToHit.
			builder.GetHeader ().CMD = 10;
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		public void sendOnlineAward ()
		{
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			
			builder.GetHeader ().CMD = 4353;
			Byte[] dataBuffer = builder.Build ();
			
			myTCP.Send (dataBuffer);
		}
		
		#endregion
		#region//以下是事件处理
		private void getServerSYN ()
		{
			// Reached through the socketCallback.getServerSYN event wired in the constructor.
			timeTmp = 0;
		}
		
		private void OnReceiveMessageFromServer (object sender, SocketMessageReceivedFromServer e)
		{	
			// Any incoming data, not only a heartbeat, resets the silence count; the dispatcher
			// receives just the BytesTransferred count along with the buffer.
			timeTmp = 0;
			socketHandler.AddData (e.Message, e.BytesTransferred);
		}
		#endregion
	}
}
