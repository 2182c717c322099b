/*
 * Shows a speech bubble for a chat line, either a preset phrase looked up by id or typed text, and
 * picks one of three bubble sizes by text length. For the local player it also sends the line to
 * the room socket; for the other side (isServer) it only moves and turns the bubble. Every show
 * cancels the pending hide timer and starts a new 4.5 second one, so the bubble disappears 4.5
 * seconds after the latest line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameNet.NetWork;

public class ChatPlay:MonoBehaviour
{
	public UILabel chatPlayLabel;
		private UISprite chatPlaySprite;
		public UISprite chatPlay_small;
	public UISprite chatPlay_mid;
	public UISprite chatPlay_big;
	GlobalConfig globalConfig;
	
	GameRoomSocket gameRoomSocket;
	
	// Use this for initialization
	void Start ()
	{
		
	
	}
	
	// Update is called once per frame
	void Update ()
	{		
	
	}
	
	public void showChatPlay (GlobalConfig globalConfig, GameRoomSocket gameRoomSocket,int id, bool isServer = false)
	{
		 
		// Stopping the named coroutine first means a line shown at 3 s after one at 0 s hides at
		// 7.5 s rather than at 4.5 s.
		StopCoroutine ("hideChatPlay");
		
		this.globalConfig = globalConfig;
		this.gameRoomSocket = gameRoomSocket;
		
		gameObject.SetActiveRecursively (true);
		
		string chatStr = LangConfig.getString(id);
		
		chatPlayLabel.text = LangConfig.getString(id);
		
		chatPlaySprite = choiseUISprite (chatStr.Length,isServer);
		
		if (!isServer) {
			chatPlaySprite.transform.localRotation = new Quaternion (0, 0, 0, 0);
	
			// Preset lines go out as "2_" followed by the phrase id, and only when both a socket
			// and rival data exist.
			string talk="2_"+id;
			if (gameRoomSocket != null) {
				if(GameConfig.rivalData!=null)
				gameRoomSocket.sendExpreAndTalk(talk);
				}
		}else {
			chatPlaySprite.transform.localRotation = new Quaternion (0, 180, 0, 0);
		}
		
		
		StartCoroutine ("hideChatPlay", 4.5f);
		
	}
	
	public void showInputChatPlay (GlobalConfig globalConfig, GameRoomSocket gameRoomSocket, string msg, bool isServer = false)
	{
		 
		StopCoroutine ("hideChatPlay");
		
		this.globalConfig = globalConfig;
		this.gameRoomSocket = gameRoomSocket;
		
		gameObject.SetActiveRecursively (true);
	
		chatPlayLabel.text = msg;		
		
		chatPlaySprite = choiseUISprite (msg.Length,isServer);
		
		if (!isServer) {
		chatPlaySprite.transform.localRotation = new Quaternion (0, 0, 0, 0);
		// Typed lines use the "3_" prefix followed by the raw text, under the same socket and
		// rival checks.
		string talk="3_"+msg;
		if (gameRoomSocket != null) {
				if(GameConfig.rivalData!=null)
				gameRoomSocket.sendExpreAndTalk(talk);
			}
		}else {
      chatPlaySprite.transform.localRotation = new Quaternion (0, 180, 0, 0);
			
		}
		
		
		
		StartCoroutine ("hideChatPlay", 4.5f);
		
	}
	
	
	IEnumerator hideChatPlay (float delay)
	{
		
		
		yield return new WaitForSeconds (delay);	
		
		gameObject.SetActiveRecursively (false);
		
		chatPlayLabel.text = string.Empty;
		

	}
	
	public void hideChatPlayNoDelay ()
	{
		gameObject.SetActiveRecursively (false);
		
		chatPlayLabel.text = string.Empty;
		

	}
	/// <summary>
	/// Hides all three bubbles and then shows one: under 6 characters gets small, 6 to 15 gets mid,
	/// 16 or more gets big, so a 10-character line uses mid. The fixed offsets are applied only to
	/// the other side's bubble; the local bubble keeps its current positions.
	/// </summary>
	private UISprite choiseUISprite(int len,bool isServer){
		NGUITools.SetActive(chatPlay_small.gameObject,false);		
		NGUITools.SetActive(chatPlay_mid.gameObject,false);
		NGUITools.SetActive(chatPlay_big.gameObject,false);
		UISprite sp;
		Vector3 vp;
		Vector3 v1;
		if (len < 6) {
			sp=chatPlay_small;
			vp=new Vector3(137,-0.5f,-1.5f);
			v1=new Vector3(73,0,-11);
		}else if(len<16){
		sp=chatPlay_mid;
			vp=new Vector3(40,0,0);
			v1=new Vector3(-105,0,-11);
		}else{
			sp= chatPlay_big;
			vp=new Vector3(-20,0,0);
			v1=new Vector3(-238,0,-11);
		}
		NGUITools.SetActive(sp.gameObject,true);
		
		if (isServer) {
			sp.transform.localPosition=vp;
			chatPlayLabel.transform.localPosition=v1;
		}
		return sp;
	}
}
