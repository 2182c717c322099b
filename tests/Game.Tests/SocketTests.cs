using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using data;
using Elvevex.Events;
using Elvevex.Net;
using Xunit;

public class SocketTests
{
	/// <summary>
	/// Connects a SocketGame to a listener on 127.0.0.1 and returns the listener's side.
	/// </summary>
	private static Socket connect (SocketGame game)
	{
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		ManualResetEvent connected = new ManualResetEvent (false);
		game.ConnectedEvent += () => connected.Set ();
		game.Connect ("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		Socket server = listener.AcceptSocket ();
		listener.Stop ();
		server.NoDelay = true;
		Assert.True (connected.WaitOne (5000));
		return server;
	}

	/// <summary>
	/// Reads whole frames (Size + 2 bytes each) from the listener's side.
	/// </summary>
	private static byte[] readFrames (Socket server, int count)
	{
		List<byte> bytes = new List<byte> ();
		byte[] chunk = new byte[4096];
		int framesEnd = 0;
		server.ReceiveTimeout = 5000;
		while (count > 0) {
			while (bytes.Count >= framesEnd + 2 && bytes.Count >= framesEnd + ((bytes [framesEnd] << 8) | bytes [framesEnd + 1]) + 2 && count > 0) {
				framesEnd += ((bytes [framesEnd] << 8) | bytes [framesEnd + 1]) + 2;
				count--;
			}
			if (count == 0)
				break;
			int n = server.Receive (chunk);
			Assert.True (n > 0);
			for (int i = 0; i < n; i++)
				bytes.Add (chunk [i]);
		}
		return bytes.ToArray ();
	}

	private static byte[] join (params byte[][] parts)
	{
		List<byte> all = new List<byte> ();
		foreach (byte[] part in parts)
			all.AddRange (part);
		return all.ToArray ();
	}

	[Fact]
	public void CmdSenderPacketsReadBackThroughCmdReceiver ()
	{
		SocketGame client = new SocketGame ();
		Socket server = connect (client);
		CmdSender sender = new CmdSender (client);

		PlayerData player = new PlayerData ();
		player.Mid = 10086;
		player.Sitemid = "s-1";
		player.Name = "球友";
		player.Icon = "";
		player.Homepage = "h";
		player.Sex = 2;
		player.Vip = 5;
		sender.sendUserBaseInfo (player);
		sender.sendMoveBallArm (-1.25f);
		sender.sendMovePutWhiteBall (12.5, -0.375);
		byte[] wire = readFrames (server, 3);
		client.Dispose ();
		server.Close ();

		// The bytes as sent, fed to the receiving side as one read.
		EventMessage<CmdServer> message = new EventMessage<CmdServer> ();
		CmdReceiver receiver = new CmdReceiver (message);
		SocketGame reader = new SocketGame ();
		reader.ReceivedEvent += receiver.ReceiveCmd;
		PlayerData got = null;
		float arm = 0;
		BallInfoData ball = new BallInfoData ();
		message.AddListener (CmdServer.Cmd_User_Base_Info, e => got = ((EventData<CmdServer, PlayerData>)e).Data);
		message.AddListener (CmdServer.Cmd_Move_Ball_Arm, e => arm = ((EventData<CmdServer, float>)e).Data);
		message.AddListener (CmdServer.Cmd_Back_Move_Put_White_Ball, e => ball = ((EventData<CmdServer, BallInfoData>)e).Data);
		reader.IncomingData (wire, wire.Length);

		Assert.Equal (10086, got.Mid);
		Assert.Equal ("s-1", got.Sitemid);
		Assert.Equal ("球友", got.Name);
		Assert.Equal ("", got.Icon);
		Assert.Equal ("h", got.Homepage);
		Assert.Equal (2, got.Sex);
		Assert.Equal (5, got.Vip);
		Assert.Equal (-1.25f, arm);
		Assert.Equal (12.5, ball.xPos);
		Assert.Equal (-0.375, ball.yPos);
	}

	[Fact]
	public void FramesAreReassembledFromSplitAndJoinedReads ()
	{
		PacketBuilder login = new PacketBuilder (PacketSize.MIN_BUFFER);
		login.Cmd = (int)CmdServer.Cmd_Back_Hall_Login_Result;
		login.WriteByte (1);
		login.WriteInt32 (-2);
		login.WriteByte (7);
		login.WriteInt32 (4242);
		login.WriteByte (1);
		login.WriteByte (2);
		login.WriteByte (1);
		login.WriteInt32 (300);
		login.WriteInt32 (100);
		login.WriteByte (2);
		login.WriteInt32 (12);
		login.WriteInt32 (1000);
		PacketBuilder heart = new PacketBuilder (PacketSize.MIN_BUFFER);
		heart.Cmd = (int)CmdServer.Cmd_Heart_Server;
		PacketBuilder assets = new PacketBuilder (PacketSize.MIN_BUFFER);
		assets.Cmd = (int)CmdServer.Cmd_Refersh_Assets;
		assets.WriteInt64 (9876543210L);
		assets.WriteInt32 (33);
		assets.WriteInt32 (1);
		assets.WriteInt32 (2);
		assets.WriteString ("{\"cues\":[]}");
		byte[] stream = join (login.Build (), heart.Build (), assets.Build ());

		EventMessage<CmdServer> message = new EventMessage<CmdServer> ();
		CmdReceiver receiver = new CmdReceiver (message);
		List<PacketParser> received = new List<PacketParser> ();
		SocketGame client = new SocketGame ();
		client.ReceivedEvent += parser => {
			lock (received)
				received.Add (parser);
		};
		Socket server = connect (client);
		// Cut inside the first header, inside the first body, and so that one read carries the
		// end of the first frame, all of the heartbeat and the start of the third.
		int[] cuts = { 0, 5, 20, stream.Length - 10, stream.Length };
		for (int i = 0; i + 1 < cuts.Length; i++) {
			server.Send (stream, cuts [i], cuts [i + 1] - cuts [i], SocketFlags.None);
			Thread.Sleep (50);
		}
		for (int wait = 0; wait < 100 && received.Count < 3; wait++)
			Thread.Sleep (50);
		client.Dispose ();
		server.Close ();

		HallLoginData hall = new HallLoginData ();
		long chips = 0;
		string desc = null;
		int hearts = 0;
		message.AddListener (CmdServer.Cmd_Back_Hall_Login_Result, e => hall = ((EventData<CmdServer, HallLoginData>)e).Data);
		message.AddListener (CmdServer.Cmd_Heart_Server, e => hearts++);
		message.AddListener (CmdServer.Cmd_Refersh_Assets, e => {
			var d = (EventData<CmdServer, long, int, string>)e;
			chips = d.Data1;
			desc = d.Data3;
		});
		Assert.Equal (3, received.Count);
		foreach (PacketParser parser in received)
			receiver.ReceiveCmd (parser);

		Assert.Equal (1, hall.result);
		Assert.Equal (-2, hall.roomID);
		Assert.Equal (4242, hall.roomHallID);
		Assert.Equal (2, hall.list.Count);
		Assert.Equal (2, hall.list [1].placeID);
		Assert.Equal (1000, hall.list [1].baseChips);
		Assert.Equal (1, hearts);
		Assert.Equal (9876543210L, chips);
		Assert.Equal ("{\"cues\":[]}", desc);
	}

	[Fact]
	public void StoppedServerAndRefusedConnectRaiseErrors ()
	{
		SocketGame client = new SocketGame ();
		List<ErrorCode> errors = new List<ErrorCode> ();
		ManualResetEvent failed = new ManualResetEvent (false);
		client.ErrorEvent += code => {
			errors.Add (code);
			failed.Set ();
		};
		Socket server = connect (client);
		Assert.True (client.IsConnected);
		server.Close ();
		Assert.True (failed.WaitOne (5000));
		Assert.False (client.IsConnected);

		// Nothing listens on the port of a listener that was stopped.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop ();
		failed.Reset ();
		client.Connect ("127.0.0.1", port);
		Assert.True (failed.WaitOne (5000));
		Assert.Equal (new [] { ErrorCode.ServerError, ErrorCode.ConnectError }, errors);
	}
}
