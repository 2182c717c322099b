/*
 * Shows the offline main screen and keeps probing for a server so the player can go back online.
 * Start registers one handler for both the test-connected and the connect-error socket events,
 * schedules connectTest every 10 seconds after a 1-second delay, and fills the labels from
 * PlayerCache. OnSocketHandler keeps isConnect so the reconnect prompt appears only when the state
 * changes from disconnected to connected, and is hidden only on the reverse change. Choosing
 * reconnect destroys several persistent objects by name and reloads scene 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;
using data;

/// <summary>
/// 断网状态下的主界面
/// </summary>
public class OffLineHallBaseView : MonoBehaviour {
	
	public UILabel lbMoney;
	public UILabel lbTickets;
	public UILabel lbName;
	public UILabel lbLevel;
	public UILabel lbPointTitle;

	private SocketClientTest clientSocket;
	
	/// <summary>
	/// Result of the last probe. SetContext resets it to false, so the first successful probe after
	/// that shows the prompt.
	/// </summary>
	private bool isConnect;
	
	private void Start() {
		
		SocketManager.RegistListener(CmdServer.Cmd_Connected_Test, OnSocketHandler);
		SocketManager.RegistListener(CmdServer.Cmd_ConnectError, OnSocketHandler);
		//10秒一次连接
		InvokeRepeating("connectTest", 1f, 10f);

		SetContext();
	}
	
	private void Update() {}
	
	private void OnDestroy() {
		// Stops the repeating probe and removes both listeners, so SocketManager no longer calls
		// into this destroyed view.
		CancelInvoke("connectTest");
		if(clientSocket != null) {
			clientSocket.Dispose();
		}
		clientSocket = null;
		
		SocketManager.RemoveListener(CmdServer.Cmd_Connected_Test, OnSocketHandler);
		SocketManager.RemoveListener(CmdServer.Cmd_ConnectError, OnSocketHandler);
	}

	public void SetContext() {

		isConnect = false;
		if(AppConfig.Instance.NetworkReach == NetworkReachability.NotReachable) {
			UIManager.ShowSystemTips("无法连接到网络，已进入单机模式", UIManager.SystemTipType.CommonType, 3f);
		}

		lbMoney.text = Helper.getNumberStr(PlayerCache.UserMoney);
		string value = PlayerCache.UserOtherInfo;
		string ticket = "0";
		string name = "新手球友";
		string level = "1";
		string point = "一星球童";
		// The defaults stay when the cached JSON is null or empty. When JSON is present, the
		// dictionary indexer throws KeyNotFoundException if ticket, name, level or point is
		// missing.
		if(!string.IsNullOrEmpty(value)) {
			Dictionary<string, string> dict = JSONFXControl.getJsonStr<Dictionary<string, string>>(value);
			ticket = dict["ticket"];
			name = dict["name"];
			level = dict["level"];
			point = dict["point"];
		}
		lbTickets.text = ticket;
		lbName.text = name;
		lbLevel.text = "Lv." + level;
		lbPointTitle.text = point;

		// Places the title 10 units to the right of the level label's x plus its width. For
		// example, with the level label at x=100 and 40 wide, the title moves to x=150. Only x
		// changes; the title keeps its own y and z.
		float space = 10f;
		float width = lbLevel.GetSizeX();
		Vector3 pos1 = lbLevel.gameObject.transform.localPosition;
		pos1.x += width + space;
		Vector3 pos2 = lbPointTitle.gameObject.transform.localPosition;
		pos2.x = pos1.x;
		lbPointTitle.gameObject.transform.localPosition = pos2;
	}
	
	private void connectTest() {
		
		SocketManager.Instance.ConnectTest();
		DebugUtils.Log ("-----------connectTest--------------");
	}
	
	private void OnSocketHandler(IEventData<CmdServer> e) {
		DebugUtils.Log ("------------------------------------>server connect fail! key=" + e.EventKey);
		// Cmd_Connected_Test counts as success. Any other key counts as failure, and of the two
		// registered keys that means only Cmd_ConnectError.
		if(e.EventKey == CmdServer.Cmd_Connected_Test) {
			if(!isConnect) { // 连接上服务器
				//callback:backToNormalHall
				UIManager.Instance.ShowSystemOffLineTips(true, "已连接到网络，请尝试重新连接", UIManager.SystemTipType.CommonType, int.MaxValue, "重新连接", backToNormalHall);
			}
			// Set after the check, so the successes that repeat every 10 seconds do not reopen the
			// prompt.
			isConnect = true;
		} else {
			if(isConnect) { // 从连接到断开
				UIManager.Instance.ShowSystemOffLineTips(false);
			}
			isConnect = false;
		}
	}
	
	private void backToNormalHall() {
		SoundEffect.PlayBtnEffect ();
		UIManager.Instance.ShowSystemOffLineTips(false);
		// Each named object is looked up and destroyed before scene 0 is loaded asynchronously.
		// GameObject.Find returns null when no object has that name.
		GameObject appInitObj = GameObject.Find("AppInitialize");
		NGUITools.Destroy(appInitObj);
		appInitObj = GameObject.Find("ExtendCallback");
		NGUITools.Destroy(appInitObj);
		appInitObj = GameObject.Find("OutResourse");
		NGUITools.Destroy(appInitObj);
		appInitObj = GameObject.Find("SoundEffect");
		NGUITools.Destroy(appInitObj);
		Application.LoadLevelAsync(0);
	}
}
