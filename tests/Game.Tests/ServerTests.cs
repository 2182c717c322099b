extern alias server;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using server::Server;
using Xunit;
using Out = server::Server.Out;
using Parser = server::Elvevex.Net.PacketParser;

/// <summary>
/// The server stand-in started in-process on free ports: the HTTP login and lobby, a bundle, and
/// two TCP clients seated at one table playing a game to its end.
/// </summary>
public class ServerTests : IDisposable
{
	private readonly ServerHost _host = ServerHost.Start (new ServerOptions { HttpPort = 0, TcpPort = 0, Log = null });
	private readonly HttpClient _http = new HttpClient ();

	public void Dispose ()
	{
		_host.Stop ();
	}

	private JsonElement Call (string query, int mid, string mtkey, string param)
	{
		string api = "{\"chn\":1,\"version\":2,\"mid\":" + mid + ",\"mtkey\":\"" + mtkey + "\",\"param\":{" + param + "}}";
		FormUrlEncodedContent form = new FormUrlEncodedContent (new Dictionary<string, string> { { "api", api } });
		string text = _http.PostAsync (_host.BaseUrl + "?" + query, form).Result.Content.ReadAsStringAsync ().Result;
		JsonElement root = JsonDocument.Parse (text).RootElement;
		Assert.Equal (1, root.GetProperty ("flag").GetInt32 ());
		return root.GetProperty ("success");
	}

	private Client Login (string puid)
	{
		JsonElement s = Call ("m=member&p=login", 0, string.Empty, "\"puid\":\"" + puid + "\",\"ltype\":\"guest\"");
		Client c = new Client (_host.TcpPort, s.GetProperty ("mid").GetInt32 (), s.GetProperty ("mtkey").GetString ());
		c.Send (new Out (4098).I32 (c.Mid).B (1).I32 (1).I32 (1).I32 (2).I32 (1).I32 (1).I64 (5000).I32 (0).I32 (0).B (0));
		Assert.Equal (1, c.Wait (4109).ReadSByte ());
		return c;
	}

	[Fact]
	public void LoginLobbyAndBundles ()
	{
		JsonElement s = Call ("m=member&p=login", 0, string.Empty, "\"puid\":\"device-1\",\"ltype\":\"guest\",\"m_info\":\"{\"os\":\"x\"}\"");
		int mid = s.GetProperty ("mid").GetInt32 ();
		// The same device finds the same player, with a new key.
		JsonElement again = Call ("m=member&p=login", 0, string.Empty, "\"puid\":\"device-1\",\"ltype\":\"guest\"");
		Assert.Equal (mid, again.GetProperty ("mid").GetInt32 ());
		JsonElement lobby = Call ("m=scenes&p=gateway&cmd=lobby", mid, again.GetProperty ("mtkey").GetString (), string.Empty);
		Assert.True (lobby.GetProperty ("games").GetArrayLength () > 0);
		Assert.True (lobby.GetProperty ("loginstate").GetProperty ("recv").GetBoolean ());
		byte[] zip = _http.GetByteArrayAsync (_host.BaseUrl + "data/cue_7.assetbundle").Result;
		using (ZipArchive archive = new ZipArchive (new MemoryStream (zip))) {
			Assert.Equal ("cue_7.xml", archive.Entries [0].FullName);
		}
	}

