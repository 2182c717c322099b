// Stand-in for the game's servers (not the real server): the TCP side on 127.0.0.1. One link per
// client serves both the hall and the tables; frames are the "BY" frames of the client's
// Elvevex.Net code (its PacketBuilder and PacketParser are shared with this program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elvevex.Net;

namespace Server
{
	/// <summary>A packet body being written; integers big-endian, floats in host order.</summary>
	public class Out
	{
		private PacketBuilder _b;
		public readonly int Cmd;

		public Out (int cmd)
		{
			Cmd = cmd;
			_b = new PacketBuilder (PacketSize.MAX_BUFFER);
			_b.Cmd = (ushort)cmd;
		}

		/// <summary>One byte; negative values go out as the signed byte the client reads.</summary>
		public Out B (int v)
		{
			_b.WriteByte ((byte)v);
			return this;
		}

		public Out I16 (int v)
		{
			_b.WriteInt16 ((short)Math.Max (short.MinValue, Math.Min (short.MaxValue, v)));
			return this;
		}

		public Out I32 (int v)
		{
			_b.WriteInt32 (v);
			return this;
		}

		public Out I64 (long v)
		{
			_b.WriteInt64 (v);
			return this;
		}

		public Out F32 (float v)
		{
			_b.WriteFloat (v);
			return this;
		}

		public Out F64 (double v)
		{
			_b.WriteDouble (v);
			return this;
		}

		public Out Str (string v)
		{
			_b.WriteString (v ?? string.Empty);
			return this;
		}

		/// <summary>A nested block: its length (i32) and its plain bytes.</summary>
		public Out Block (Out inner)
		{
			byte[] body = inner.Body ();
			_b.WriteInt32 (body.Length);
			if (body.Length > 0)
				_b.WriteBinary (body, body.Length);
			return this;
		}

		public byte[] Body ()
		{
			return _b.getBody () ?? new byte[0];
		}

		public byte[] Build ()
		{
			return _b.Build ();
		}
	}

	public class Link
	{
		public readonly int Id;
		public Player Player;
		public bool ChatOn = true;
		public Table Table;
		public int Seat;
		public MatchHall Hall;
		public bool Closed;

		private readonly TcpClient _client;
		private readonly NetworkStream _stream;
		private readonly object _sendLock = new object ();

		public Link (int id, TcpClient client)
		{
			Id = id;
			_client = client;
			_client.NoDelay = true;
			_stream = client.GetStream ();
			// The client beats every few seconds; a link silent this long is gone.
			_stream.ReadTimeout = 45000;
			_stream.WriteTimeout = 5000;
		}

		public void Send (Out o)
		{
			if (Closed)
				return;
			byte[] bytes = o.Build ();
			lock (_sendLock) {
				try {
					_stream.Write (bytes, 0, bytes.Length);
				} catch (Exception) {
					Closed = true;
				}
			}
		}

		public void Close ()
		{
			Closed = true;
			try {
				_client.Close ();
			} catch (Exception) {
			}
		}

		/// <summary>Reads whole frames (Size u16 BE, then Size bytes) until the link ends.</summary>
		public void Run (Action<PacketParser> onPacket)
		{
			byte[] head = new byte[2];
			while (!Closed) {
				if (!ReadAll (head, 0, 2))
					return;
				int size = (head [0] << 8) | head [1];
				byte[] frame = new byte[size + 2];
				frame [0] = head [0];
				frame [1] = head [1];
				if (!ReadAll (frame, 2, size))
					return;
				PacketParser p = new PacketParser ();
				if (p.Parse (frame) == PARSE_RESULT.SUCCESS)
					onPacket (p);
			}
		}

		private bool ReadAll (byte[] buffer, int offset, int count)
		{
			try {
				while (count > 0) {
					int n = _stream.Read (buffer, offset, count);
					if (n <= 0)
						return false;
					offset += n;
					count -= n;
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}
	}

	public class TcpFront
	{
		private readonly World _world;
		private TcpListener _listener;
		private int _nextId;
		private readonly List<Link> _links = new List<Link> ();

		public TcpFront (World world)
		{
			_world = world;
		}

		public int Start (int port)
		{
			_listener = new TcpListener (IPAddress.Loopback, port);
			_listener.Start ();
			new Thread (Accept) { IsBackground = true, Name = "tcp" }.Start ();
			return ((IPEndPoint)_listener.LocalEndpoint).Port;
		}

		public void Stop ()
		{
			try {
				_listener.Stop ();
			} catch (Exception) {
			}
			lock (_links) {
				foreach (Link l in _links) {
					l.Close ();
				}
			}
		}

		private void Accept ()
		{
			while (true) {
				TcpClient client;
				try {
					client = _listener.AcceptTcpClient ();
				} catch (Exception) {
					return;
				}
				Link link = new Link (Interlocked.Increment (ref _nextId), client);
				lock (_links) {
					_links.Add (link);
				}
				new Thread (() => Serve (link)) { IsBackground = true, Name = "link" + link.Id }.Start ();
			}
		}

		private void Serve (Link link)
		{
			_world.Log ("tcp link " + link.Id + " open");
			link.Run (p => {
				lock (_world.Sync) {
					try {
						_world.Hub.Receive (link, p);
					} catch (Exception e) {
						_world.Log ("tcp link " + link.Id + " cmd " + p.Cmd + " failed: " + e);
					}
				}
			});
			lock (_world.Sync) {
				_world.Hub.Closed (link);
			}
			link.Close ();
			lock (_links) {
				_links.Remove (link);
			}
			_world.Log ("tcp link " + link.Id + " closed");
		}
	}
}
