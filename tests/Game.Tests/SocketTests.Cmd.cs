/*
 * Checks the wire format: three packets go through CmdSender over a loopback link, the raw bytes
 * are captured at the listener, and they are fed in one call to a second, unconnected SocketGame
 * whose packets go to CmdReceiver. CmdReceiver raises typed events through the EventMessage, and
 * the listeners capture the decoded values to compare with what was sent.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using data;
using Elvevex.Events;
using Elvevex.Net;
using Xunit;

/// <summary>
/// What CmdSender writes, read back through CmdReceiver as the other client of a table gets it.
/// </summary>
public partial class SocketTests
{
	/// <summary>
	/// Reads whole frames (Size + 2 bytes each) from the listener's side.
	/// </summary>
	private static byte[] readFrames (Socket server, int count)
	{
		List<byte> bytes = new List<byte> ();
		byte[] chunk = new byte[4096];
		int end = 0;
		server.ReceiveTimeout = 5000;
		while (true) {
			// Each frame is 2 header bytes plus the big-endian length they hold, e.g. 0x00 0x05 is
			// a 7-byte frame; end marks the end of the last whole frame counted.
			while (count > 0 && bytes.Count >= end + 2 && bytes.Count >= end + 2 + ((bytes [end] << 8) | bytes [end + 1])) {
				end += 2 + ((bytes [end] << 8) | bytes [end + 1]);
				count--;
			}
			// The returned bytes can run past the last counted frame if more came in the same
			// read.
			if (count == 0)
				return bytes.ToArray ();
			// Receive throws once the 5-second timeout passes, and a zero-byte read (peer closed)
			// fails the assert.
			int n = server.Receive (chunk);
			Assert.True (n > 0);
			for (int i = 0; i < n; i++)
				bytes.Add (chunk [i]);
		}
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
		// All three frames arrive in one buffer, so the receiver has to split them itself.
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
}
