using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Elvevex.Net
{
	/// <summary>
	/// The one TCP link to the hall and room server. Connect runs on a background thread that
	/// then keeps reading; the read bytes are cut into frames by the header's Size (a frame is
	/// Size + 2 bytes) and each parsed frame is raised on that thread through ReceivedEvent.
	/// A link that is closed on purpose raises nothing.
	/// </summary>
	public class SocketGame
	{
		public delegate void ConnectedHandler ();

		public delegate void ErrorHandler (ErrorCode errCode);

		public delegate void ReceivedHandler (PacketParser parser);

		public event ConnectedHandler ConnectedEvent;

		public event ErrorHandler ErrorEvent;

		public event ReceivedHandler ReceivedEvent;

		private readonly object _lock = new object ();
		private Socket _socket;
		private byte[] _buffer = new byte[(int)PacketSize.MAX_BUFFER];
		private int _writeIndex;

		public bool IsConnected {
			get {
				Socket socket = _socket;
				return socket != null && socket.Connected;
			}
		}

		public void Connect (string ip, int port)
		{
			Socket socket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			socket.NoDelay = true;
			lock (_lock) {
				closeSocket ();
				_socket = socket;
				_writeIndex = 0;
			}
			Thread thread = new Thread (() => run (socket, ip, port));
			thread.IsBackground = true;
			thread.Start ();
		}

		public void Send (PacketBuilder buffer)
		{
			Socket socket = _socket;
			if (socket == null) {
				raiseError (ErrorCode.SendError);
				return;
			}
			try {
				socket.Send (buffer.Build ());
			} catch (Exception) {
				closeIfCurrent (socket);
				raiseError (ErrorCode.SendError);
			}
		}

		public void Close ()
		{
			lock (_lock) {
				closeSocket ();
			}
		}

		public void Dispose ()
		{
			Close ();
			ConnectedEvent = null;
			ErrorEvent = null;
			ReceivedEvent = null;
		}

		/// <summary>
		/// Appends one read to what is left of the last one and raises every whole frame in it;
		/// a partial frame waits for the next read.
		/// </summary>
		public void IncomingData (byte[] data, int actualSize)
		{
			if (_writeIndex + actualSize > _buffer.Length)
				Array.Resize (ref _buffer, _writeIndex + actualSize);
			Array.Copy (data, 0, _buffer, _writeIndex, actualSize);
			_writeIndex += actualSize;
			while (_writeIndex >= PacketHeader.HEADER_SIZE) {
				PacketHeader header = new PacketHeader ();
				header.Parse (_buffer);
				int len = header.Size + 2;
				if (len > _writeIndex)
					break;
				byte[] packet = new byte[len];
				Array.Copy (_buffer, 0, packet, 0, len);
				Array.Copy (_buffer, len, _buffer, 0, _writeIndex - len);
				_writeIndex -= len;

				PacketParser parser = new PacketParser ();
				if (parser.Parse (packet) == PARSE_RESULT.SUCCESS && ReceivedEvent != null)
					ReceivedEvent (parser);
			}
		}

		private void run (Socket socket, string ip, int port)
		{
			try {
				socket.Connect (new IPEndPoint (IPAddress.Parse (ip), port));
			} catch (Exception) {
				if (closeIfCurrent (socket))
					raiseError (ErrorCode.ConnectError);
				return;
			}
			if (socket != _socket)
				return;
			if (ConnectedEvent != null)
				ConnectedEvent ();

			byte[] data = new byte[(int)PacketSize.DEFAULT_BUFFER];
			while (true) {
				int size;
				try {
					size = socket.Receive (data);
				} catch (Exception) {
					if (closeIfCurrent (socket))
						raiseError (ErrorCode.ReceiveError);
					return;
				}
				// The server ended the link.
				if (size == 0) {
					if (closeIfCurrent (socket))
						raiseError (ErrorCode.ServerError);
					return;
				}
				lock (_lock) {
					if (socket != _socket)
						return;
					IncomingData (data, size);
				}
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
			if (_socket != null) {
				try {
					_socket.Shutdown (SocketShutdown.Both);
				} catch (Exception) {
				}
				_socket.Close ();
			}
			_socket = null;
		}

		private void raiseError (ErrorCode errCode)
		{
			if (ErrorEvent != null)
				ErrorEvent (errCode);
		}
	}
}
