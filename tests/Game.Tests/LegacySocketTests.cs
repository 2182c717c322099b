/*
 * Tests the hall socket component over loopback. The component is built outside any scene, and its
 * Awake, Update and OnDestroy run by reflection. It connects to a local listener, its login packet
 * is read back field by field, and a login-success reply sent in two parts must reach the static
 * dispatcher callbacks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameNet.NetWork;
using UnityEngine;
using Xunit;

public class LegacySocketTests
{
	/// <summary>
	/// Calls one of the component's Unity messages. The component is made on its own, outside any
	/// scene, so that frames and level loads run by other tests never reach it.
	/// </summary>
	private static void message (MonoBehaviour mb, string name)
	{
		// Only private instance methods are found; a missing one leaves GetMethod null and the
		// call throws.
		mb.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke (mb, null);
	}

	/// <summary>Runs the component's Update (as a frame would) until done() or 5 s.</summary>
	private static bool frames (MonoBehaviour mb, Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds (5);
		while (DateTime.Now < end) {
			message (mb, "Update");
			if (done ())
				return true;
			Thread.Sleep (10);
		}
		return false;
	}

	/// <summary>Reads one whole packet (Size + 2 bytes) from the listener's side.</summary>
	private static byte[] readPacket (Socket server)
	{
		server.ReceiveTimeout = 5000;
		List<byte> bytes = new List<byte> ();
		byte[] chunk = new byte[1];
		// The first two bytes give Size big-endian: bytes 0x00 0x1E mean 30, so reading stops at
		// 32, and one byte per Receive never reads into a later packet.
		while (bytes.Count < 2 || bytes.Count < ((bytes [0] << 8) | bytes [1]) + 2) {
			Assert.Equal (1, server.Receive (chunk));
			bytes.Add (chunk [0]);
		}
		return bytes.ToArray ();
	}

	[Fact]
	public void HallLinkSendsLoginAndHearsLoginSuccess ()
	{
		// Port 0 takes any free port, which is read back from LocalEndpoint when connecting.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		ErlSocketManager hall = (ErlSocketManager)Activator.CreateInstance (typeof(ErlSocketManager), true);
		message (hall, "Awake");
		bool connected = false;
		int total = -1;
		int[,] rooms = null;
		ErlSocketManager.eventDispatcher.erlConnectionSuccess = () => connected = true;
		ErlSocketManager.eventDispatcher.erlLogingSuccess = (users, list, totleOnline) => {
			total = totleOnline;
			rooms = list;
		};
		try {
			hall.ConnectHallServer ("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			Socket server = listener.AcceptSocket ();
			Assert.True (frames (hall, () => connected));

			// The array is written as its count, then its items, so the reads below see 1 and then
			// 7 between 208 and 2.
			hall.login (10086, 1, 1, 208, new int[] { 7 }, 2, 3);
			byte[] packet = readPacket (server);
			PacketParser parser = new PacketParser ();
			Assert.Equal (PARSE_RESULT.SUCCESS, parser.Parse (packet, packet.Length));
			Assert.Equal ((ushort)ERL_CMD.CMD_CLIENT_LOGIN, parser.GetHeader ().CMD);
			Assert.Equal (10086, parser.ReadInt32 ());
			Assert.Equal (1, parser.ReadInt32 ());
			Assert.Equal (1, parser.ReadInt32 ());
			Assert.Equal (208, parser.ReadInt16 ());
			Assert.Equal (1, parser.ReadInt32 ());
			Assert.Equal (7, parser.ReadInt32 ());
			Assert.Equal (2, parser.ReadInt32 ());
			Assert.Equal (3, parser.ReadInt32 ());

			// 513: one user entry (120 online) and one room (server 5, type 1), sent in two parts.
			PacketBuilder builder = new PacketBuilder (PACKET.TCP_DEFAULT_BUFFER);
			builder.GetHeader ().CMD = (ushort)ERL_CMD.SERVER_CMD_LOGINSUCCESS;
			builder.WriteInt32 (1);
			builder.WriteInt32 (120);
			builder.WriteInt16 (3);
			builder.WriteInt16 (4);
			builder.WriteInt32 (1);
			builder.WriteInt32 (5);
			builder.WriteInt32 (1);
			byte[] reply = builder.Build ();
			// Splitting after 5 bytes makes the client hold a partial packet until the rest
			// arrives 50 ms later.
			server.Send (reply, 0, 5, SocketFlags.None);
			Thread.Sleep (50);
			server.Send (reply, 5, reply.Length - 5, SocketFlags.None);
			Assert.True (frames (hall, () => total >= 0));
			Assert.Equal (120, total);
			Assert.Equal (5, rooms [0, 0]);
			Assert.Equal (1, rooms [0, 1]);
			server.Close ();
		} finally {
			// The callbacks are static, so they are cleared here even when an assert failed, and
			// OnDestroy runs last.
			listener.Stop ();
			ErlSocketManager.eventDispatcher.erlConnectionSuccess = null;
			ErlSocketManager.eventDispatcher.erlLogingSuccess = null;
			message (hall, "OnDestroy");
		}
	}
}
