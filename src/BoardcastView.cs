/*
 * Scrolls queued text across a ticker label one message at a time. It takes server broadcast
 * messages, filtered by type, and falls back to a default line whenever the queue is empty, so the
 * ticker keeps running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Events;
using Elvevex.Net;

public class BoardcastView : MonoBehaviour {
	public GameObject Background;
	public UILabel LbBoard;
	
	Queue<string> messages;
	bool isRuning;
	
	int messageType;
	string defaultMessage;
	void Awake() {
		SocketManager.RegistListener(CmdServer.Cmd_Message_Boardcast,new EventMessage<CmdServer>.MessageHandler(onBoardcastHandler));
		messages = new Queue<string>();
		SetContext();
	}
	
	void Start () {
		setMessage(defaultMessage);
	}
	
	public void SetContext(int type = 0, string defMessage = "欢迎进入星河台球，您将在这里获得世界级台球体验！") {
		messageType = type;
		defaultMessage = defMessage;
	}
	
	private void onBoardcastHandler(IEventData<CmdServer> e) {
		EventData<CmdServer, string, int> data = (EventData<CmdServer, string, int>)e;
		// Type 0 accepts every broadcast; any other type keeps only messages whose second value
		// matches it.
		if (messageType == 0 || messageType == data.Data2) {
			setMessage(data.Data1);
		}
	}
	
	private void setMessage(string message) {
		messages.Enqueue(message);
		runBoardcast();
	}
	
	private void runBoardcast() {
		if (isRuning) {
			return;
		}
		
		if (messages.Count > 0) {
			LbBoard.text = messages.Dequeue();
			// Each message starts at x=800 and slides to x=-388 over 5 seconds; continueRun then
			// waits 4 seconds before the next one.
			LbBoard.transform.localPosition = new Vector3(800f, -2f, 0f);
			TweenPosition tween = TweenPosition.Begin(LbBoard.gameObject, 5f, new Vector3(-388f, -2f, 0f));
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "continueRun";
			isRuning = true;
		} else {
			// Enqueuing the default re-enters runBoardcast, which then dequeues and plays it.
			setMessage(defaultMessage);
		}
	}
	
	private void continueRun() {
		isRuning = false;
		Invoke ("runBoardcast", 4f);
	}

	private void OnDestroy() {
		CancelInvoke ("runBoardcast");
		SocketManager.RemoveListener(CmdServer.Cmd_Message_Boardcast,new EventMessage<CmdServer>.MessageHandler(onBoardcastHandler));
	}
}
