/*
 * Turns client actions into outgoing network packets. Most methods follow one pattern: create a
 * PacketBuilder, set Cmd to a command id (from JavaCppCmd, EggCmd or EggCmd_Output, or a bare
 * literal), write the fields in a fixed order and width, then pass the builder to the shared
 * SocketGame through Send. Player data is sent in up to three nested sections: a profile section
 * (id, names, icon, sex, vip), a value section (level, experience, money, win and lose counts and
 * similar) and an equipment section (cue, ornament, table look, owned cue list, device). Each
 * section is built in its own PacketBuilder and appended as an Int32 body size followed by that
 * many body bytes. The only state is the socket reference, so the class places no order on calls;
 * any order comes from the server protocol.
 */
using System;
using data;
using System.Collections.Generic;

namespace Elvevex.Net
{
	public class CmdSender
	{
		/// <summary>
		/// The one field. The constructor sets it, and every packet that goes out is handed to its
		/// Send method.
		/// </summary>
		private SocketGame _gameSocket;

		/// <summary>
		/// Stores the socket as given with no null check. A null socket only shows up later, as a
		/// NullReferenceException on the first Send.
		/// </summary>
		public CmdSender (SocketGame gameSocket)
		{
			_gameSocket = gameSocket;
		}

		
		/// <summary>
		/// 发送心跳包
		/// </summary>
		public void sendHeartCmd ()
		{
			// A heartbeat carries only the command id and has no body fields.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_BILLIARDS_HEART;
			
			buffer.Cmd = cmd;
			
			_gameSocket.Send (buffer);
		}
		
		
		
		/// <summary>
		/// 进入游戏时发送大厅登录信息
		/// sendLoginHall
		/// </summary>
		/// <param name="userID">用户ID</param>
		/// <param name="userType">用户类型(1一般玩家，2临时用户(tourist)，3游客(guest))</param>
		/// <param name="platID">玩家所属平台(Windows,Wp7,Android,Bada,Ios,WebGL)</param>
		/// <param name="channelType">渠道ID</param>
		/// <param name="clientVersion">客户端版本号</param>
		/// <param name="serverVersion">服务端版本号</param>
		/// <param name="userLevel">玩家等级</param>
		/// <param name="userCoin">玩家筹码</param>
		/// <param name="vipLevel">玩家VIP等级</param>
		/// <param name="userIntegral">玩家积分</param>
		/// <param name="friendNum">好友数量</param>
		public void sendLoginHall (int userID, int userType, int platID, int channelType, int clientVersion, int serverVersion, int userLevel, long userCoin, int vipLevel, int userIntegral, int friendNum)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_BILLIARDS_LOGIN_HALL;
			
			buffer.Cmd = cmd;
			buffer.WriteInt32 (userID);
			// Convert.ToByte throws OverflowException for values outside 0..255 instead of
			// truncating them. A userType or friendNum of 300 therefore aborts the call before
			// anything is sent.
			buffer.WriteByte (Convert.ToByte (userType));
			// Field order is the wire format. The server reads userID, one byte of user type, six
			// Int32 values, one Int64 of coins, two more Int32 values, then a one-byte friend
			// count.
			buffer.WriteInt32 (platID);
			buffer.WriteInt32 (channelType);
			buffer.WriteInt32 (clientVersion);
			buffer.WriteInt32 (serverVersion);
			buffer.WriteInt32 (userLevel);
			// userCoin is the only eight-byte field in this packet. Narrowing it to Int32 would
			// shift every later field.
			buffer.WriteInt64 (userCoin);
			buffer.WriteInt32 (vipLevel);
			buffer.WriteInt32 (userIntegral);
			buffer.WriteByte (Convert.ToByte (friendNum));
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 大厅请求创建私人房间，进游戏时发送
		/// 获取房间列表的时候也会自动带这个消息给后端
		/// </summary>
		/// <param name="roomLevel">房间场次</param>
		/// <param name="lightOfSight">视角，1左视角，2右视角，不影响游戏结果</param>
		/// <param name="serverVersion">服务端版本号</param>
		/// <param name="roomBaseChip">房间的最小筹码（底筹）</param>
		/// <param name="tableID">桌子号（后端预留字段，没用）</param>
		/// <param name="roomName">房间名</param>
		/// <param name="roomPassword">房间密码，可空</param>
		public void sendHallCreatPriRoom (int roomLevel, int lightOfSight, int serverVersion, long roomBaseChip, int tableID, string roomName, string roomPassword)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_HALL_CREATE_PRIVATE_ROOM;
			
			buffer.Cmd = cmd;
			// Room level and view side each take one byte, so values above 255 throw
			// OverflowException here.
			buffer.WriteByte (Convert.ToByte (roomLevel));
			buffer.WriteByte (Convert.ToByte (lightOfSight));
			buffer.WriteInt32 (serverVersion);
			buffer.WriteInt64 (roomBaseChip);
			buffer.WriteInt32 (tableID);
			// The two strings come after all the fixed-width fields. Name and password are written
			// back to back through WriteString, with no separator added by this method.
			buffer.WriteString (roomName);
			buffer.WriteString (roomPassword);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 向服务端请求房间列表
		/// </summary>
		/// <param name="serverVersion">服务端版本号</param>
		public void sendHallGetPriList (int serverVersion)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// The only payload is the server version, as one Int32.
			int cmd = (int)JavaCppCmd.CPP_HALL_GET_PRIVATE_ROOM_LIST;
			
			buffer.Cmd = cmd;
			buffer.WriteInt32 (serverVersion);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 请求房间匹配
	    /// 大厅点任意房间时发送，他根据这些参数匹配到一个最佳房间，并返回该房间的连接信息给客户端
	    /// 客户端收到这对连接信息后，开始连接相应的房间
		/// </summary>
		/// <param name="roomLevel">房间场次</param>
		/// <param name="userLevel">玩家的等级</param>
		/// <param name="userChips">玩家筹码数量</param>
		/// <param name="userBccoins">玩家的贝壳币数量</param>
		/// <param name="userLadder">玩家的累积杆法</param>
		/// <param name="userType">玩家的类型</param>
		/// <param name="createAlone">如果当前没有合适的房间，忽略它是否创建一个新房间, 1创建，0不创建</param>
		/// <param name="matchAI">是否匹配AI房间，1匹配，0不匹配</param>
		/// <param name="AILevel">AI难度</param>
		public void sendRequestRoomAssignments (int roomLevel, int userLevel, long userChips, int userBccoins, int userLadder, int userType, int createAlone, int matchAI, int AILevel)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_REQUEST_ROOM_ASSIGMENTS;
			
