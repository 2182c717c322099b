using System.Collections;
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;

/// <summary>
/// Owns the game's TCP link. Packets and the link's own events arrive on socket threads and are
/// queued; Update hands them to CmdReceiver, so every listener runs on the main thread. The
/// listeners live on one static message, so they can be added before the manager exists.
/// </summary>
public class SocketManager : MonoBehaviour
{
	private static EventMessage<CmdServer> _message = new EventMessage<CmdServer> ();

	private static SocketManager _instance;

	public static SocketManager Instance {
		get { return _instance; }
	}

	private SocketGame _socketGame;
	private CmdReceiver _receiver;
	private CmdSender _sender;
	private SocketGameTest _testSocket;

	/// <summary>
	/// Parsed packets and local events waiting for Update, in arrival order.
	/// </summary>
	private Queue _queue = new Queue ();

	public CmdSender Sender {
		get { return _sender; }
	}

	public bool IsConnected {
		get { return _socketGame.IsConnected; }
	}

	public static void RegistListener (CmdServer cmd, EventMessage<CmdServer>.MessageHandler handler)
	{
		_message.AddListener (cmd, handler);
	}

	public static void RemoveListener (CmdServer cmd, EventMessage<CmdServer>.MessageHandler handler)
	{
		_message.RemoveListener (cmd, handler);
	}

	private void Awake ()
	{
		_instance = this;
		_receiver = new CmdReceiver (_message);
		_socketGame = new SocketGame ();
		_socketGame.ConnectedEvent += onConnected;
		_socketGame.ErrorEvent += onError;
		_socketGame.ReceivedEvent += onReceived;
		_sender = new CmdSender (_socketGame);
	}

	private void Update ()
	{
		while (true) {
			PacketParser parser;
			lock (_queue) {
				if (_queue.Count == 0)
					break;
				parser = (PacketParser)_queue.Dequeue ();
			}
			// Cmd_Connecting has no decoder in CmdReceiver and goes straight to the listeners.
			if (parser.Cmd == (int)CmdServer.Cmd_Connecting)
				_message.Boardcast (CmdServer.Cmd_Connecting);
			else
				_receiver.ReceiveCmd (parser);
		}
	}

	public void Connect (string ip, int port)
	{
		addEvent (CmdServer.Cmd_Connecting);
		_socketGame.Connect (ip, port);
	}

	public void Close ()
	{
		_socketGame.Close ();
	}

	public void Dispose ()
	{
		_socketGame.Dispose ();
		closeTest ();
	}

	/// <summary>
	/// Tries a fresh connection to the server and reports Cmd_Connected_Test or Cmd_ConnectError;
	/// the trial link is closed again at once.
	/// </summary>
	public void ConnectTest ()
	{
		closeTest ();
		SocketGameTest test = new SocketGameTest ();
		test.address = AppConfig.Instance.IP;
		test.port = AppConfig.Instance.Port;
		test.ConnectedEvent += () => {
			addEvent (CmdServer.Cmd_Connected_Test);
			test.Close ();
		};
		test.ErrorEvent += (ErrorCode errCode) => {
			addEvent (CmdServer.Cmd_ConnectError);
			test.Close ();
		};
		_testSocket = test;
		test.Connect ();
	}

	private void closeTest ()
	{
		if (_testSocket != null)
			_testSocket.Dispose ();
		_testSocket = null;
	}

	private void onConnected ()
	{
		addEvent (CmdServer.Cmd_Connected);
	}

	private void onError (ErrorCode errCode)
	{
		switch (errCode) {
		case ErrorCode.ConnectError:
			addEvent (CmdServer.Cmd_ConnectError);
			break;
		case ErrorCode.ReceiveError:
			addEvent (CmdServer.Cmd_ReceiveError);
			break;
		case ErrorCode.SendError:
			addEvent (CmdServer.Cmd_SendError);
			break;
		case ErrorCode.ServerError:
			addEvent (CmdServer.Cmd_ServerError);
			break;
		}
	}

	private void onReceived (PacketParser parser)
	{
		lock (_queue) {
			_queue.Enqueue (parser);
		}
	}

	private void addEvent (CmdServer cmd)
	{
		PacketParser parser = new PacketParser ();
		parser.Cmd = (int)cmd;
		onReceived (parser);
	}
}
