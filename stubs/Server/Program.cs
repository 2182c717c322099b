// Stand-in for the game's servers (not the real server): the console entry. It starts the HTTP
// API and file host and the TCP hall/room socket on 127.0.0.1 and runs until Ctrl+C.
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static int Main (string[] args)
		{
			ServerOptions options = new ServerOptions ();
			for (int i = 0; i < args.Length; i++) {
				string arg = args [i];
				string value = i + 1 < args.Length ? args [i + 1] : null;
				switch (arg) {
				case "--http-port":
					options.HttpPort = int.Parse (value);
					i++;
					break;
				case "--tcp-port":
					options.TcpPort = int.Parse (value);
					i++;
					break;
				case "--data":
					options.DataDir = value;
					i++;
					break;
				case "--shot-seconds":
					options.ShotSeconds = int.Parse (value);
					i++;
					break;
				case "--quiet":
					options.Log = null;
					break;
				default:
					Console.Error.WriteLine ("usage: Server [--http-port N] [--tcp-port N] [--data DIR] [--shot-seconds N] [--quiet]");
					return 2;
				}
			}
			ServerHost host = ServerHost.Start (options);
			Console.WriteLine ("server stand-in: HTTP " + host.BaseUrl + "  TCP 127.0.0.1:" + host.TcpPort);
			ManualResetEvent done = new ManualResetEvent (false);
			Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e) {
				e.Cancel = true;
				done.Set ();
			};
			done.WaitOne ();
			host.Stop ();
			return 0;
		}
	}
}
