/*
 * Runs the player info panel. Awake caches services from the GlobalHall and WebServer objects,
 * draws the head, copies the profile into the static PlayInfoConfig fields and subscribes to
 * dispatcher events. The career and user-info tabs each create their left and right views on first
 * use and hide the other tab's views. A picked icon path goes through UpdataUserIcon and
 * callWebUpLoad to the server. The result handlers then update the prompts, unless the user has
 * closed the wait prompt. onBackButton detaches every handler, sends any flagged profile edits and
 * destroys the panel.
 */
using UnityEngine;
using events;
using data;
using System.Collections.Generic;

public class PlayerInfoView : MonoBehaviour {
	public GameObject headSp;
	public UIImageButton userInfoButton;
	public UIImageButton careerButton;
	private string path =string.Empty;
	private UserInfoLeftView userInfoLeftView;
	private UserInfoRightView userInfoRightView;
	private CareerInfoLeftView careerInfoLeftView;
	private CareerInfoRightView careerInfoRightView;
	private AchieveView achieveView;
	private GameObject careerInfoLeftObj;
	private GameObject careerInfoRightObj;
	private GameObject userInfoLeftObj;
	private GameObject userInfoRightObj;
	private GameObject achieveObj;
	private GlobalConfig globalConfig;
	private PublishUISetting publishUISetting;
	private CallWebServer callWebServer;
	private SoundManager soundManager;
	private UserData userdata;
	private XmlConfig xmlConfig;
	private PicLoader picLoader;
	/// <summary>
	/// Set by the wait prompt's exit callback, after which the upload result handlers do nothing.
	/// Cleared at the start of each upload attempt.
	/// </summary>
	private bool isCloseShowSystemPrompt = false;
	private GetAtlasUIManager getAtlasUIManager;
	
	void Awake(){
		globalConfig =GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		callWebServer=GameObject.Find("WebServer").GetComponent<CallWebServer>(); 
		soundManager = globalConfig.soundManager;
		getAtlasUIManager = GameObject.Find("GlobalHall").GetComponent<GetAtlasUIManager>();
		
		userdata = globalConfig.selfData;
		xmlConfig = globalConfig.xmlconfig;
		getAtlasUIManager.getHead(userdata,headSp);

		ProcessEventDispatcher.Instance().uiMyHeadChange += changeHead;
		// These fields act as the edit buffer: the right view writes into them and onBackButton
		// sends them, so they must be filled before any tab opens.
		PlayInfoConfig.nameWhile = userdata.nick;
		PlayInfoConfig.sexWhile = userdata.sex;
		PlayInfoConfig.iconWhile = userdata.icon;
		PlayInfoConfig.addressWhile = userdata.address;
		PlayInfoConfig.signature = userdata.signature;
		
		// onBackButton removes these with newly built delegates, which works because delegate
		// removal matches by target and method.
		LoginEventDispatcher.Instance().UpdataUserIconComplete += new LoginEventDispatcher.UpdataUserIconMsg (this.UpdataUserIcon);
		LoginEventDispatcher.Instance().upLoadIconCompleteMsg += new LoginEventDispatcher.UPLoadIconCompleteMsg(upLoadIconComplete);
		LoginEventDispatcher.Instance().upLoadIconErrMsg += new LoginEventDispatcher.UPLoadIconErrMsg(upLoadIconErr);
        ProcessEventDispatcher.Instance().xmlLoadCompleteMsg += new ProcessEventDispatcher.XmlLoadComplete(xmlLoadComplete);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The head is redrawn from userdata, the same object as globalConfig.selfData, not from the
	/// url.
	/// </summary>
	private void changeHead(string url){
		getAtlasUIManager.getHead(userdata,headSp);
	}
	
	private void onAchieveButton(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
	
		
	}
	
	/// <summary>
	/// The active tab's button gets isUnClick true and the other gets false. The career views are
	/// created once under this object and then reused.
	/// </summary>
	public void onCareerButton(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		userInfoButton.isUnClick = false;
		careerButton.isUnClick = true;
		// onUserInfoButton creates both user-info views together, so checking the left one covers
		// both.
		if(userInfoLeftView!=null){
			userInfoLeftView.hide();
			userInfoRightView.hide();
		}
		if(achieveView!=null){
			achieveView.hide();
		}
		
		if(careerInfoLeftView==null){
            careerInfoLeftObj = GameObjectHand.creatGameObject(gameObject.transform, "playerInfo/careerInfoLeftView", "careerInfoLeftView");
			careerInfoLeftView = careerInfoLeftObj.GetComponent<CareerInfoLeftView>();
		}
				
		if(careerInfoRightView==null){
            careerInfoRightObj = GameObjectHand.creatGameObject(gameObject.transform, "playerInfo/careerInfoRightView", "careerInfoRightView");
			careerInfoRightView = careerInfoRightObj.GetComponent<CareerInfoRightView>();
		}
		// The next title is fetched by the current title ID plus one; e.g. at title ID 3 the view
		// receives title 4.
		careerInfoLeftView.show(userdata.exp,xmlConfig.getTitleByExp(userdata.exp).ID,xmlConfig.getTitleByID(xmlConfig.getTitleByExp(userdata.exp).ID+1),globalConfig.isXmlComplete);
		careerInfoRightView.show(xmlConfig.getAllTitle(),userdata.exp);
		
		// Before the XML config loads, the views get isXmlComplete false and a one-button prompt
		// is shown.
		if(!globalConfig.isXmlComplete)
		    globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(85),null,string.Empty);
	
	}
	
