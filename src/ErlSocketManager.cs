using System;
using System.Collections.Generic;
using UnityEngine;
using GameNet.NetWork;
using elvevex.events;

/// <summary>
/// The older client's hall link (the ERL protocol), a component of the GlobalHall object. Its
/// requests go out as GameNet.NetWork packets (the "BY" header and cipher) over one SocketClient;
/// what the socket thread hears is queued and handled in Update, where each whole packet is read
/// by the shared eventDispatcher.
/// </summary>
public class ErlSocketManager : MonoBehaviour, IProcessCMD
{
	public static ErlSocketEventDispatcher eventDispatcher = new ErlSocketEventDispatcher ();

	private SocketClient hallTCP;
	private PacketParser parser = new PacketParser ();
	private byte[] buffer = new byte[(int)PACKET.TCP_MAX_BUFFER];
	private int writeIndex;
	/// <summary>What the socket thread hands to the main loop, in arrival order.</summary>
	private Queue<Action> received = new Queue<Action> ();

	void Awake ()
	{
		hallTCP = new SocketClient ();
		hallTCP.SocketMessageReceivedFromServer += (sender, e) => post (() => IncomingData (e.Message, e.BytesTransferred));
		hallTCP.CreateConnectCompleted += (sender, e) => post (e.ConnectionOk ? (Action)eventDispatcher.ConnectionSuccess : eventDispatcher.ConnectionFail);
		hallTCP.CloseHandler += (sender, e) => post (eventDispatcher.reconnect);
		hallTCP.ConnectError += (sender, e) => post (eventDispatcher.reconnect);
	}

	void Update ()
	{
		while (true) {
			Action action;
			lock (received) {
				if (received.Count == 0)
					break;
				action = received.Dequeue ();
			}
			action ();
		}
	}

	void OnDestroy ()
	{
		hallTCP.DisConnect ();
	}

	private void post (Action action)
	{
		lock (received) {
			received.Enqueue (action);
		}
	}

	public void ConnectHallServer (string ip, int port)
	{
		writeIndex = 0;
		hallTCP.CreateConnection (ip, port);
	}

	#region requests
	/// <summary>Answers the server's heartbeat (1) with the client's (2).</summary>
	public void sync ()
	{
		send (new PacketBuilder (PACKET.TCP_MIN_BUFFER), ERL_CMD.CLIENT_CMD_SYNC);
	}

	/// <summary>257: mid, two i32 flags, platform i16, friend count and ids, device id, server version.</summary>
	public void login (int mid, int status, int type, short platid, int[] friends, int did, int serverVersion)
	{
		PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
		builder.WriteInt32 (mid);
		builder.WriteInt32 (status);
		builder.WriteInt32 (type);
		builder.WriteInt16 (platid);
		builder.WriteInt32 (friends.Length);
		for (int i = 0; i < friends.Length; i++) {
			builder.WriteInt32 (friends [i]);
		}
		builder.WriteInt32 (did);
		builder.WriteInt32 (serverVersion);
		send (builder, ERL_CMD.CMD_CLIENT_LOGIN);
	}

	/// <summary>275: room level i16 and three i32; the server answers 517 with a table.</summary>
	public void joinGame (short level, int type, int p2, int p3)
	{
		PacketBuilder builder = new PacketBuilder (PACKET.TCP_MIN_BUFFER);
		builder.WriteInt16 (level);
		builder.WriteInt32 (type);
		builder.WriteInt32 (p2);
		builder.WriteInt32 (p3);
		send (builder, ERL_CMD.CMD_CLIENT_JOIN_GAME);
	}

	/// <summary>263: the player (mid) left the room server; the hall forgets his table.</summary>
	public void LevelRoomServerClearState (int mid)
	{
		PacketBuilder builder = new PacketBuilder (PACKET.TCP_MIN_BUFFER);
		builder.WriteInt32 (mid);
		send (builder, ERL_CMD.CMD_CLIENT_LEAVE_ROOM);
	}

