/*
 * Displays the login online-reward countdown and claims the reward once it ends. show registers a
 * "twoHours" timer on the shared CallBackTime with showGantan, which sets
 * data.OnlineAwardConfig.LOGIN_COMPLETE. getAwards checks that flag together with
 * LOGIN_SEND_GET_AWARD, so the claim request goes out at most once while the sent flag stays set.
 * When offline it calls the stored no-network callback instead. Awake has to run before show or
 * getAwards, since it looks up the GlobalHall and WebServer components they use.
 */
using UnityEngine;

public class OnLineRewardsLoginView : MonoBehaviour {
	public delegate void NoNetCallMsg();
	
	public UILabel uiLabel;
	public GameObject gantan;
	
	private CallBackTime callBackTime;
	private CallWebServer callWebServer;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	
	private NoNetCallMsg noNetCall;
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
	
	public void show(int seconds,NoNetCallMsg netcall=null) {
		NGUITools.SetActive(gameObject,true);
		NGUITools.SetActive(gantan,false);
		
		uiLabel.text=NumberHand.secondsToTime(seconds,false);
		callBackTime.start("twoHours",seconds,showGantan,uiLabel);
		
		// If an earlier timer already finished, the marker and the completed text appear at once
		// instead of waiting for the timer.
		if(data.OnlineAwardConfig.LOGIN_COMPLETE){
			if(gantan){
				NGUITools.SetActive(gantan,true);
			}
			uiLabel.text = LangConfig.getString(75);
		}
		
		// A null argument keeps the earlier callback rather than clearing it.
		if(netcall!=null) noNetCall=netcall;
	}
	
	private void showGantan() {
		//显示感叹号node
		if(gantan==null){
			gantan =GameObject.Find("onlineRewards2Gantan");
		}
		if(gantan!=null){
			NGUITools.SetActive(gantan,true);
		}
		data.OnlineAwardConfig.LOGIN_COMPLETE=true;
		uiLabel.text = LangConfig.getString(75);
		
	}
	
	public void getAwards(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		if(!globalConfig.isNetWork){
			if(noNetCall!=null) noNetCall();
			return;
		}
		if(data.OnlineAwardConfig.LOGIN_COMPLETE && !data.OnlineAwardConfig.LOGIN_SEND_GET_AWARD){
			// The sent flag is set before the request, so a second tap shows the not-available
			// prompt instead of sending again.
			data.OnlineAwardConfig.LOGIN_SEND_GET_AWARD=true;
			callWebServer.CallTimeAward(globalConfig.selfData.mid.ToString());
			globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(66));
		} else {
			globalConfig.publishUISetting.systemPromptTwoShow(true, LangConfig.getString(90), LangConfig.getString(56));
			soundManager.PlaySound(soundManager.taskFail.clip,0.6f);
		}
	}
	
	public void hide() {
		if(callBackTime) {
			callBackTime.pause("twoHours",false);
		}
		// hide pauses the timer and drops these references but leaves the object active.
		callBackTime = null;
		globalConfig = null;
		callWebServer = null;
	}
	
	public void hideItem() {

		if(callBackTime) {
			callBackTime.removeItem("twoHours");
		}
		data.OnlineAwardConfig.LOGIN_COMPLETE=false;
		globalConfig.publishUISetting.systemPromptOneShow(false);
	}
}