	public void onUserInfoButton(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		userInfoButton.isUnClick = true;
		careerButton.isUnClick = false;
		if(careerInfoLeftView!=null){
			careerInfoLeftView.hide();
		}
		if(careerInfoRightView!=null){
			careerInfoRightView.hide();
		}
		if(achieveView!=null){
			achieveView.hide();
		}
				
		if(userInfoLeftView==null){	
            userInfoLeftObj = GameObjectHand.creatGameObject(gameObject.transform, "playerInfo/userInfoLeftView", "userInfoLeftView");
			userInfoLeftView = userInfoLeftObj.GetComponent<UserInfoLeftView>();
		}
				
		if(userInfoRightView==null){
            userInfoRightObj = GameObjectHand.creatGameObject(gameObject.transform, "playerInfo/userInfoRightView", "userInfoRightView");
			userInfoRightView = userInfoRightObj.GetComponent<UserInfoRightView>();
		}
		// Losses are passed as dailyPlay minus dailyWin; e.g. 10 played and 4 won shows 6.
		userInfoLeftView.show(userdata.mid,globalConfig.platid,userdata.dailyPlay,userdata.dailyPlay-userdata.dailyWin,userdata.dailyWin,userdata.dailyflee,userdata.exp,xmlConfig.getTitleByID(xmlConfig.getTitleByExp(userdata.exp).ID+1),globalConfig.isXmlComplete);
		// Values come from PlayInfoConfig, so edits not yet sent reappear when the tab is
		// reopened.
		userInfoRightView.show(true,PlayInfoConfig.nameWhile,xmlConfig.getTitleByExp(userdata.exp),PlayInfoConfig.sexWhile,PlayInfoConfig.addressWhile,PlayInfoConfig.signature,globalConfig);
	}
	
	public void OnChangeHead(){
		UpdataUserIconInterface.openMenu();
	}
	
	private void UpdataUserIcon(string path){
		if(path.Substring(0,4) != "http"){
			this.path = "file://"+path;
		}else{
			this.path = path;
		}
		callWebUpLoad();
	}
	
