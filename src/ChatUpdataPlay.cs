/*
 * Single stretchable bubble version of ChatPlay with the same show, send and 4.5 second auto-hide
 * flow, but one sliced sprite is scaled to fit the label instead of picking among fixed sizes.
 * Preset ids send "2_"+id and typed text sends "3_"+msg, only for the local side and only when a
 * socket and rival data exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameNet.NetWork;

public class ChatUpdataPlay:MonoBehaviour
{
	public UILabel chatPlayLabel;
	public UISlicedSprite  chatPlaySprite;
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
		 
		// Restarts the hide timer so each new line stays up for a full 4.5 seconds.
		StopCoroutine ("hideChatPlay");
		
		this.globalConfig = globalConfig;
		this.gameRoomSocket = gameRoomSocket;
		
		gameObject.SetActiveRecursively (true);
		
		string chatStr = LangConfig.getString(id);
		
		choiseUISprite(chatStr,isServer);
		if (!isServer) {
			chatPlaySprite.transform.localRotation = new Quaternion (0, 0, 0, 0);
	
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
		
		choiseUISprite (msg,isServer);
		
		if (!isServer) {
			chatPlaySprite.transform.localRotation = new Quaternion (0, 0, 0, 0);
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

	}
	
	public void hideChatPlayNoDelay ()
	{
		gameObject.SetActiveRecursively (false);
	}
	/// <summary>
	/// The text is set before sprite.x is read, so the sizes follow the new message. The bubble
	/// width is sprite.x + 80 at height 63. For the other side the label sits sprite.x + 50 to the
	/// left of the bubble's x, e.g. sprite.x 100 gives a width of 180 and a label x of 73.46.
	/// </summary>
	private void choiseUISprite(string msg,bool isServer){
		NGUITools.SetActive(chatPlaySprite.gameObject,true);
		chatPlayLabel.text = msg;
		Vector3 vp=new Vector3(223.46f,30.5f,-1.5f);
		
		Vector3 v1=new Vector3(223.46f-(chatPlayLabel.sprite.x+50),0,-11.5f);
		chatPlaySprite.transform.localScale = new Vector3(chatPlayLabel.sprite.x+80,63,1);
		if (isServer) {
			chatPlaySprite.transform.localPosition=vp;
			
			chatPlayLabel.transform.localPosition=v1;
		}
	}
}
