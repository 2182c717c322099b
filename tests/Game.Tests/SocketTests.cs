/*
 * Exercises SocketGame against a plain listener socket on the loopback address; connect hands back
 * the accepted server side, through which the tests send raw bytes or close the link. One test
 * sends three built packets in slices cut across frame boundaries and checks that each parser
 * comes back whole and in order. The other checks that a server closing the link and a refused
 * connect each raise one error of the expected kind.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elvevex.Events;
using Elvevex.Net;
using Xunit;

public partial class SocketTests
{
	/// <summary>
	/// Connects a SocketGame to a listener on 127.0.0.1 and returns the listener's side.
	/// </summary>
	private static Socket connect (SocketGame game)
	{
		// Port 0 lets the system pick a free port, read back from LocalEndpoint.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		ManualResetEvent connected = new ManualResetEvent (false);
		game.ConnectedEvent += () => connected.Set ();
		game.Connect ("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		Socket server = listener.AcceptSocket ();
		// Only the listener stops; the accepted socket stays open.
		listener.Stop ();
		// Turns off Nagle's algorithm so each small Send leaves at once rather than being held to
		// merge with the next.
		server.NoDelay = true;
		// Fails if ConnectedEvent has not fired within 5 seconds.
		Assert.True (connected.WaitOne (5000));
		return server;
	}

	private static byte[] join (params byte[][] parts)
	{
		List<byte> all = new List<byte> ();
		foreach (byte[] part in parts)
			all.AddRange (part);
		return all.ToArray ();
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
		// A heartbeat with no body, so one frame has an empty body.
		PacketBuilder heart = new PacketBuilder (PacketSize.MIN_BUFFER);
		heart.Cmd = (int)CmdServer.Cmd_Heart_Server;
		PacketBuilder assets = new PacketBuilder (PacketSize.MIN_BUFFER);
		assets.Cmd = (int)CmdServer.Cmd_Refersh_Assets;
		// Above the Int32 range, so only a 64-bit read gives it back.
		assets.WriteInt64 (9876543210L);
		assets.WriteInt32 (33);
		assets.WriteInt32 (1);
		assets.WriteInt32 (2);
		assets.WriteString ("{\"cues\":[]}");
		byte[] stream = join (login.Build (), heart.Build (), assets.Build ());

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
			// The pause lets the client read each slice on its own, though TCP does not promise
			// the slices stay apart.
			Thread.Sleep (50);
		}
		// Waits at most 100 × 50 ms, 5 seconds, for all three packets.
		for (int wait = 0; wait < 100 && received.Count < 3; wait++)
			Thread.Sleep (50);
		client.Dispose ();
		server.Close ();

		Assert.Equal (3, received.Count);
		PacketParser hall = received [0];
		Assert.Equal ((int)CmdServer.Cmd_Back_Hall_Login_Result, hall.Cmd);
		Assert.Equal (1, hall.ReadSByte ());
		Assert.Equal (-2, hall.ReadInt32 ());
		Assert.Equal (7, hall.ReadSByte ());
		Assert.Equal (4242, hall.ReadInt32 ());
		// Skips the 11 bytes written between 4242 and the final 2: the three bytes 1, 2, 1 and the
		// Int32 values 300 and 100.
		hall.ReadBinary (2 + 9);
		Assert.Equal (2, hall.ReadSByte ());
		Assert.Equal (12, hall.ReadInt32 ());
		Assert.Equal (1000, hall.ReadInt32 ());
		Assert.True (hall.isReadLenEnd (1));
		Assert.Equal ((int)CmdServer.Cmd_Heart_Server, received [1].Cmd);
		PacketParser refresh = received [2];
		Assert.Equal ((int)CmdServer.Cmd_Refersh_Assets, refresh.Cmd);
		Assert.Equal (9876543210L, refresh.ReadInt64 ());
		Assert.Equal (33, refresh.ReadInt32 ());
		// Skips the two Int32 values 1 and 2.
		refresh.ReadBinary (8);
		Assert.Equal ("{\"cues\":[]}", refresh.ReadString ());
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
		// Closing the server side ends the client's read, which has to raise ErrorEvent and leave
		// IsConnected false.
		server.Close ();
		Assert.True (failed.WaitOne (5000));
		Assert.False (client.IsConnected);

		// Nothing listens on the port of a listener that was stopped.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop ();
		// Reset so the next wait sees only the connect failure.
		failed.Reset ();
		client.Connect ("127.0.0.1", port);
		Assert.True (failed.WaitOne (5000));
		// Exactly one error per failure, in this order.
		Assert.Equal (new [] { ErrorCode.ServerError, ErrorCode.ConnectError }, errors);
	}
}
