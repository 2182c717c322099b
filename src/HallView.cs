/*
 * Runs the lobby screen. init stores services taken from GlobalConfig. setData then fills the
 * name, money, head image, badges and the four room rows, and subscribes to head and name changes.
 * Each room row gets its people count and a second value from onlineInfo. GetOnlineNum writes new
 * counts back into globalConfig.onlineInfo, and refreshMoney rebuilds the rows from that shared
 * array. Start adds two login-event handlers, and both hide and OnDestroy remove all four
 * handlers.
 */
using UnityEngine;
using data;
using events;

//大厅界面,增加房间界面
public class HallView : MonoBehaviour {
	public GameObject headSp;
	public GameObject activitiesGanTan;
	public GameObject taskGanTan;
	public GameObject shopBtnObj;
	
	public UIImageButton hallBtn;
	public UIImageButton privateBtn;
	
	public UILabel moneyTxt;
	public UILabel nameTxt;
	
	public GameObject panelParent;
	
	public GameObject taskBtn;
	
	public HorseRaceLamp hrLampView;
	
	/**界面容器**/
	private GameObject moduleContainer;
	private ActivityView activityView;
	private ErlSocketManager hallSocket;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private CallWebServer callWebServer;
	private GetAtlasUIManager getAtlasUIManager;
	/// <summary>
	/// Exactly four entries are expected: setData, GetOnlineNum and refreshMoney index 0 to 3 and
	/// pass room ids 1 to 4.
	/// </summary>
	public RoomInfoView[] roomList = new RoomInfoView[4];
	private PlayerInfoView playerInfoView;
	private HelpView helpView;
	
	private bool isQuickEnter;
	private int whoCallPhp;
	private int whoCallPhpFlag;
	
	private short roomLevel;
	private int[][] onlineInfo;
	
	private UserData myData;
	
	// Use this for initialization
	void Start () {
		LoginEventDispatcher.Instance().refreshACGantanMsg +=new LoginEventDispatcher.RefreshActivitiesGantanMsg(refreshACGantan);
		LoginEventDispatcher.Instance().refreshTaskGantanMsg +=new LoginEventDispatcher.RefreshTaskGantanMsg(refreshTaskGantan);
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame so the shared marquee keeps scrolling; HorseRaceLamp.show does
		// nothing while its record list is empty.
		hrLampView.show();
	}

	/// <summary>
	/// Must run before setData, because setData and the refresh methods use globalConfig and
	/// getAtlasUIManager set here. The lobby tab starts selected and the private tab unselected.
	/// </summary>
	public void init(GlobalConfig globalConfig, CallWebServer callWebServer, GameObject moduleContainer){
		this.globalConfig = globalConfig;
		this.callWebServer = callWebServer;
		this.moduleContainer = moduleContainer;
		soundManager = globalConfig.soundManager;
		
		getAtlasUIManager = globalConfig.GetComponent<GetAtlasUIManager>();
		hallSocket = globalConfig.GetComponent<ErlSocketManager>();
		hallBtn.isUnClick = true;
		privateBtn.isUnClick = false;
	}
	public void setData(UserData userData, int[][] onlineInfo){
		myData = userData;
		moneyTxt.text = NumberHand.getNumberStr(userData.money);
		nameTxt.text = userData.nick;
		for(int i=0; i<4; i++){
			roomList[i].setRoomInfo(onlineInfo[i][0], onlineInfo[i][1], i+1, userData.money);
		}
		ProcessEventDispatcher.Instance().uiMyHeadChange +=new ProcessEventDispatcher.UIHeadHandler(changeHead);
		ProcessEventDispatcher.Instance().uiNameChange +=new ProcessEventDispatcher.UINameHandler(changeName);
		getAtlasUIManager.getHead(userData, headSp);
		NGUITools.SetActive(activitiesGanTan, !globalConfig.uiData.ReadActivities);
		// The task badge shows only when tasks are enabled (task == 1) and at least one completed
		// task is waiting; the task button depends on the enabled flag alone.
		bool taskGantan = globalConfig.taskManager.completeTask.Count > 0 && globalConfig.statusData.task==1?true:false;
		
		NGUITools.SetActive(taskBtn, globalConfig.statusData.task==1?true:false);
		NGUITools.SetActive(taskGanTan, taskGantan);
		
	}
	
	public void GetOnlineNum(int[] nums){
		for(int i = 0; i < 4; i ++){
			roomList[i].refreshOnlineNum(nums[i]);
			globalConfig.onlineInfo[i][0] = nums[i];
		}
	}
	
