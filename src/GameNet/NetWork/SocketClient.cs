using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameNet.NetWork
{
	/// <summary>
	/// The older client's TCP link (room and hall sockets). CreateConnection connects on a
	/// background thread that then keeps reading; every event is raised on that thread, so the
	/// listeners hand the data on to the main loop themselves. A link closed by DisConnect raises
	/// nothing.
	/// </summary>
	public class SocketClient
	{
		public event EventHandler<SocketMessageReceivedFromServer> SocketMessageReceivedFromServer;
		public event EventHandler<CreateConnectionAsyncArgs> CreateConnectCompleted;
		/// <summary>The server ended the link.</summary>
		public event EventHandler CloseHandler;
		/// <summary>A read or a send failed on an open link.</summary>
		public event EventHandler ConnectError;
		/// <summary>A new CreateConnection replaced a link that was still open.</summary>
		public event EventHandler ReconnectHandler;

		private readonly object _lock = new object ();
		private Socket _socket;

		public void CreateConnection (string host, int port)
		{
			Socket socket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			bool replaced;
			lock (_lock) {
				replaced = _socket != null;
				closeSocket ();
				_socket = socket;
			}
			if (replaced && ReconnectHandler != null)
				ReconnectHandler (this, EventArgs.Empty);
			Thread thread = new Thread (() => run (socket, host, port));
			thread.IsBackground = true;
			thread.Start ();
		}

		public void Send (byte[] data)
		{
			Socket socket = _socket;
			if (socket == null)
				return;
			try {
				socket.Send (data);
			} catch (Exception) {
				if (closeIfCurrent (socket) && ConnectError != null)
					ConnectError (this, EventArgs.Empty);
			}
		}

		public void DisConnect ()
		{
			lock (_lock) {
				closeSocket ();
			}
		}

		private void run (Socket socket, string host, int port)
		{
			try {
				socket.Connect (new IPEndPoint (IPAddress.Parse (host), port));
			} catch (Exception) {
				if (closeIfCurrent (socket) && CreateConnectCompleted != null)
					CreateConnectCompleted (this, new CreateConnectionAsyncArgs (false));
				return;
			}
			if (socket != _socket)
				return;
			if (CreateConnectCompleted != null)
				CreateConnectCompleted (this, new CreateConnectionAsyncArgs (true));

			while (true) {
				// A fresh buffer each read: the listeners queue it for the main loop.
				byte[] data = new byte[(int)PACKET.TCP_DEFAULT_BUFFER];
				int size;
				try {
					size = socket.Receive (data);
				} catch (Exception) {
					if (closeIfCurrent (socket) && ConnectError != null)
						ConnectError (this, EventArgs.Empty);
					return;
				}
				if (size == 0) {
					if (closeIfCurrent (socket) && CloseHandler != null)
						CloseHandler (this, EventArgs.Empty);
					return;
				}
				if (socket != _socket)
					return;
				if (SocketMessageReceivedFromServer != null)
					SocketMessageReceivedFromServer (this, new global::GameNet.NetWork.SocketMessageReceivedFromServer (data, size));
			}
		}

		private bool closeIfCurrent (Socket socket)
		{
			lock (_lock) {
				if (socket != _socket)
					return false;
				closeSocket ();
				return true;
			}
		}

		private void closeSocket ()
		{
			if (_socket == null)
				return;
			try {
				_socket.Shutdown (SocketShutdown.Both);
			} catch (Exception) {
			}
			_socket.Close ();
			_socket = null;
		}
	}
}
