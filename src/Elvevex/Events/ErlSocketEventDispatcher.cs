/*
 * Turns incoming packets into typed values and hands them to whatever callbacks are attached to
 * its public delegate fields. Each parse method reads fields from the given PacketParser in a
 * fixed order. Where a status or kind byte says a field is absent, it uses a default instead. It
 * then invokes the matching delegate only if one is attached, so an unhandled packet is still read
 * and then dropped. ConnectionSuccess, ConnectionFail and reconnect take no packet and only
 * forward the signal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameNet;
using GameNet.NetWork;

namespace elvevex.events
{
	public class ErlSocketEventDispatcher
	{
			
		public delegate void ErlConnectionSuccess ();
		
		public delegate void ErlConnectionFail ();

		public delegate void ErlLogingSuccess (int[][] userList,int[,] list,int totleOnline);

		public delegate void HallJoinGame (int roomId,int serverId);

		public delegate void ServerExpreAndTalk (string info);

        public delegate void ServerSync();
		
		public delegate void GetOnlineNumDele (int[] info);

		public delegate void ReconnectHandler ();
		
		public delegate void ActivityInfoHandler (int isOPen);
		
		public delegate void UpdateVersionMsg();
		
		public delegate void GetHorseRaceLampMsg(int kind,string phpStr,int type,int place,int money,string name);
		
		public delegate void GetPrivateRoomMsg(ArrayList[] lists);
		
		public delegate void BackCreateRoomMsg(int status,int serverId,int roomId,int index);
		
		public delegate void BackLookForRoomMsg(int status,ArrayList list);
		
		public delegate void BackEnterOtherRoomMsg(int status,int serverId,int errorCode,int index);
		
		/// <summary>
		/// These are plain delegate fields, not events, so any holder of the dispatcher can invoke
		/// them, and assigning with = discards every handler already attached.
		/// </summary>
		public ErlConnectionSuccess erlConnectionSuccess;
		public ErlConnectionSuccess erlConnectionFail;
		public ErlLogingSuccess erlLogingSuccess;
		public HallJoinGame joinGame;
		public ServerExpreAndTalk expreAndTalkMsg;
        public ServerSync sync;
		public GetOnlineNumDele getOnlineNum;
		public ReconnectHandler reconnectMsg;
		public ActivityInfoHandler activityInfoMsg;
		public UpdateVersionMsg updateVersionMsg;
		public GetHorseRaceLampMsg getHorseRaceLampMsg;
		public GetPrivateRoomMsg getPrivateRoomMsg;
		public BackCreateRoomMsg backCreateRoomMsg;
		public BackLookForRoomMsg backLookForRoomMsg;
		public BackEnterOtherRoomMsg backEnterOtherRoomMsg;
		
		public void ConnectionSuccess(){
			if(erlConnectionSuccess!=null)erlConnectionSuccess();
		}
		
		public void ConnectionFail(){
			if(erlConnectionFail!=null)erlConnectionFail();
		}
		
		/// <summary>
		/// Reads a count of user records, each an Int32 followed by two Int16 values widened to
		/// int, then a count of room pairs of two Int32 values. total sums the first field of every
		/// user record: records starting with 10 and 5 give 15. A zero or negative count skips its
		/// loop and yields an empty array.
		/// </summary>
		public void LoginSuccess (PacketParser parser)
		{
			int num1 = parser.ReadInt32 ();
			List<int[]> users=new List<int[]>();
			int total=0;
			for (int i = 0; i < num1; i++) {
				int[] list=new int[3];
				list[0]=parser.ReadInt32();
				list[1]=parser.ReadInt16();
				list[2]=parser.ReadInt16();
				users.Add(list);
				total+=list[0];
			}
			int[][] userList=users.ToArray();
			int num2 = parser.ReadInt32 ();
			List<int[]> rooms=new List<int[]>();
			for (int i = 0; i < num2; i++) {
				int serverId=parser.ReadInt32();
				int roomType=parser.ReadInt32();
				rooms.Add(new int[]{serverId,roomType});
			}
			// Copies the pairs into a rectangular array of rooms.Count rows by two columns
			// (serverId, then roomType), because the callback takes int[,].
			int[,] list2=new int[rooms.Count,2];
			for (int i = 0; i < rooms.Count; i++) {
				list2[i,0]=rooms[i][0];
				list2[i,1]=rooms[i][1];
			}
			if(erlLogingSuccess!=null)erlLogingSuccess(userList,list2,total);
		}
		
		/// <summary>
		/// serverId is read as an Int16 after the Int32 roomId; changing either width or the order
		/// shifts every later read from the packet.
		/// </summary>
		public void JoinGame (PacketParser parser)
		{
			int roomId = parser.ReadInt32 ();
			int serverId = parser.ReadInt16 ();
			if(joinGame!=null)joinGame(roomId,serverId);
		}
		
		public void expreAndTalk (PacketParser parser)
		{
			string str1 = parser.ReadString ();
			if(expreAndTalkMsg!=null)expreAndTalkMsg(str1);
		}
		
		public void Ssync (PacketParser parser)
		{
            if(sync!=null)sync();
		}

		/// <summary>
		/// Always delivers exactly 8 slots. All num values are read so the parser moves past them,
		/// but only the first 8 are kept. With num 10, slots 0–7 are filled and the last two values
		/// are dropped. With num 3, slots 0–2 are filled and slots 3–7 stay 0.
		/// </summary>
		public void GetOnlineNum (PacketParser parser)
		{
			int num=parser.ReadInt32();
			int[] list=new int[8];
			int data = 0;
			for(int i=0;i<num;i++){
				data=parser.ReadInt32();
				if(i<list.Length)list[i]=data;
			}
			if(getOnlineNum!=null)getOnlineNum(list);
		}

        public void reconnect()
        {
            if (reconnectMsg != null) reconnectMsg();
        }

        public void activityInfo(PacketParser parser)
        {
        	 int isOpen = Convert.ToInt32(parser.ReadByte());
        	 if (activityInfoMsg != null) activityInfoMsg(isOpen);
        }
        
        public void updateVersion(PacketParser parser)
        {
        	if(updateVersionMsg!=null)updateVersionMsg();
        }
        
        /// <summary>
        /// The kind byte picks the layout: kind 1 carries only phpStr, and any other kind carries a
        /// type byte, an Int16 place, an Int32 money and a name string. Fields the chosen layout
        /// lacks reach the callback as 0 or string.Empty.
        /// </summary>
        public void getHorseRaceLamp(PacketParser parser)
        {
        	int kind = Convert.ToByte(parser.ReadByte());
        	string phpStr = string.Empty;
        	int type = 0;
            int place = 0;
            int money = 0;
            string name = string.Empty;
            if(kind==1)
            {
            	phpStr = parser.ReadString();
            }
            else{
            	type = Convert.ToByte(parser.ReadByte());
            	place = Convert.ToInt32(parser.ReadInt16());
            	money = parser.ReadInt32();
            	name = parser.ReadString();
            }
            if(getHorseRaceLampMsg!=null)getHorseRaceLampMsg(kind,phpStr,type,place,money,name);
        }
        
        /// <summary>
        /// Each room becomes an ArrayList of eight boxed values in read order: indexes 0–4 are
        /// ints, 5 and 6 are strings, and 7 is an int. Consumers unbox by index, so reordering
        /// these reads changes what each index means.
        /// </summary>
        public void getPrivateRoom(PacketParser parser)
        {
        	int size = Convert.ToInt32(parser.ReadInt32());
        	List<ArrayList> rooms = new List<ArrayList>();
        	ArrayList list = null;
        	for(int i=0;i<size;i++){
        		list = new ArrayList();
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((string)parser.ReadString());
        		list.Add((string)parser.ReadString());
        		list.Add((int)parser.ReadInt32());
        		rooms.Add(list);
        	}
        	ArrayList[] lists = rooms.ToArray();
        	if(getPrivateRoomMsg!=null)getPrivateRoomMsg(lists);
        }
        
        /// <summary>
        /// Any nonzero status is followed by three Int32 values; status 0 carries nothing and all
        /// three stay 0.
        /// </summary>
        public void backCreateRoom(PacketParser parser)
        {
        	int status = Convert.ToByte(parser.ReadByte());
        	int serverId = 0;
        	int roomId = 0;
        	int index = 0;
        	if(status!=0)
        	{
        		serverId = parser.ReadInt32();
        		roomId = parser.ReadInt32();
        		index = parser.ReadInt32();
        	}
        	if(backCreateRoomMsg!=null) backCreateRoomMsg(status,serverId,roomId,index);
        }
        
        /// <summary>
        /// Only status 1 carries a room, in the same eight-field layout as getPrivateRoom; any
        /// other status gives the callback an empty list rather than null.
        /// </summary>
        public void backLookForRoom(PacketParser parser)
        {
        	int status = Convert.ToByte(parser.ReadByte());
        	ArrayList list = new ArrayList();
        	if(status==1)
        	{
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		list.Add((int)parser.ReadInt32());
        		string nike = parser.ReadString();
        		list.Add((string)nike);
        		string userName = parser.ReadString();
        		list.Add((string)userName);
        		list.Add((int)parser.ReadInt32());
        	}
        	if(backLookForRoomMsg!=null) backLookForRoomMsg(status,list);
        }
        
        public void backEnterOtherRoom(PacketParser parser)
        {
        	// Status 0 carries only errorCode. Status 1 carries serverId and index. Any other
        	// status carries nothing, and errorCode stays -1.
        	int status = Convert.ToByte(parser.ReadByte());
        	int serverId = 0;
        	int errorCode = -1;
        	int index = 0;
        	if(status==0){
        		errorCode = parser.ReadInt32();
        	}else if(status == 1)
        	{
        		serverId = parser.ReadInt32();
        		index = parser.ReadInt32();
        	}
        	if(backEnterOtherRoomMsg!=null) backEnterOtherRoomMsg(status,serverId,errorCode,index);
        }
	}
}