	// 调用web server 上传图片
	private void callWebUpLoad(){
		if (callWebServer == null){
			callWebServer=GameObject.Find("WebServer").GetComponent<CallWebServer>();
		}
		// Closing any open two-button prompt first matters when this runs as the retry callback
		// from upLoadIconErr.
		globalConfig.publishUISetting.systemPromptTwoShow(false,string.Empty,string.Empty,true,null,null);
		isCloseShowSystemPrompt = false;
		globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(53),new SystemPromptOne.ExitBackFun(closeShowSystemPrompt),string.Empty);
		callWebServer.callChangeUserIcon(globalConfig.selfData.mid.ToString(),path);
	}
	
	// 上传图片完成
	private void upLoadIconComplete(Dictionary<string,object> data,Texture icon){
		if(isCloseShowSystemPrompt){
			return;
		}
		// The response must contain an icon entry. It becomes the player's icon and is passed with
		// the texture to GetAtlasUIManager.
		globalConfig.selfData.icon = (string)data["icon"];
		GetAtlasUIManager a = globalConfig.GetComponent<GetAtlasUIManager>();
		a.myHeadComplete(icon,globalConfig.selfData.icon);
		globalConfig.publishUISetting.systemPromptOneShow(false,string.Empty,null,string.Empty);
		globalConfig.publishUISetting.systemPromptTwoShow(true,LangConfig.getString(57),LangConfig.getString(56),false,null,null);
	}
	
	//上传图片失败
	private void upLoadIconErr(){
		if(isCloseShowSystemPrompt){
			return;
		}
		globalConfig.publishUISetting.systemPromptOneShow(false,string.Empty,null,string.Empty);
		// callWebUpLoad is the prompt's callback, letting the user retry with the same path.
		globalConfig.publishUISetting.systemPromptTwoShow(true,LangConfig.getString(55),LangConfig.getString(54),true,new SystemPromptTwo.CallBackFun(callWebUpLoad),null);
	}
	
	private void closeShowSystemPrompt(){
		isCloseShowSystemPrompt = true;
	}

    private void xmlLoadComplete(XmlConfig xmlConfig)
    {
        // Unity's bool conversion is false before the view exists and after it is destroyed. Only
        // a live view gets its title rewritten as level and name.
        if (userInfoRightView)
        {
            TitleNameData titleData = xmlConfig.getTitleByExp(userdata.exp);
            userInfoRightView.titleTxt.text = "Lv " + titleData.ID + "    " + titleData.TITLE;
        }
    }
	
	private void onBackButton(){
		LoginEventDispatcher.Instance().UpdataUserIconComplete -= new LoginEventDispatcher.UpdataUserIconMsg (this.UpdataUserIcon);
		LoginEventDispatcher.Instance().upLoadIconCompleteMsg -= new LoginEventDispatcher.UPLoadIconCompleteMsg(upLoadIconComplete);
		LoginEventDispatcher.Instance().upLoadIconErrMsg -= new LoginEventDispatcher.UPLoadIconErrMsg(upLoadIconErr);
		ProcessEventDispatcher.Instance().uiMyHeadChange -= changeHead;
        ProcessEventDispatcher.Instance().xmlLoadCompleteMsg -= new ProcessEventDispatcher.XmlLoadComplete(xmlLoadComplete);
		
		// Edits reach the server only here, once per panel, and only if an edit handler set
		// isChangeUserData.
		if(PlayInfoConfig.isChangeUserData){
			callWebServer.callChangeUserData(userdata.mid.ToString(),PlayInfoConfig.nameWhile,PlayInfoConfig.sexWhile.ToString(),PlayInfoConfig.iconWhile,PlayInfoConfig.addressWhile,PlayInfoConfig.signature);
		}
		
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}

	/// <summary>
	/// Closes the panel before navigating. Destroy only takes effect at the end of the frame, so
	/// the lines after onBackButton still run.
	/// </summary>
	void OnMoreChouMa() {
		this.onBackButton();
		globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_SHOP_SELFINFOMATION);
		LoginEventDispatcher.Instance().navToWindow(4);
	}
}
