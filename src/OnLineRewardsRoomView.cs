/*
 * Shows the in-room online chest: a countdown, the number of remaining awards, and a chest sprite
 * that switches from waiting to ready. show restarts the "twentyMinutes" timer on CallBackTime,
 * and showGantan sets data.OnlineAwardConfig.ROOM_COMPLETE. getAwards sends the claim to both the
 * web server and the room socket, guarded by ROOM_SEND_GET_AWARD. The panel slides between two
 * positions and stays up once the chest is ready.
 */
using System.Collections.Generic;
using UnityEngine;

using GameNet.NetWork;

public class OnLineRewardsRoomView : MonoBehaviour {
	
	public UILabel uiLabelText;
	public UILabel uiLabelTime;
	public UISprite awardMark;
	
	private CallBackTime callBackTime;
	private CallWebServer callWebServer;
	private GlobalConfig globalConfig;
	private GameRoomSocket gameRoomSocket;
	private SoundManager soundManager;

	private int awardTimes;
	
	void Awake() {
		NGUITools.SetActive(gameObject,false);
		if(callBackTime==null){
			callBackTime =GameObject.Find("GlobalHall").GetComponent<CallBackTime>();
		}
		if(callWebServer==null){
			callWebServer=GameObject.Find("WebServer").GetComponent<CallWebServer>();
		}
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		soundManager = globalConfig.soundManager;
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void show(int times,int seconds,GameRoomSocket gameRoomSocket) {
		// Zero or negative times hides the panel and clears ROOM_COMPLETE but keeps the cached
		// references.
		if(times<=0){
			hideWithoutNull();
			return;
		}
		awardTimes=times;
		this.gameRoomSocket=gameRoomSocket;
		
		NGUITools.SetActive(gameObject,true);
		uiLabelTime.text=NumberHand.secondsToTime(seconds,true);
		NGUITools.SetActive(uiLabelTime.gameObject,true);
		
		uiLabelText.text = LangConfig.getStringWithParam(255, awardTimes);
		awardMark.spriteName="chestWaitFlg";
		
		// show can be called repeatedly, so the old entry is removed before the new countdown is
		// registered.
		callBackTime.removeItem("twentyMinutes");
		callBackTime.start("twentyMinutes",seconds,showGantan,uiLabelTime);
		moveHide();
	}
	
	private void showGantan() {
		NGUITools.SetActive(uiLabelTime.gameObject,false);
		uiLabelText.text = LangConfig.getStringWithParam(256, awardTimes);
		awardMark.spriteName="chestNowFlg";
		
		data.OnlineAwardConfig.ROOM_COMPLETE=true;
	}
	

	public void getAwards(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		if(data.OnlineAwardConfig.ROOM_COMPLETE && !data.OnlineAwardConfig.ROOM_SEND_GET_AWARD){
			data.OnlineAwardConfig.ROOM_SEND_GET_AWARD=true;
			callWebServer.CallOnlineAward(globalConfig.selfData.mid.ToString());
			gameRoomSocket.sendOnlineAward();
		}else{
			PublishUISetting pub = globalConfig.publishUISetting;
			// If a tip is already on screen, the not-available tip waits three seconds in
			// delayShow instead of showing now.
			if(pub.gameTips.gameObject.active)
			{
				StartCoroutine("delayShow");
			}else{
				pub.gameTipsShow(4,LangConfig.getString(90));//不可领取
				soundManager.PlaySound(soundManager.taskFail.clip,0.4f);
			}
		}
	}
	private System.Collections.IEnumerator delayShow(){
		yield return new WaitForSeconds(3);  
		PublishUISetting pub = globalConfig.publishUISetting;
		pub.gameTipsShow(4,LangConfig.getString(90));//不可领取
		soundManager.PlaySound(soundManager.taskFail.clip,0.4f);
	}
	/// <summary>
	/// Three teardown paths exist. hide removes the timer and drops the references. hideWithoutNull
	/// deactivates the panel and clears ROOM_COMPLETE. hideItem only clears the flag.
	/// </summary>
	public void hide() {
		if(callBackTime!=null) {
			callBackTime.removeItem("twentyMinutes");
		}
		callBackTime = null;
		globalConfig = null;
		callWebServer = null;
		gameRoomSocket = null;
	}
	
	public void hideWithoutNull(){
		if(callBackTime!=null) {
			callBackTime.removeItem("twentyMinutes");
		}
		NGUITools.SetActive(gameObject,false);
		
		data.OnlineAwardConfig.ROOM_COMPLETE=false;
	}
	
	public void hideItem() {
		if(callBackTime) {
			callBackTime.removeItem("twentyMinutes");
		}
		data.OnlineAwardConfig.ROOM_COMPLETE=false;
	}
	
	public void moveShow(){
		TweenPosition.Begin(gameObject, .3f, new Vector3(218f,-246f,0f));
	}
	
	public void moveHide(){
		if(data.OnlineAwardConfig.ROOM_COMPLETE){
			return;
		}
		// moveShow targets y -246 and this targets y -346, so hiding slides the panel 100 units
		// down.
		TweenPosition.Begin(gameObject, .3f, new Vector3(218f,-346f,0f));
	}
}
