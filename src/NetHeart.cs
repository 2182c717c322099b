/*
 * Keeps the server connection alive with a self-rescheduling doKeepServer timer. It sends
 * heartbeats, counts unanswered ones in delayHeart, and reconnects once three are pending. After
 * three reconnects with no reply it switches to offline mode. Socket and UI events reset the
 * counters and set the interval, 3 s in a room and 6 s otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;
public class NetHeart : MonoBehaviour {

	public int delayHeart;
	public int delayConnect;

	CmdSender sender;

	static Dictionary<string, int> er;

	bool inRoom;

	float delayTime = 6;  

	void Awake(){
		SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Login_Result, OnSocketHandler);
		SocketManager.RegistListener(CmdServer.Cmd_Heart_Server, OnSocketHandler);
		SocketManager.RegistListener(CmdServer.Cmd_ConnectError, OnSocketHandler);
		SocketManager.RegistListener(CmdServer.Cmd_ReceiveError, OnSocketHandler);
		SocketManager.RegistListener(CmdServer.Cmd_ServerError, OnSocketHandler);
		UIManager.RegistListener ("player_enter_room", OnUIHandler);
		UIManager.RegistListener ("player_exit_room", OnUIHandler);
		sender = SocketManager.Instance.Sender;
	}

	// Use this for initialization
	void Start () {
		

	}

	void OnSocketHandler (IEventData<CmdServer> e)
	{
		if(!this.enabled){
			return;
		}

		switch (e.EventKey) {

		case CmdServer.Cmd_Heart_Server:
			{
				// A reply clears both counters; the doKeepServer chain already running keeps
				// going.
				delayHeart = 0;
				delayConnect = 0;
				delayTime = inRoom ? 3 : 6;
			}
			break;

		case CmdServer.Cmd_Back_Hall_Login_Result:
			{
				delayHeart = 0;
				delayConnect = 0;
				delayTime = inRoom ? 3 : 6;
				// Login starts the timer; cancelling first keeps a single doKeepServer chain.
				CancelInvoke("doKeepServer");
				Invoke ("doKeepServer", delayTime);
			}
			break;

		case CmdServer.Cmd_ReceiveError:
		case CmdServer.Cmd_ConnectError:
			{
				// delayHeart above 2 makes each tick reconnect, and with a 1 s interval
				// delayConnect reaches 3 on the third tick unless a reply resets it.
				delayHeart = 3;
				delayTime = 1;
				CancelInvoke ("doKeepServer");
				Invoke ("doKeepServer", delayTime);
				DebugUtils.Log ("server connect fail!", null);
			}
			break;

		case CmdServer.Cmd_ServerError:
			{
				CancelInvoke ("reconnecting");
				Invoke ("reconnecting", 1.0f);
			}
			break;
		default:
			break;
		}
	}

	void OnUIHandler(IEventData<string> e){
		switch (e.EventKey) {

		case "player_enter_room":
			inRoom = true;
			// The interval changes only while heartbeats are normal, so the 1 s retry interval set
			// on errors is kept.
			if (delayHeart <= 2) {
				delayTime = 3;
			}
			break;

		case "player_exit_room":
			inRoom = false;
			if (delayHeart <= 2) {
				delayTime = 6;
			}
			break;

		default:
		break;

		}
	}

	void doKeepServer(){
		if (delayHeart <= 2) {
			sendHeart ();
		} else {
			reconnecting ();
		}
		// With no replies and a 6 s interval, beats go out at 6, 12 and 18 s and the 24 s tick
		// reconnects.
		Invoke("doKeepServer", delayTime);
	}

	void reconnecting(){
		DebugUtils.Log ("now reconnecting server!", null);
		AppController.Instance.ConnectServer ();
		delayConnect ++;
		if (delayConnect >= 3) {
			missNetwork ();
		}
	}

	//缺网处理，直接回到离线登录
	void missNetwork()
	{
		// Offline fallback runs only when neither scene 2 nor 3 is loaded, and then loads scene 3.
		if (Application.loadedLevel != 2 && Application.loadedLevel != 3){
			UIManager.ShowSystemTips("与服务器断开连接，已进入单机模式", UIManager.SystemTipType.CommonType, 2);
			AppConfig.Instance.NetworkReach = NetworkReachability.NotReachable;
			Application.LoadLevelAsync (3);
   		}
	}

	void sendHeart(){
		sender.sendHeartCmd ();
		delayHeart ++;
	}

	void OnDestroy(){
		SocketManager.RemoveListener(CmdServer.Cmd_Heart_Server, OnSocketHandler);
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Login_Result, OnSocketHandler);
		SocketManager.RemoveListener(CmdServer.Cmd_ConnectError, OnSocketHandler);
		SocketManager.RemoveListener(CmdServer.Cmd_ReceiveError, OnSocketHandler);
		SocketManager.RemoveListener(CmdServer.Cmd_ServerError, OnSocketHandler);
		UIManager.RemoveListener ("player_enter_room", OnUIHandler);
		UIManager.RemoveListener ("player_exit_room", OnUIHandler);
	}

}