	[Fact]
	public void TwoPlayersPlayAGameToItsEnd ()
	{
		Client a = Login ("pa"), b = Login ("pb");
		int table = 0;
		foreach (Client c in new[] { a, b }) {
			c.Send (new Out (4103).B (1).I32 (1).I64 (5000).I32 (0).I32 (0).B (1).B (0).B (0).B (0));
			Parser allot = c.Wait (4107);
			Assert.Equal (1, allot.ReadSByte ());
			int t = allot.ReadInt32 ();
			Assert.True (table == 0 || table == t);
			table = t;
		}
		foreach (Client c in new[] { a, b }) {
			Out login = new Out (257).I32 (c.Mid).I32 (table).B (1).I32 (1).I32 (0).I32 (2).I32 (1).I32 (-1).I32 (0).Str (c.Key).Str ("p");
			login.Block (new Out (0).I32 (c.Mid).Str ("s").Str ("p").Str (string.Empty).Str (string.Empty).B (1).B (0));
			login.Block (new Out (0).B (1).I32 (0).I32 (0).I64 (5000).I32 (0).I16 (0).I16 (0).I32 (0).I32 (0).I32 (0).I32 (0).I32 (0).I32 (0).I32 (0));
			login.Block (new Out (0).I32 (10000).I32 (0).I32 (0).I32 (0).I32 (0).I16 (0).B (0));
			c.Send (login);
			Parser res = c.Wait (258);
			Assert.Equal (0, res.ReadSByte ());
			Assert.Equal (1, res.ReadSByte ());
		}
		Assert.Equal (b.Mid, Sub (a.Wait (259)).ReadInt32 ());
		a.Send (new Out (262));
		b.Send (new Out (262));
		Assert.Equal (1, a.Wait (266).ReadSByte ());
		Assert.Equal (0, b.Wait (266).ReadSByte ());

		// The break pots the 3: the breaker shoots again.
		Shot (a, b, 1, 4, 3);
		Assert.Equal (1, a.Wait (267).ReadSByte ());
		Assert.Equal (0, b.Wait (267).ReadSByte ());
		// The 8 down while solids are still up: the shooter loses.
		Shot (a, b, 1, 2, 8);
		foreach (Client c in new[] { a, b }) {
			Parser over = c.Wait (278);
			Assert.Equal (b.Mid, over.ReadInt32 ());
		}
		long moneyA = Call ("m=member&p=gateway&cmd=info", a.Mid, a.Key, string.Empty).GetProperty ("money").GetInt64 ();
		long moneyB = Call ("m=member&p=gateway&cmd=info", b.Mid, b.Key, string.Empty).GetProperty ("money").GetInt64 ();
		Assert.True (moneyB > 5000);
		Assert.Equal (10000, moneyA + moneyB);
	}

	private static Parser Sub (Parser p)
	{
		int len = p.ReadInt32 ();
		Parser q = new Parser ();
		q.ParseOnlyBody (p.ReadBinary (len));
		return q;
	}

	private static Out Balls (Out o)
	{
		for (int i = 0; i < 16; i++) {
			o.I16 (1).F64 (i).F64 (-i);
		}
		return o;
	}

	/// <summary>264 (allowed with 265 and replayed to the rival), then the shooter's 268.</summary>
	private static void Shot (Client shooter, Client rival, int firstHit, int cushions, params int[] pocketed)
	{
		shooter.Send (Balls (new Out (264).F64 (1).F64 (2).F64 (3).F64 (0).F64 (0).F64 (0)));
		Assert.Equal (1, shooter.Wait (265).ReadSByte ());
		Assert.Equal (1.0, rival.Wait (264).ReadDouble ());
		Out result = new Out (268).B (firstHit).B (cushions).B (pocketed.Length);
		foreach (int ball in pocketed) {
			result.B (ball);
		}
		shooter.Send (Balls (result.B (0).B (1).B (255)));
	}

	private class Client
	{
		public readonly int Mid;
		public readonly string Key;
		private readonly NetworkStream _stream;
		private readonly List<Parser> _got = new List<Parser> ();

		public Client (int port, int mid, string key)
		{
			Mid = mid;
			Key = key;
			_stream = new TcpClient ("127.0.0.1", port).GetStream ();
			new Thread (Read) { IsBackground = true }.Start ();
		}

		public void Send (Out o)
		{
			byte[] bytes = o.Build ();
			_stream.Write (bytes, 0, bytes.Length);
		}

		public Parser Wait (int cmd)
		{
			DateTime end = DateTime.Now.AddSeconds (10);
			while (DateTime.Now < end) {
				lock (_got) {
					int i = _got.FindIndex (p => p.Cmd == cmd);
					if (i >= 0) {
						Parser p = _got [i];
						_got.RemoveAt (i);
						return p;
					}
				}
				Thread.Sleep (10);
			}
			throw new TimeoutException ("no " + cmd);
		}

		private void Read ()
		{
			try {
				byte[] head = new byte[2];
				while (true) {
					Fill (head, 0, 2);
					byte[] frame = new byte[((head [0] << 8) | head [1]) + 2];
					frame [0] = head [0];
					frame [1] = head [1];
					Fill (frame, 2, frame.Length - 2);
					Parser p = new Parser ();
					p.Parse (frame);
					lock (_got) {
						_got.Add (p);
					}
				}
			} catch (Exception) {
			}
		}

		private void Fill (byte[] buffer, int offset, int count)
		{
			while (count > 0) {
				int n = _stream.Read (buffer, offset, count);
				if (n <= 0)
					throw new IOException ();
				offset += n;
				count -= n;
			}
		}
	}
}
