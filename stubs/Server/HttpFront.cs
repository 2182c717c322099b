// Stand-in for the game's servers (not the real server): the HTTP side on 127.0.0.1. It answers
// the PHP-style API (?m=..&p=..&cmd=.. with the form field "api"), the feedback API (a posted
// "api" with a "method"), the data/*.assetbundle files and uploaded photos (icon/MID.png).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Server
{
	public class HttpFront
	{
		private readonly World _world;
		private readonly Api _api;
		private HttpListener _listener;
		private Thread _thread;

		public HttpFront (World world)
		{
			_world = world;
			_api = new Api (world);
		}

		public int Start (int port)
		{
			_listener = new HttpListener ();
			_listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			_listener.Start ();
			_api.BaseUrl = "http://127.0.0.1:" + port + "/";
			_thread = new Thread (Loop) { IsBackground = true, Name = "http" };
			_thread.Start ();
			return port;
		}

		public void Stop ()
		{
			try {
				_listener.Stop ();
				_listener.Close ();
			} catch (Exception) {
			}
		}

		private void Loop ()
		{
			while (_listener.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = _listener.GetContext ();
				} catch (Exception) {
					return;
				}
				ThreadPool.QueueUserWorkItem (delegate {
					Serve (ctx);
				});
			}
		}

		private void Serve (HttpListenerContext ctx)
		{
			HttpListenerRequest req = ctx.Request;
			HttpListenerResponse res = ctx.Response;
			try {
				string path = req.Url.AbsolutePath.TrimStart ('/');
				byte[] body;
				string type = "text/html; charset=utf-8";
				if (path.StartsWith ("data/", StringComparison.Ordinal) && path.EndsWith (".assetbundle", StringComparison.Ordinal)) {
					body = Bundles.Build (_world.Data, Path.GetFileNameWithoutExtension (path));
					type = "application/octet-stream";
				} else if (path.StartsWith ("icon/", StringComparison.Ordinal)) {
					body = _api.Photo (Path.GetFileNameWithoutExtension (path));
					type = "image/png";
				} else {
					Dictionary<string, byte[]> files = new Dictionary<string, byte[]> ();
					NameValueCollection form = ReadForm (req, files);
					NameValueCollection query = HttpUtility.ParseQueryString (req.Url.Query);
					string text;
					if (query ["m"] != null) {
						text = _api.Handle (query ["m"], query ["p"] ?? string.Empty, query ["cmd"] ?? string.Empty, form ["api"], files);
					} else {
						text = _api.Feedback (form ["api"]);
					}
					body = text == null ? null : Encoding.UTF8.GetBytes (text);
				}
				if (body == null) {
					res.StatusCode = 404;
					body = new byte[0];
				}
				res.ContentType = type;
				res.ContentLength64 = body.Length;
				res.OutputStream.Write (body, 0, body.Length);
				_world.Log ("http " + req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + res.StatusCode + " " + body.Length + "B");
			} catch (Exception e) {
				_world.Log ("http failed " + req.Url + ": " + e);
				try {
					res.StatusCode = 500;
				} catch (Exception) {
				}
			} finally {
				try {
					res.Close ();
				} catch (Exception) {
				}
			}
		}

		/// <summary>Fields of a url-encoded or multipart form; file parts go to files.</summary>
		private static NameValueCollection ReadForm (HttpListenerRequest req, Dictionary<string, byte[]> files)
		{
			NameValueCollection form = new NameValueCollection ();
			if (!req.HasEntityBody)
				return form;
			byte[] data;
			using (MemoryStream ms = new MemoryStream ()) {
				req.InputStream.CopyTo (ms);
				data = ms.ToArray ();
			}
			string contentType = req.ContentType ?? string.Empty;
			int b = contentType.IndexOf ("boundary=", StringComparison.OrdinalIgnoreCase);
			if (contentType.StartsWith ("multipart/form-data", StringComparison.OrdinalIgnoreCase) && b >= 0) {
				string boundary = contentType.Substring (b + 9).Trim ().Trim ('"');
				ReadMultipart (data, "--" + boundary, form, files);
			} else {
				form.Add (HttpUtility.ParseQueryString (Encoding.UTF8.GetString (data), Encoding.UTF8));
			}
			return form;
		}

		private static void ReadMultipart (byte[] data, string boundary, NameValueCollection form, Dictionary<string, byte[]> files)
		{
			byte[] mark = Encoding.ASCII.GetBytes (boundary);
			int pos = IndexOf (data, mark, 0);
			while (pos >= 0) {
				int start = pos + mark.Length;
				if (start + 2 <= data.Length && data [start] == '-' && data [start + 1] == '-')
					break;
				int headEnd = IndexOf (data, Encoding.ASCII.GetBytes ("\r\n\r\n"), start);
				if (headEnd < 0)
					break;
				string head = Encoding.UTF8.GetString (data, start, headEnd - start);
				int next = IndexOf (data, mark, headEnd + 4);
				if (next < 0)
					break;
				int end = next - 2;
				byte[] value = new byte[Math.Max (0, end - (headEnd + 4))];
				Array.Copy (data, headEnd + 4, value, 0, value.Length);
				string name = Attr (head, "name");
				if (name != null) {
					if (Attr (head, "filename") != null || head.IndexOf ("octet-stream", StringComparison.OrdinalIgnoreCase) >= 0) {
						files [name] = value;
					} else {
						form.Add (name, Encoding.UTF8.GetString (value));
					}
				}
				pos = next;
			}
		}

		private static string Attr (string head, string name)
		{
			string key = name + "=\"";
			int i = head.IndexOf ("; " + key, StringComparison.OrdinalIgnoreCase);
			if (i < 0)
				return null;
			i += key.Length + 2;
			int j = head.IndexOf ('"', i);
			return j < 0 ? null : head.Substring (i, j - i);
		}

		private static int IndexOf (byte[] data, byte[] what, int from)
		{
			for (int i = Math.Max (0, from); i <= data.Length - what.Length; i++) {
				int k = 0;
				while (k < what.Length && data [i + k] == what [k])
					k++;
				if (k == what.Length)
					return i;
			}
			return -1;
		}
	}
}