			buffer.Cmd = cmd;
			// Layout is one byte for room level, Int32 for user level, Int64 for chips, two Int32
			// values, then four single bytes.
			buffer.WriteByte (Convert.ToByte (roomLevel));
			buffer.WriteInt32 (userLevel);
			buffer.WriteInt64 (userChips);
			buffer.WriteInt32 (userBccoins);
			buffer.WriteInt32 (userLadder);
			buffer.WriteByte (Convert.ToByte (userType));
			// createAlone and matchAI are 0/1 flags sent as bytes. The caller turns any boolean
			// into these numbers before the call.
			buffer.WriteByte (Convert.ToByte (createAlone));
			buffer.WriteByte (Convert.ToByte (matchAI));
			buffer.WriteByte (Convert.ToByte (AILevel));
			
			_gameSocket.Send (buffer);
		}
		
		/// <summary>
		/// 查找私人房间详细
		/// </summary>
		/// <param name="lookForType">按什么类型来查找，0按房间号，1按房间状态（0:没有任何玩家,1:有一个玩家或有1个玩家，但不允许进去）,2按玩家位置（0空位置；1不空位置）</param>
		/// <param name="channelType">用户渠道ID</param>
		/// <param name="roomID">房间ID</param>
		/// <param name="serverVersion">服务端版本号</param>
		public void sendLookForPriRoom (int lookForType, int channelType, int roomID, int serverVersion)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_LOOK_FOR_PRIVATE_ROOM;
			
			buffer.Cmd = cmd;
			// The lookup type goes first as a byte. It is followed by three Int32 values: channel,
			// room id and server version.
			buffer.WriteByte (Convert.ToByte (lookForType));
			buffer.WriteInt32 (channelType);
			buffer.WriteInt32 (roomID);
			buffer.WriteInt32 (serverVersion);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 用户请求进入私人房间
		/// </summary>
		/// <param name="roomID">房间id</param>
		/// <param name="roomPassword">房间密码，为空字符串为没有</param>
		public void sendUserEnterPriRoom (int roomID, string roomPassword)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_USER_ENTER_PRIVATE_ROOM;
			
			buffer.Cmd = cmd;
			// The room id is written before the password string. Both are sent whether or not the
			// room has a password.
			buffer.WriteInt32 (roomID);
			buffer.WriteString (roomPassword);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 上线连接大厅
		/// </summary>
		/// <param name="userId">用户id</param>
		public void sendGameOnline (int userId)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// This command id comes from EggCmd, not JavaCppCmd, unlike the hall requests above
			// it.
			int cmd = (int)EggCmd.CMD_BILLIARDS_GAMEONLINE;
			
			buffer.Cmd = cmd;
			buffer.WriteInt32 (userId);
			