	/// <summary>269; answered by 520.</summary>
	public void getPrivateRoomList ()
	{
		send (new PacketBuilder (PACKET.TCP_MIN_BUFFER), ERL_CMD.CMD_CLIENT_LIST_PRIVATE_ROOM);
	}

	/// <summary>267: room item (level), name, password; answered by 518.</summary>
	public void createPrivateRoom (int item, string name, string password)
	{
		PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
		builder.WriteInt32 (item);
		builder.WriteString (name);
		builder.WriteString (password);
		send (builder, ERL_CMD.CMD_CLIENT_CREATE_ROOM);
	}

	/// <summary>268: room id, password; answered by 519.</summary>
	public void joinPrivateRoom (int roomId, string password)
	{
		PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
		builder.WriteInt32 (roomId);
		builder.WriteString (password);
		send (builder, ERL_CMD.CMD_CLIENT_ENTER_PRIVATE_ROOM);
	}

	/// <summary>270: room id; answered by 521.</summary>
	public void lookForRoomByID (int roomId)
	{
		PacketBuilder builder = new PacketBuilder (PACKET.TCP_MIN_BUFFER);
		builder.WriteInt32 (roomId);
		send (builder, ERL_CMD.CMD_CLIENT_SEARCH_ROOM);
	}

	private void send (PacketBuilder builder, ERL_CMD cmd)
	{
		builder.GetHeader ().CMD = (ushort)cmd;
		hallTCP.Send (builder.Build ());
	}
	#endregion

	/// <summary>
	/// Cuts the stream into packets (a packet is its Size field + 2 bytes) and hands each whole one
	/// to the dispatcher; a partial packet waits for the next read.
	/// </summary>
	public void IncomingData (byte[] data, int actualSize)
	{
		if (writeIndex + actualSize > buffer.Length)
			Array.Resize (ref buffer, writeIndex + actualSize);
		Array.Copy (data, 0, buffer, writeIndex, actualSize);
		writeIndex += actualSize;
		while (writeIndex >= PacketHeader.PACKET_HEADER_SIZE) {
			int len = new PacketHeader (buffer).Size + 2;
			if (len > writeIndex)
				break;
			byte[] packet = new byte[len];
			Array.Copy (buffer, 0, packet, 0, len);
			Array.Copy (buffer, len, buffer, 0, writeIndex - len);
			writeIndex -= len;
			if (parser.Parse (packet, len) == PARSE_RESULT.SUCCESS)
				dispatch ((ERL_CMD)parser.GetHeader ().CMD);
		}
	}

	private void dispatch (ERL_CMD cmd)
	{
		switch (cmd) {
		case ERL_CMD.SERVER_CMD_SYNC:
			eventDispatcher.Ssync (parser);
			break;
		case ERL_CMD.SERVER_CMD_LOGINSUCCESS:
			eventDispatcher.LoginSuccess (parser);
			break;
		case ERL_CMD.SERVER_CMD_RES_JOIN_GAME:
			eventDispatcher.JoinGame (parser);
			break;
		case ERL_CMD.SERVER_CMD_BACK_ONLINE_NUM:
			eventDispatcher.GetOnlineNum (parser);
			break;
		case ERL_CMD.SERVER_CMD_RES_CREATE_ROOM:
			eventDispatcher.backCreateRoom (parser);
			break;
		case ERL_CMD.SERVER_CMD_RES_ENTER_PRIVATE_ROOM:
			eventDispatcher.backEnterOtherRoom (parser);
			break;
		case ERL_CMD.SERVER_CMD_LIST_PRIVATE_ROOM:
			eventDispatcher.getPrivateRoom (parser);
			break;
		case ERL_CMD.SERVER_CMD_SEARCH_ROOM:
			eventDispatcher.backLookForRoom (parser);
			break;
		case ERL_CMD.SERVER_CMD_HORSE_RACE_LAMP_MSG:
			eventDispatcher.getHorseRaceLamp (parser);
			break;
		case ERL_CMD.SERVER_BC_ActivityInfo:
			eventDispatcher.activityInfo (parser);
			break;
		case ERL_CMD.SERVER_CMD_UPDATEVERSION:
			eventDispatcher.updateVersion (parser);
			break;
		}
	}
}
