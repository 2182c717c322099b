// Stand-in for the game's servers (not the real server): starts and stops the HTTP side and the
// TCP side over one shared World. Tests start it in-process with ports 0 (free ports).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Server
{
	public class ServerOptions
	{
		/// <summary>0 picks a free port.</summary>
		public int HttpPort = 8080;
		public int TcpPort = 8081;
		/// <summary>Folder of the data files; default: the data folder next to the program.</summary>
		public string DataDir;
		/// <summary>Seconds a player has for a shot; 0 takes hitTime from data/lobby.json.</summary>
		public int ShotSeconds;
		/// <summary>Where log lines go; null is silent.</summary>
		public TextWriter Log = Console.Out;
	}

	public class ServerHost
	{
		public World World { get; private set; }
		public int HttpPort { get; private set; }
		public int TcpPort { get; private set; }

		/// <summary>The value for AppConfig.HttpUrl (and the CDN base): http://127.0.0.1:port/</summary>
		public string BaseUrl {
			get { return "http://127.0.0.1:" + HttpPort + "/"; }
		}

		private HttpFront _http;
		private TcpFront _tcp;

		public static ServerHost Start (ServerOptions options)
		{
			ServerHost host = new ServerHost ();
			string dir = options.DataDir ?? Path.Combine (AppContext.BaseDirectory, "data");
			host.World = new World (GameData.Load (dir), options.Log);
			if (options.ShotSeconds > 0) {
				host.World.Data.HitTime = options.ShotSeconds;
			}
			host._tcp = new TcpFront (host.World);
			host.TcpPort = host._tcp.Start (options.TcpPort);
			host.World.TcpPort = host.TcpPort;
			host._http = new HttpFront (host.World);
			host.HttpPort = host._http.Start (options.HttpPort == 0 ? FreePort () : options.HttpPort);
			return host;
		}

		public void Stop ()
		{
			_http.Stop ();
			_tcp.Stop ();
			World.Stop ();
		}

		private static int FreePort ()
		{
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			return port;
		}
	}
}