			_gameSocket.Send (buffer);
		}
		
		
		/// <summary>
		/// 发送公聊,国际化接口
		/// </summary>
		/// <param name="chatData">聊天信息</param>
		public void sendPublicChatMessage (ChatPublicData chatData)
		{
			// This packet starts from DEFAULT_BUFFER instead of the MIN_BUFFER used by the other
			// methods here. It carries a name and a free-text message.
			PacketBuilder buffer = new PacketBuilder (PacketSize.DEFAULT_BUFFER);
			// The command id is a bare literal, not an enum member, so a search of the command
			// enums will not find it.
			int cmd = 4115;
			
			buffer.Cmd = cmd;
			buffer.WriteInt32 (chatData.Mid);
			buffer.WriteString (chatData.Name);
			// UserType and MsgType must each fit in a byte, or Convert.ToByte throws before the
			// packet is sent.
			buffer.WriteByte (Convert.ToByte (chatData.UserType));
			buffer.WriteByte (Convert.ToByte (chatData.MsgType));
			buffer.WriteString (chatData.Message);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 发送开启公共聊天
		/// </summary>
		/// <param name="enabled">true：开启，false:关闭</param>
		public void sendPublicChatEnabled (bool enabled)
		{	
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// This is also a bare literal command id.
			int cmd = 4150;
			
			buffer.Cmd = cmd;
			// The boolean goes out as one byte: 1 when enabled, 0 when disabled.
			buffer.WriteByte(Convert.ToByte(enabled ? 1 : 0));
			
			_gameSocket.Send (buffer);
		}
		
		
		/// <summary>
		/// 进入房间时发送登录信息
		/// </summary>
		public void sendLoginRoom (int userID, int tableID, int userType, int channelType, int platType, int clientVersion, int userLevel, int AILevel, int vipLevel, string connectKey, string userName, PlayerData userInfo)
		{
			// The room login is a fixed header of ids and strings, followed by the profile, value
			// and equipment sections. Each section is prefixed by its own size.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)JavaCppCmd.CPP_BILLIARDS_LOGIN;
			
			buffer.Cmd = cmd;
			// The header order is userID, tableID, a user-type byte, six Int32 values (channel
			// through vipLevel), then connectKey and userName as strings.
			buffer.WriteInt32 (userID);
			buffer.WriteInt32 (tableID);
			buffer.WriteByte (Convert.ToByte (userType));
			buffer.WriteInt32 (channelType);
			buffer.WriteInt32 (platType);
			buffer.WriteInt32 (clientVersion);
			buffer.WriteInt32 (userLevel);
			buffer.WriteInt32 (AILevel);
			buffer.WriteInt32 (vipLevel);
			buffer.WriteString (connectKey);
			buffer.WriteString (userName);
			
			// One bodySize variable is reused for all three sections. Each use is reassigned just
			// before it is written.
			int bodySize = 0;
			
			
			// The profile section is written into its own builder so its length is known before it
			// is appended. Its length cannot be known up front because of the four strings.
			PacketBuilder userInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			userInfoBuffer.WriteInt32 (userInfo.Mid);
			userInfoBuffer.WriteString (userInfo.Sitemid);
			userInfoBuffer.WriteString (userInfo.Name);
			userInfoBuffer.WriteString (userInfo.Icon);
			userInfoBuffer.WriteString (userInfo.Homepage);
			userInfoBuffer.WriteByte (Convert.ToByte (userInfo.Sex));
			userInfoBuffer.WriteByte (Convert.ToByte (userInfo.Vip));
			
			// The size is read only after the last write to the section. Reading it earlier would
			// make the Int32 prefix disagree with the bytes copied after it.
			bodySize = userInfoBuffer.getBodySize ();
			DebugUtils.Log ("userInfoBuffer length=" + bodySize);
			
			buffer.WriteInt32 (bodySize);
			// The section bytes follow their size immediately, so the receiver can read the size,
			// then exactly that many bytes, and continue at the next section.
			buffer.WriteBinary (userInfoBuffer.getBody (), bodySize);
			
			
			
			// The value section has the same field list as sendUserValueInfo and
			// sendRequestMatchEnter. A change to its layout has to be repeated in each copy.
			PacketBuilder userBaseInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			DebugUtils.Log ("Name=" + userInfo.Name + " userInfo.Level=" + userInfo.Level);
			
			// Level goes into this section as a single byte, while the header above sends
			// userLevel as an Int32. Levels above 255 throw here.
			userBaseInfoBuffer.WriteByte (Convert.ToByte (userInfo.Level));
			userBaseInfoBuffer.WriteInt32 (userInfo.Exp);
			userBaseInfoBuffer.WriteInt32 (userInfo.Point);
			userBaseInfoBuffer.WriteInt64 (userInfo.Money);
			userBaseInfoBuffer.WriteInt32 (userInfo.Ticket);
			// Skin and Avator are narrowed to Int16. Convert.ToInt16 throws for values outside
			// -32768..32767.
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16 (userInfo.Skin));
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16 (userInfo.Avator));
			userBaseInfoBuffer.WriteInt32 (userInfo.Rate);
			userBaseInfoBuffer.WriteInt32 (userInfo.WinTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.LoseTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.Clearup);
			userBaseInfoBuffer.WriteInt32 (userInfo.BankruptTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.MakeBanrupt);
			userBaseInfoBuffer.WriteInt32 (userInfo.CurTaskMedal);
			
			bodySize = userBaseInfoBuffer.getBodySize ();
			DebugUtils.Log ("userBaseInfoBuffer length=" + bodySize);
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userBaseInfoBuffer.getBody (), bodySize);
			
			
			
			// The equipment section is five Int32 ids, an Int16 count of owned cues, one Int32 per
			// cue, then a device byte.
			PacketBuilder userEquipBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			userEquipBuffer.WriteInt32 (userInfo.dressData.Cue);
			userEquipBuffer.WriteInt32 (userInfo.dressData.Ornament);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableBg);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableFigure);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableEdge);
			
			int[] tCueList = userInfo.dressData.CueList;
			// A null CueList is treated as empty. For example, null gives a count of 0 and no ids,
			// while {7, 9, 12} gives a count of 3 followed by 7, 9 and 12.
			int cueListNum = tCueList == null ? 0:tCueList.Length;
					
			// The count is sent as Int16, so a list longer than 32767 entries throws before
			// anything is sent.
			userEquipBuffer.WriteInt16 (Convert.ToInt16(cueListNum));
			
			// The ids are written only when the list has entries, so an empty or null list leaves
			// just the zero count.
			if (cueListNum > 0 && tCueList != null) {
				for (int index = 0; index < cueListNum; index++) {
					userEquipBuffer.WriteInt32 (tCueList [index]);
				}					
			}
			
			//平台类型（iosp：1,android：2,window：3），兼容以前的版本，以前只同了Android和ios
			userEquipBuffer.WriteByte (Convert.ToByte(userInfo.Device));
			
			bodySize = userEquipBuffer.getBodySize ();
			DebugUtils.Log ("userEquipBuffer length=" + bodySize);
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userEquipBuffer.getBody (), bodySize);
			
			// Nothing is sent until all three sections are appended. An exception in any section
			// means no partial packet goes out.
			_gameSocket.Send (buffer);
			
		}
		
		/// <summary>
		/// 进入私人房房间时发送登录信息
		/// </summary>
		/// <param name="userID">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="tableID">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="userType">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="channelType">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="platType">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="clientVersion">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="userLevel">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="vipLevel">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="connectKey">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="userName">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="userInfo">
		/// A <see cref="PlayerData"/>
		/// </param>
		public void sendPrivateRoomLogin (int userID, int tableID, int placeId, int userType, int channelType, int platType, int clientVersion, int userLevel, int vipLevel, string connectKey, string userName, PlayerData userInfo)        
		{			
			// This mirrors sendLoginRoom with a different command. It adds placeId after tableID
			// and drops the AILevel field, so the two layouts are not interchangeable.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)JavaCppCmd.CPP_PRIVATEBILLIARDS_REQUEST_JOIN_ROOM;
			
			buffer.Cmd = cmd;
			buffer.WriteInt32 (userID);
			buffer.WriteInt32 (tableID);
			// The caller passes placeId as it is known on the client side. The server receives it
			// minus PrivateRoomHallEntity.RANK_TO_PLAYLEVEL, the same offset used by the challenge
			// requests below.
			buffer.WriteInt32 (placeId - PrivateRoomHallEntity.RANK_TO_PLAYLEVEL);	
			// From here on the header continues as in sendLoginRoom: user-type byte, then channel,
			// platform, client version, user level and VIP level as Int32.
			buffer.WriteByte (Convert.ToByte (userType));
			buffer.WriteInt32 (channelType);
			buffer.WriteInt32 (platType);
			buffer.WriteInt32 (clientVersion);
			buffer.WriteInt32 (userLevel);
			buffer.WriteInt32 (vipLevel);
			buffer.WriteString (connectKey);
			buffer.WriteString (userName);
			
			int bodySize = 0;
			
			// The profile section is identical to the one in sendLoginRoom and sendUserBaseInfo.
			PacketBuilder userInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			userInfoBuffer.WriteInt32 (userInfo.Mid);
			userInfoBuffer.WriteString (userInfo.Sitemid);
			userInfoBuffer.WriteString (userInfo.Name);
			userInfoBuffer.WriteString (userInfo.Icon);
			userInfoBuffer.WriteString (userInfo.Homepage);
			userInfoBuffer.WriteByte (Convert.ToByte (userInfo.Sex));
			userInfoBuffer.WriteByte (Convert.ToByte (userInfo.Vip));
			
			bodySize = userInfoBuffer.getBodySize ();
			DebugUtils.Log ("userInfoBuffer length=" + bodySize);
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userInfoBuffer.getBody (), bodySize);
			
			// The value section is identical to the one in sendLoginRoom, including the one-byte
			// level and the Int16 skin and avatar.
			PacketBuilder userBaseInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			DebugUtils.Log ("Name=" + userInfo.Name + " userInfo.Level=" + userInfo.Level);
			
			userBaseInfoBuffer.WriteByte (Convert.ToByte (userInfo.Level));
			userBaseInfoBuffer.WriteInt32 (userInfo.Exp);
			userBaseInfoBuffer.WriteInt32 (userInfo.Point);
			userBaseInfoBuffer.WriteInt64 (userInfo.Money);
			userBaseInfoBuffer.WriteInt32 (userInfo.Ticket);
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16 (userInfo.Skin));
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16 (userInfo.Avator));
			userBaseInfoBuffer.WriteInt32 (userInfo.Rate);
			userBaseInfoBuffer.WriteInt32 (userInfo.WinTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.LoseTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.Clearup);
			userBaseInfoBuffer.WriteInt32 (userInfo.BankruptTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.MakeBanrupt);
			userBaseInfoBuffer.WriteInt32 (userInfo.CurTaskMedal);
			
			bodySize = userBaseInfoBuffer.getBodySize ();
			DebugUtils.Log ("userBaseInfoBuffer length=" + bodySize);
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userBaseInfoBuffer.getBody (), bodySize);
			
			// The equipment section is identical to the one in sendLoginRoom, including the
			// treatment of a null cue list.
			PacketBuilder userEquipBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			userEquipBuffer.WriteInt32 (userInfo.dressData.Cue);
			userEquipBuffer.WriteInt32 (userInfo.dressData.Ornament);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableBg);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableFigure);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableEdge);
			
			int[] tCueList = userInfo.dressData.CueList;
			// A null cue list gives a count of 0, so the loop below is skipped.
			int cueListNum = tCueList == null ? 0 : tCueList.Length;
			
			userEquipBuffer.WriteInt16 (Convert.ToInt16 (cueListNum));
			
			if (cueListNum > 0 && tCueList != null) {
				for (int index = 0; index < cueListNum; index++) {
					userEquipBuffer.WriteInt32 (tCueList [index]);
				}
			}
			
			//平台类型（iosp：1,android：2,window：3），兼容以前的版本，以前只同了Android和ios
			userEquipBuffer.WriteByte (Convert.ToByte (userInfo.Device));
			
			bodySize = userEquipBuffer.getBodySize ();
			DebugUtils.Log ("userEquipBuffer length=" + bodySize);
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userEquipBuffer.getBody (), bodySize);
			
			// One packet carries the header and all three sections.
			_gameSocket.Send (buffer);
		}

		/// <summary>通知服务器游戏已准备，请求下一局游戏</summary>
		public void sendPrepareGame ()
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// The ready signal carries no body and uses the EggCmd_Output command set.
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_READY;
			
			buffer.Cmd = cmd;
			
			DebugUtils.Log ("tips:", "sendPrepareGame");
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 出手前发送，具体出杆相关的数据
		/// </summary>
		/// <param name="ballForceData">出手时的相关</param>	
		/// <param name="list">17个球的位置</param>
		public void sendPrepareHitBall (BallForceInfoData ballForceData, List<BallInfoData> list)
		{
			// The shot packet is six doubles (x, y, z, then xW, yW, zW), followed by one entry per
			// ball.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_BALLPOSITION;
			
			buffer.Cmd = cmd;
			
			DebugUtils.Log ("sendPrepareHitBall ", 
			                "x=" + ballForceData.x + " " +
			                "y=" + ballForceData.y + " " + 
			                "z=" + ballForceData.z + " " + 
			                "xW=" + ballForceData.xW + " " + 
			                "yW=" + ballForceData.yW + " " + 
			                "zW=" + ballForceData.zW);
			
			// The first three doubles and the next three are written in this order. The server
			// reads them positionally.
			buffer.WriteDouble (ballForceData.x);
			buffer.WriteDouble (ballForceData.y);
			buffer.WriteDouble (ballForceData.z);

			buffer.WriteDouble (ballForceData.xW);
			buffer.WriteDouble (ballForceData.yW);
			buffer.WriteDouble (ballForceData.zW);
			
			int size = list.Count; 
			
			// No ball count is written before the entries, so the length of list alone decides how
			// many entries follow. With 17 balls that is 17 times an Int16 state plus two doubles.
			foreach (BallInfoData data in list) {
				// ballState is narrowed to Int16 and throws if it is out of that range.
				buffer.WriteInt16 (Convert.ToInt16 (data.ballState));
				buffer.WriteDouble (data.xPos);
				buffer.WriteDouble (data.yPos);
			}
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 击球后的状况
		/// </summary>
		/// <param name="info">相关信息，如是否碰壁等</param>
		public void sendHitBallInfo (BallHitInfoData info)
		{
			// The post-shot report starts with three bytes: first ball hit, cushion count and
			// pocketed count.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_HITBALL;
			buffer.Cmd = cmd;
			
			// Each of these values must fit in 0..255, or Convert.ToByte throws before the packet
			// is sent.
			buffer.WriteByte (Convert.ToByte (info.firstHitBallNum));
			buffer.WriteByte (Convert.ToByte (info.hitSideNum));
			buffer.WriteByte (Convert.ToByte (info.enterBallNum));
			// One byte is written per entry in listEnterBallN0. enterBallNum is written as given,
			// not taken from the list's Count, so the caller keeps the two in step.
			foreach (int item in info.listEnterBallN0) {
				buffer.WriteByte (Convert.ToByte (item));
			}
			// hitCue and the two star values follow the pocketed-ball bytes, each as one byte.
			buffer.WriteByte (Convert.ToByte (info.hitCue));
			
			buffer.WriteByte (Convert.ToByte (info.starMultiple));
			buffer.WriteByte (Convert.ToByte (info.starEnterHole));
			
			// The ball positions use the same per-ball layout as sendPrepareHitBall, again with no
			// count in front of them.
			foreach (BallInfoData item in info.listBallInfo) {
				buffer.WriteInt16 (Convert.ToInt16 (item.ballState));
				buffer.WriteDouble (item.xPos);
				buffer.WriteDouble (item.yPos);
			}
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 查询连进球数
		/// </summary>
		/// <param name="pid">玩家的mid</param>
		/// <param name="hitCue">输入0-15来指定查询哪杆（0，baseCue,1-15 starCue1-16）</param>
		public void sendGetNewStarMultiple (int pid, int hitCue)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)EggCmd.CMD_BILLIARDS_STARMULTIPLE;
			buffer.Cmd = cmd;
			
			// pid is written as Int32, then hitCue as one byte. By the parameter note hitCue is
			// 0..15, well inside a byte.
			buffer.WriteInt32 (pid);
			buffer.WriteByte (Convert.ToByte (hitCue));
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 发送表情
		/// </summary>
		/// <param name="json">json串</param>
		public void sendChatExp (string json)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// The whole expression payload is one JSON string. Its structure is left to the caller
			// and the receiver.
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_CHATEXP;
			buffer.Cmd = cmd;
			
			buffer.WriteString (json);

			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 发送移动球臂距离
		/// </summary>
		/// <param name="z">z坐标</param>
		public void sendMoveBallArm (float z)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_MOVEARM;
			
			buffer.Cmd = cmd;
			
			// This is the only single-precision value sent here. Ball and cue-ball positions use
			// WriteDouble.
			buffer.WriteFloat (z);
			
			_gameSocket.Send (buffer);
		}
		
		/// <summary>
		/// 移动白球时
		/// </summary>
		/// <param name="x">x坐标</param>
		/// <param name="y">y坐标</param>
		public void sendMovePutWhiteBall (double x, double y)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// Moving and placing the cue ball share the layout of two doubles, x then y. Only the
			// command id tells them apart.
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_MOVE_PUTCUEBALL;
			
			buffer.Cmd = cmd;
			
			buffer.WriteDouble (x);
			buffer.WriteDouble (y);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 摆白球时发，
		/// </summary>
		/// <param name="x">x坐标</param>
		/// <param name="y">y坐标</param>
		public void sendPutWhiteBall (double x, double y)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// This sends the final placement, using the same two-double layout as the move update
			// above.
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_PUTCUEBALL;
			
			buffer.Cmd = cmd;
			
			buffer.WriteDouble (x);
			buffer.WriteDouble (y);
			
			_gameSocket.Send (buffer);
		}
		

		/// <summary>
		/// 发送转动
		/// </summary>
		public void sendRotation ()
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// Rotation, rematch, table info and lose-focus requests carry only their command id.
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_TURN;
			
			buffer.Cmd = cmd;
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 请求再来一局
		/// </summary>
		public void sendAgain ()
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_TOUTAN;
			
			buffer.Cmd = cmd;
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 返回大厅
		/// </summary>
		/// <param name="tableID">桌子id</param>
		public void sendBackHall (int tableID)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// Going back to the hall is the only one of these simple requests with a body, the
			// table id as Int32.
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_BACK;
			
			buffer.Cmd = cmd;
			
			buffer.WriteInt32 (tableID);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 请求桌子信息
		/// </summary>
		public void sendGetTableInfo ()
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)EggCmd_Output.P2P_BILLIARDS_TABLEINFO;
			
			buffer.Cmd = cmd;
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 失去焦点
		/// </summary>
		public void sendLoseFocus ()
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// This command id comes from EggCmd_Output, though it starts with the CMD_ prefix.
			int cmd = (int)EggCmd_Output.CMD_BILLIARDS_PLAY_BG;
			
			buffer.Cmd = cmd;
			
			_gameSocket.Send (buffer);
		}
		
		/// <summary>
		/// 断线重连
		/// </summary>
		/// <param name="roomID">房间ID</param>
		/// <param name="roomLevel">房间场次</param>
		/// <param name="userLevel">玩家的等级</param>
		/// <param name="userMoney">玩家筹码数量</param>
		/// <param name="bccoin">玩家的贝壳币数量</param>
		/// <param name="userRate">玩家的杆法</param>
		/// <param name="serverVersion">服务端版本号</param>
		/// <param name="enemyID">敌方 玩家ID（一般不关心）</param>
		public void sendRedistributionRoom (
			int roomID, 
			int roomLevel, 
			int userLevel, 
			long userMoney, 
			int bccoin, 
			int userRate, 
			int serverVersion, 
			int enemyID = 0)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// On the wire roomLevel goes first as a byte, followed by roomID, although roomID is
			// the first parameter.
			int cmd = (int)EggCmd.CMD_BILLIARDS_REDISTRIBUTIONROOM;
			
			buffer.Cmd = cmd;
			buffer.WriteByte (Convert.ToByte (roomLevel));
			buffer.WriteInt32 (roomID);
			buffer.WriteInt32 (userLevel);
			// userMoney is the one Int64 here. enemyID defaults to 0 and is still always written,
			// so the packet length does not depend on it.
			buffer.WriteInt64 (userMoney);
			buffer.WriteInt32 (bccoin);
			buffer.WriteInt32 (userRate);
			buffer.WriteInt32 (serverVersion);
			buffer.WriteInt32 (enemyID);
			
			_gameSocket.Send (buffer);
		}
		
		
		/* dress process */

		/// <summary>
		/// 发送用户基本信息
		/// sendUserBaseInfo
		/// </summary>
		/// <param name="userInfo">player模型对象</param>
		public void sendUserBaseInfo (PlayerData userInfo)
		{			
			// This is the profile section alone, still wrapped in an Int32 size prefix, so the
			// receiver can parse it the same way as inside the login packets.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)EggCmd.CMD_BILLIARDS_USERINFO_BASICINFO;
			
			buffer.Cmd = cmd;
			
			int bodySize = 0;
			
			PacketBuilder userInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			userInfoBuffer.WriteInt32 (userInfo.Mid);
			userInfoBuffer.WriteString (userInfo.Sitemid);
			userInfoBuffer.WriteString (userInfo.Name);
			userInfoBuffer.WriteString (userInfo.Icon);
			userInfoBuffer.WriteString (userInfo.Homepage);
			userInfoBuffer.WriteByte (Convert.ToByte(userInfo.Sex));
			userInfoBuffer.WriteByte (Convert.ToByte(userInfo.Vip));
			
			// The size is taken after the last field is written, for the same reason as in the
			// login packets.
			bodySize = userInfoBuffer.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userInfoBuffer.getBody (), bodySize);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 发送用户数值信息
		/// sendUserValueInfo
		/// </summary>
		/// <param name="userInfo">player模型对象</param>
		public void sendUserValueInfo (PlayerData userInfo)
		{
			// This is the value section alone, wrapped in a size prefix. Its field list must match
			// the copy embedded in the login packets.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)EggCmd.CMD_BILLIARDS_USERINFO_BASEVALUE;
			
			buffer.Cmd = cmd;
			
			int bodySize = 0;
			
			PacketBuilder userBaseInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// Level is again a single byte here and throws above 255.
			userBaseInfoBuffer.WriteByte (Convert.ToByte(userInfo.Level));
			userBaseInfoBuffer.WriteInt32 (userInfo.Exp);
			userBaseInfoBuffer.WriteInt32 (userInfo.Point);
			userBaseInfoBuffer.WriteInt64 (userInfo.Money);
			userBaseInfoBuffer.WriteInt32 (userInfo.Ticket);
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16(userInfo.Skin));
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16(userInfo.Avator));
			userBaseInfoBuffer.WriteInt32 (userInfo.Rate);
			userBaseInfoBuffer.WriteInt32 (userInfo.WinTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.LoseTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.Clearup);
			userBaseInfoBuffer.WriteInt32 (userInfo.BankruptTimes);
			userBaseInfoBuffer.WriteInt32 (userInfo.MakeBanrupt);
			userBaseInfoBuffer.WriteInt32(userInfo.CurTaskMedal);
			
			bodySize = userBaseInfoBuffer.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userBaseInfoBuffer.getBody (), bodySize);
			
			_gameSocket.Send (buffer);
		}

		/// <summary>
		/// 发送用户装备信息
		/// sendUserEquipInfo
		/// </summary>
		/// <param name="userInfo">player模型对象</param>
		public void sendUserEquipInfo (PlayerData userInfo)
		{
			// This is the equipment section alone, wrapped in a size prefix, with the same null
			// handling for the cue list.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)EggCmd.CMD_BILLIARDS_USERINFO_BASEEQUIP;
			
			buffer.Cmd = cmd;
			
			int bodySize = 0;
			
			PacketBuilder userEquipBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			userEquipBuffer.WriteInt32 (userInfo.dressData.Cue);
			userEquipBuffer.WriteInt32 (userInfo.dressData.Ornament);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableBg);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableFigure);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableEdge);
			
			int[] tCueList = userInfo.dressData.CueList;
			// A null CueList counts as zero cues, so only the count and the device byte follow the
			// five ids.
			int cueListNum = tCueList == null ? 0:tCueList.Length;
					
			userEquipBuffer.WriteInt16 (Convert.ToInt16(cueListNum));
			
			if (cueListNum > 0 && tCueList != null) {
				for (int index = 0; index < cueListNum; index++) {
					userEquipBuffer.WriteInt32 (tCueList [index]);
				}					
			}
			
			//平台类型（iosp：1,android：2,window：3），兼容以前的版本，以前只同了Android和ios
			userEquipBuffer.WriteByte(Convert.ToByte(userInfo.Device));
			
			bodySize = userEquipBuffer.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userEquipBuffer.getBody (), bodySize);
			
			_gameSocket.Send (buffer);
		}
		

		/// <summary>
		/// 发送游戏已准备（比赛场）
		/// sendMatchPrepareGame
		/// </summary>
		/// <param name="roomID">房间ID</param>
		/// <param name="matchStep">比赛阶段</param>
		/// <param name="award">奖励</param>
		/// <param name="time">时间</param>
		/// <param name="userInfo">玩家自身数据</param>
		public void sendMatchPrepareGame (int roomID, int matchStep, int award, int time, PlayerData userInfo)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)EggCmd.CMD_BILLIARDS_USERINFO_BASEEQUIP;
			
			buffer.Cmd = cmd;
			
		}
		
		
		

		//20160709桌球比赛场 ==== [ 请求比赛入场 CPP_REQUEST_MATCH_PLACE_IN (4138) ]
		public void sendRequestMatchEnter (PlayerData player, int roomLevel, int chanel, int clientVersion)
		{
			// The match entry header is a room-level byte and fixed values, followed by the same
			// three sections as the room login.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_REQUEST_MATCH_PLACE_IN;
			buffer.Cmd = cmd;
			
			buffer.WriteByte (Convert.ToByte (roomLevel));
            //玩家类型1:一般玩家,2:游客,3:临时用户.
			buffer.WriteByte (1);
			// The channel comes after a user type hard-coded to 1. It is not taken from the
			// player.
			buffer.WriteInt32 (chanel);
			//平台类型 0,2,
			buffer.WriteInt32 (0);
			buffer.WriteInt32 (clientVersion);
			// player.Level is written here as Int32. Inside the value section below it is written
			// again as a single byte.
			buffer.WriteInt32 (player.Level);
			buffer.WriteInt32 (-1);
			//桌子号
			buffer.WriteInt32 (0);
			//mtkey
			buffer.WriteString (player.Mtkey);
			// The name is written in the header and again inside the profile section.
			buffer.WriteString (player.Name);
			
			// The profile section is built from player, matching the layout in sendLoginRoom.
			PacketBuilder userInfo = new PacketBuilder (PacketSize.MIN_BUFFER);
			userInfo.WriteInt32 (player.Mid);
			userInfo.WriteString (player.Sitemid);
			userInfo.WriteString (player.Name);
			userInfo.WriteString (player.Icon);
			userInfo.WriteString (player.Homepage);
			userInfo.WriteByte (Convert.ToByte(player.Sex));
			userInfo.WriteByte (Convert.ToByte(player.Vip));
			
			int bodySize = userInfo.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userInfo.getBody (), bodySize);
			
			
			// The value section matches the layout in sendLoginRoom, with the same byte and Int16
			// narrowing.
			PacketBuilder userBaseInfoBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			userBaseInfoBuffer.WriteByte (Convert.ToByte(player.Level));
			userBaseInfoBuffer.WriteInt32 (player.Exp);
			userBaseInfoBuffer.WriteInt32 (player.Point);
			userBaseInfoBuffer.WriteInt64 (player.Money);
			userBaseInfoBuffer.WriteInt32 (player.Ticket);
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16(player.Skin));
			userBaseInfoBuffer.WriteInt16 (Convert.ToInt16(player.Avator));
			userBaseInfoBuffer.WriteInt32 (player.Rate);
			userBaseInfoBuffer.WriteInt32 (player.WinTimes);
			userBaseInfoBuffer.WriteInt32 (player.LoseTimes);
			userBaseInfoBuffer.WriteInt32 (player.Clearup);
			userBaseInfoBuffer.WriteInt32 (player.BankruptTimes);
			userBaseInfoBuffer.WriteInt32 (player.MakeBanrupt);
			userBaseInfoBuffer.WriteInt32(player.CurTaskMedal);
			
			bodySize = userBaseInfoBuffer.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userBaseInfoBuffer.getBody (), bodySize);
			
			// The equipment section matches the other copies.
			PacketBuilder userEquipBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			userEquipBuffer.WriteInt32 (player.dressData.Cue);
			userEquipBuffer.WriteInt32 (player.dressData.Ornament);
			userEquipBuffer.WriteInt32 (player.dressData.TableBg);
			userEquipBuffer.WriteInt32 (player.dressData.TableFigure);
			userEquipBuffer.WriteInt32 (player.dressData.TableEdge);
			
			int[] tCueList = player.dressData.CueList;
			int cueListNum = tCueList == null ? 0 : tCueList.Length;
			
			userEquipBuffer.WriteInt16 (Convert.ToInt16(cueListNum));

			// The count is 0 whenever CueList is null, so checking the count alone keeps the loop
			// off a null array.
			if (cueListNum > 0)
            {
				for (int index = 0; index < cueListNum; index++) {
					userEquipBuffer.WriteInt32 (tCueList [index]);
				}
			}   
			
			//平台类型（iosp：1,android：2,window：3），兼容以前的版本，以前只同了Android和ios
			userEquipBuffer.WriteByte (Convert.ToByte(player.Device));
			
			bodySize = userEquipBuffer.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userEquipBuffer.getBody (), bodySize);
			
			// Header and all three sections are sent as one packet.
			_gameSocket.Send (buffer);
		}
		
		//20160613桌球比赛场 ==== [ 服务端比赛请求退出匹配队列  CPP_BILLIARDS_MATCHING_QUIT (4144) ]
		public void sendRequestMatchQuit (int roomLevel, int roomHallID)
		{
			// The request is logged before it is built, so the log line appears even if a later
			// conversion throws.
			DebugUtils.Log ("CmdSender sendRequestMatchQuit roomLevel=" + roomLevel + " roomHallID=" + roomHallID);
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_BILLIARDS_MATCHING_QUIT;
			buffer.Cmd = cmd;
			
			// The quit, match-info and leave-match requests share this layout of a room-level byte
			// then the hall id as Int32. Only the command id differs.
			buffer.WriteByte (Convert.ToByte (roomLevel));
			buffer.WriteInt32 (roomHallID);
			
			_gameSocket.Send (buffer);
		}

        /// <summary>
        /// 请求比赛信息
        /// 服务端比赛场请求比赛信息 CPP_REQ_MATCHING_INFo(4145)
        /// </summary>
        /// <param name="roomLevel">Room level.</param>
        /// <param name="roomHallID">Room hall I.</param>
		public void sendRequestMatchInfo (int roomLevel, int roomHallID)
		{
			DebugUtils.Log ("CmdSender sendRequestMatchInfo roomLevel=" + roomLevel + " roomHallID=" + roomHallID);
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			// Same two-field body as the quit request.
			int cmd = (int)JavaCppCmd.CPP_BILLIARDS_REQ_MATCHING_INFO;
			buffer.Cmd = cmd;
			
			buffer.WriteByte (Convert.ToByte (roomLevel));
			buffer.WriteInt32 (roomHallID);
			
			_gameSocket.Send (buffer);
		}
		
		//20160613桌球比赛场 ==== 用户退出比赛区域 CPP_USER_OUT_MATCH_PLACE (4147)
		public void sendUserOutMatchRoom (int roomLevel, int roomHallID)
		{
			DebugUtils.Log ("CmdSender sendUserOutMatchRoom roomLevel=" + roomLevel + " roomHallID=" + roomHallID);
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			int cmd = (int)JavaCppCmd.CPP_USER_OUT_MATCH_PLACE;
			buffer.Cmd = cmd;
			
			// roomLevel must fit in a byte, as in the other match requests.
			buffer.WriteByte (Convert.ToByte (roomLevel));
			buffer.WriteInt32 (roomHallID);
			
			_gameSocket.Send (buffer);
		}
		
		
		/// <summary>
		/// 换杆
		/// sendChangeCue
		/// </summary>
		/// <param name="sendToRival">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="needToBack">是否需要备份</param>
		/// <param name="oid">当前杆ID,不备份的话用不到</param>
		/// <param name="pnid">更换的杆ID</param>
		/// <param name="type">更换杆类型基础杆1,星级杆2</param>
		/// <param name="userInfo">
		/// A <see cref="PlayerData"/>
		/// </param>
		public void sendUserChangeCue (int sendToRival, int needToBack, int oid, int pnid, int type, PlayerData userInfo)
		{
			// Changing cue sends a short header followed by only the equipment section. It carries
			// no profile or value section.
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			int cmd = (int)JavaCppCmd.CPP_BILLIARDS_CHANGE_CUE;
			
			buffer.Cmd = cmd;
			
			// sendToRival, needToBack and type are single bytes. oid and pnid between them are
			// Int32, and oid is still sent when no backup is asked for.
			buffer.WriteByte (Convert.ToByte (sendToRival));
			buffer.WriteByte (Convert.ToByte (needToBack));
			buffer.WriteInt32 (oid);
			buffer.WriteInt32 (pnid);
			buffer.WriteByte (Convert.ToByte (type));
			
			int bodySize = 0;
			
			PacketBuilder userEquipBuffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			userEquipBuffer.WriteInt32 (userInfo.dressData.Cue);
			userEquipBuffer.WriteInt32 (userInfo.dressData.Ornament);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableBg);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableFigure);
			userEquipBuffer.WriteInt32 (userInfo.dressData.TableEdge);
			
			int[] tCueList = userInfo.dressData.CueList;
			// A null cue list is sent as a zero count, the same as in the other equipment
			// sections.
			int cueListNum = tCueList == null ? 0 : tCueList.Length;
			
			userEquipBuffer.WriteInt16 (Convert.ToInt16(cueListNum));
			
			if (cueListNum > 0 && tCueList != null) {
				for (int index = 0; index < cueListNum; index++) {
					userEquipBuffer.WriteInt32 (tCueList [index]);
				}
			}
			
			//平台类型（iosp：1,android：2,window：3），兼容以前的版本，以前只同了Android和ios
			userEquipBuffer.WriteByte (Convert.ToByte(userInfo.Device));
			
			bodySize = userEquipBuffer.getBodySize ();
			
			buffer.WriteInt32 (bodySize);
			buffer.WriteBinary (userEquipBuffer.getBody (), bodySize);
			
			// The equipment section reflects userInfo at the moment of the call, so the caller
			// updates dressData first if the new cue should appear in it.
			_gameSocket.Send (buffer);
		}


        #region 离线桌球修杆
        //修杆
        public void sendRepairCue(int oid)
        {
            // A repair request carries one Int32, the cue id.
            PacketBuilder buffer = new PacketBuilder(PacketSize.MIN_BUFFER);

            int cmd = (int)JavaCppCmd.CPP_BILLIARDS_REPAIR;

            buffer.Cmd = cmd;

            buffer.WriteInt32(oid);
            _gameSocket.Send(buffer);
        }
        #endregion

        /// <summary>
        /// 请求好友状态
        /// </summary>
        /// <param name="midArr">传入的mid数组</param>
		public void sendRequestFriendStatus(int[] midArr)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);

			// The body is a one-byte count followed by that many Int32 ids.
			buffer.Cmd = (int)JavaCppCmd.CPP_BILLIARDS_FRIENDSTATUS;
			// The count is a byte, so more than 255 ids throws OverflowException and nothing is
			// sent. A null array throws NullReferenceException. For example, {101, 102} is sent as
			// 2, 101, 102.
			buffer.WriteByte (Convert.ToByte (midArr.Length));

			for (int i = 0; i < midArr.Length; i++) {
				buffer.WriteInt32 (midArr[i]);
			}
			
			_gameSocket.Send (buffer);
		}

        /// <summary>
        /// 请求挑战验证
        /// </summary>
        /// <param name="mid">挑战方mid</param>
        /// <param name="name">挑战方名字，这个必须要跟前端数据库存的一样才可以验证</param>
		public void sendRequestChallengeRivalCheck(int mid, string name)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);

			// The verify request sends the challenger's mid as Int32, then the name as a string.
			buffer.Cmd = (int)JavaCppCmd.CPP_BILLIARDS_REQUEST_INVITATION_VERIFY;
			buffer.WriteInt32 (mid);
			buffer.WriteString (name);

			_gameSocket.Send (buffer);
		}

        /// <summary>
        /// 挑战好友
        /// </summary>
		public void sendRequestChallengeRival(int selfMid, string selfName, int rivalMid, string rivalName, int placeId)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// Both players go out as an id then a name, the challenger first.
			buffer.Cmd = (int)JavaCppCmd.CPP_BILLIARDS_INVITATION;
			buffer.WriteInt32(selfMid);
			buffer.WriteString (selfName);
			buffer.WriteInt32(rivalMid);
			buffer.WriteString (rivalName);
			// placeId is offset by RANK_TO_PLAYLEVEL, as in sendPrivateRoomLogin, so both paths
			// send the same value for the same place.
			buffer.WriteInt32(placeId - PrivateRoomHallEntity.RANK_TO_PLAYLEVEL);
			
			_gameSocket.Send (buffer);
		}

        /// <summary>
        /// 挑战应答
        /// </summary>
		public void sendChallengeAnswer (int senderMid, int receiveMid, string receiveName, int placeId, bool agree, int disagreeReason)
		{
			PacketBuilder buffer = new PacketBuilder (PacketSize.MIN_BUFFER);
			
			// The answer echoes both mids, the receiver's name and the offset place id, then adds
			// a variable tail.
			buffer.Cmd = (int)JavaCppCmd.CPP_BILLIARDS_INVITATION_RESULT;
			buffer.WriteInt32(senderMid);
			buffer.WriteInt32(receiveMid);
			buffer.WriteString(receiveName);
			buffer.WriteInt32(placeId - PrivateRoomHallEntity.RANK_TO_PLAYLEVEL);
			// When the challenge is accepted only the byte 1 follows, and disagreeReason is
			// ignored. When it is declined the byte 0 is followed by the reason as Int32. For
			// example, a decline with reason 2 adds 0 then 2, making the body four bytes longer
			// than an accept.
			if (agree) {
				buffer.WriteByte(1);
			} else {
				buffer.WriteByte(0);
				buffer.WriteInt32(disagreeReason);
			}
			
			_gameSocket.Send (buffer);
		}
	}
}