	/// <summary>
	/// The url argument is ignored; the head is reloaded from myData, the object given to setData.
	/// </summary>
	private void changeHead(string url){
		getAtlasUIManager.getHead(myData, headSp);
	}
	/// <summary>
	/// The name argument is not used either; the label shows whatever myData.nick holds when the
	/// event fires.
	/// </summary>
	private void changeName(string name){
		nameTxt.text = "" + myData.nick;
	}
	public void refreshMoney(int money){
		moneyTxt.text = NumberHand.getNumberStr(money);
		int[][] abc = globalConfig.onlineInfo;
		for(int i=0; i<4; i++){
			roomList[i].setRoomInfo(abc[i][0], abc[i][1],i+1, money);
		}
	}

	public void refreshUserData(UserData userdata){
		nameTxt.text = "" + userdata.nick;
		getAtlasUIManager.getHead(userdata, headSp);
	}
	
	public void refreshACGantan(){
		if(activitiesGanTan != null){
			NGUITools.SetActive(activitiesGanTan, !globalConfig.uiData.ReadActivities);
		}
	}
	
	public void refreshTaskGantan(){
		if(taskGanTan != null){
			NGUITools.SetActive(taskGanTan, globalConfig.taskManager.completeTask.Count > 0 && globalConfig.statusData.task==1?true:false);
			// Every task badge event also refreshes the money label and room rows from
			// selfData.money.
			refreshMoney(globalConfig.selfData.money);
		}
	}
	
	private void OnPlayerInfo()
	{	
		if(!globalConfig.isNetWork)
		{
			globalConfig.publishUISetting.gameTipsShow(12, LangConfig.getString(46), string.Empty);
			return;
		}
		// Created once under moduleContainer and then reused; without a network only the tip is
		// shown.
		if(playerInfoView==null)
		{
			GameObject playerInfo = GameObjectHand.creatGameObject(moduleContainer.transform,"playerInfo/PlayerInfoView","PlayerInfoView",new Vector3(0f,0f,-1f));
			
			playerInfoView = playerInfo.GetComponent<PlayerInfoView>();
		}
		playerInfoView.onUserInfoButton();
	}
	private void onPrivateBtn(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);		
		
		LoginEventDispatcher.Instance().gotoPrivateRoom();
	}
	
	private void OnHelpBtn()
	{
		// HelpView destroys itself on back, and Unity's overloaded null check then treats the
		// stale reference as null, so a fresh view is loaded.
		if(helpView == null){
			GameObject maskLayer = GameObjectHand.creatGameObject(moduleContainer.transform, "help/helpView", "helpView", new Vector3(0, 0, -1));
		
			helpView = maskLayer.GetComponent<HelpView>();
			maskLayer = null;
		}
		helpView.show();			
	}
	
	public void hide(){
		NGUITools.SetActive(gameObject,false);
		ProcessEventDispatcher.Instance().uiMyHeadChange -=new ProcessEventDispatcher.UIHeadHandler(changeHead);
		ProcessEventDispatcher.Instance().uiNameChange -=new ProcessEventDispatcher.UINameHandler(changeName);
		LoginEventDispatcher.Instance().refreshACGantanMsg -=new LoginEventDispatcher.RefreshActivitiesGantanMsg(refreshACGantan);
		LoginEventDispatcher.Instance().refreshTaskGantanMsg -=new LoginEventDispatcher.RefreshTaskGantanMsg(refreshTaskGantan);
		// Handlers are removed before the labels are cleared, so no name or head event reaches a
		// nulled label. OnDestroy repeats the removals, which have no effect once done.
		moneyTxt = null;
		nameTxt = null;
		headSp = null;
		getAtlasUIManager = null;
				
		Destroy(gameObject);				
	}
	
	void OnDestroy(){
		ProcessEventDispatcher.Instance().uiMyHeadChange -=new ProcessEventDispatcher.UIHeadHandler(changeHead);
		ProcessEventDispatcher.Instance().uiNameChange -=new ProcessEventDispatcher.UINameHandler(changeName);
		LoginEventDispatcher.Instance().refreshACGantanMsg -=new LoginEventDispatcher.RefreshActivitiesGantanMsg(refreshACGantan);
		LoginEventDispatcher.Instance().refreshTaskGantanMsg -=new LoginEventDispatcher.RefreshTaskGantanMsg(refreshTaskGantan);
	}
}
