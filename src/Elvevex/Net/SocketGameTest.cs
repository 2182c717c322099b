/*
 * Turns the base class's OnConnected and OnError callbacks into ConnectedEvent and ErrorEvent; the
 * Connect, Close and Dispose overrides only call the base.
 */
using System.Net.Sockets;

namespace Elvevex.Net
{
	public class SocketGameTest : SocketClientTest
	{
		public delegate void ConnectedHandler ();

		public delegate void ErrorHandler (ErrorCode errCode);

		public event ConnectedHandler ConnectedEvent;

		public event ErrorHandler ErrorEvent;

		public override void Connect ()
		{
			base.Connect ();
		}

        public override void Close()
        {
            base.Close();
        }

		public override void Dispose ()
		{
			base.Dispose ();
		}

		protected override void OnConnected (Socket socket)
		{
            // Handlers must be subscribed before Connect, as both events are raised without a null
            // check.
            this.ConnectedEvent();
		}
		
		protected override void OnError (Socket socket, ErrorCode errCode)
		{
            this.ErrorEvent(errCode);
		}
    }
}
