/*
 * Shows a player's name, title, head image and an animated money award, plus a
 * waiting-for-opponent state whose text dots cycle on a timer. setUserInfo and setSingleInfo stop
 * the timer and fill in real data, while setNONetInfo and clearUserInfo start it. The
 * System.Timers timer fires on a worker thread, so onTimerTxt only writes pendingNameTxt and
 * Update moves that text into the label on the main thread. Head and title are refreshed from hall
 * events subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using events;
using data;
using System.Timers;

public class UserInfo : MonoBehaviour {

	public UILabel nameTxt;
	public UILabel titleTxt;
	public UILabel awardTxt;
	public GameObject headSp;
	
	private GetAtlasUIManager getAtlasUIManager;
	
	private int timeTmpTxt=30;
	private Timer timerTxt;
	private UserData myData;
	private bool iswin=false;
	// Written by the timer thread, applied to the label on the main thread in Update.
	private string pendingNameTxt;
	
	// Use this for initialization
	void Start () {
		// Requires a GlobalHall object with a GetAtlasUIManager, since every head update goes
		// through it.
		getAtlasUIManager = GameObject.Find("GlobalHall").GetComponent<GetAtlasUIManager>();
		
		ProcessEventDispatcher.Instance().uiMyHeadChange +=new  ProcessEventDispatcher.UIHeadHandler(changeHead);
		ProcessEventDispatcher.Instance ().xmlLoadCompleteMsg +=new ProcessEventDispatcher.XmlLoadComplete (xmlLoadComplete);
		
		awardTxt.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		// Exchange reads and clears the pending text in one atomic step, so each timer update is
		// applied once. The timerTxt check drops text that arrived after the timer was stopped.
		string pending = System.Threading.Interlocked.Exchange(ref pendingNameTxt, null);
		if(pending!=null && timerTxt!=null)
			nameTxt.text = pending;
	}
	
	public void clearUserInfo(){
		gameObject.SetActiveRecursively(false);
		setNONetInfo ();
		awardTxt.text = string.Empty;
	}
	
	public void setUserInfo(UserData userdata,string title,int addMoney=0) {
		if(!gameObject.active)
			gameObject.SetActiveRecursively(true);
		
		// Stopping the timer first keeps the waiting text from overwriting the real nickname.
		stopTimerTxt();
		
		nameTxt.text = string.Empty+userdata.nick;
		titleTxt.text = string.Empty+title;
		this.myData = userdata;
		
		
		getAtlasUIManager.getHead(userdata,headSp);
		
		// A zero change plays no award animation; positive and negative values are styled
		// differently below.
		if(addMoney!=0)
		{
			setAwardTxt(addMoney);
		}
	}
	
	private void setAwardTxt(int addMoney)
	{
		if(addMoney>0)
		{
			awardTxt.transform.localScale=new Vector3(60,60,1f);
			awardTxt.color=new Color(255f/255f,226.95f/255f,0f,1f);
			awardTxt.effectColor=new Color(0,0,0,1f);
			iswin=true;
		}
		else
		{
			awardTxt.transform.localScale=new Vector3(50,50,1f);
			awardTxt.color=new Color(25.5f/255f,178.5f/255f,255f/255f,1f);
			awardTxt.effectColor=new Color(28.05f/255f,14.79f/255f,231.9f/255f,1f);
			iswin=false;
		}
		
		// iTween counts from 0 to addMoney over one second, calling changeMotionBlur with each
		// value. It then calls delayDisappearAward, which clears the text 0.7 seconds later.
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",addMoney,"time", 1.0f,"onupdate","changeMotionBlur","oncomplete","delayDisappearAward","oncompletetarget",gameObject));	
	
	}
	
	private void changeMotionBlur(int newValue)
	{
		// Only gains get a + prefix.
		awardTxt.text=(iswin?"+":string.Empty)+NumberHand.getNumberStr(newValue);
	}
	
	private void delayDisappearAward()
	{
		StartCoroutine("disappearAward");
	}
	
	private IEnumerator disappearAward()
	{
		yield return new WaitForSeconds(0.7f);
		awardTxt.text=string.Empty;
	}
	
	public void setSingleInfo(){
		gameObject.SetActiveRecursively(true);
		stopTimerTxt();
		
		if(Application.platform==RuntimePlatform.IPhonePlayer)
			nameTxt.text = SystemInfo.deviceName;
		else
			nameTxt.text = string.Empty+LangConfig.getString(19);
		titleTxt.text = string.Empty+LangConfig.getString(20);
		getAtlasUIManager.getHead(new UserData(),headSp);
	}
	
	public void setNONetInfo(){
		nameTxt.text ="等待对手";
		titleTxt.text = string.Empty;
		getAtlasUIManager.getHead(null,headSp);
		// Any running timer is kept, since startTime returns early when one already exists.
		startTime();
		awardTxt.text = string.Empty;
	}
	
	
	private void startTime() {
		if(timerTxt!=null)
			return;
		timerTxt = new Timer(1000);
		timerTxt.Elapsed += new ElapsedEventHandler(onTimerTxt);
		timerTxt.AutoReset = true;
		timerTxt.Enabled = true;
		// The counter starts at 0, so the first text change comes 30 ticks (about 30 seconds)
		// after start.
		timeTmpTxt = 0;
	}
	
	private void onTimerTxt(object source,ElapsedEventArgs e){
		
		timeTmpTxt++;
		// At 1000 ms per tick, the text shows two dots at 30 s, three at 60 s and one at 90 s; the
		// counter then resets and the cycle repeats.
		if(timeTmpTxt==30)
		{
			pendingNameTxt = "等待对手..";
		}
		else if(timeTmpTxt==60)
		{
			pendingNameTxt = "等待对手...";
		}
		else if(timeTmpTxt==90)
		{
			timeTmpTxt=0;
			pendingNameTxt = "等待对手.";
		}
	}
	
	private void stopTimerTxt() {
		if(timerTxt!=null){
			// The timer is nulled and the pending text cleared, so Update discards a tick already
			// in flight.
			timerTxt.Elapsed -= new ElapsedEventHandler(onTimerTxt);
			timerTxt.Stop();
			timerTxt = null;
			pendingNameTxt = null;
		}
	}
	
	private void xmlLoadComplete(XmlConfig xmlConfig)
	{
		// myData is set only by setUserInfo. Once the XML config has loaded, the title follows the
		// player's experience.
		titleTxt.text = xmlConfig.getTitleByExp(myData.exp).TITLE;
	}
	
	private void changeHead(string url)
	{
		getAtlasUIManager.getHead(myData,headSp);
	}
	
	
	void OnDestroy() {
		ProcessEventDispatcher.Instance().uiMyHeadChange -= new  ProcessEventDispatcher.UIHeadHandler(changeHead);
		ProcessEventDispatcher.Instance().xmlLoadCompleteMsg -= new ProcessEventDispatcher.XmlLoadComplete (xmlLoadComplete);
	}
	
}
