/*
 * Shows the activity page: a big sign picture plus a grid of small sign items that can be clicked.
 * Awake looks up the shared services from the GlobalHall and WebServer objects, and Start
 * subscribes to the dispatcher's showActivityMsg event. showFace opens a loading prompt. Each
 * event calls show, which closes the prompt and loads the big picture, and then, if there are
 * small items, calls showSmall. Clicking a small item sets the highlight, shows the loading prompt
 * again and requests that activity from the web server. onBackButton unsubscribes, drops
 * references and destroys the view.
 */
using System;
using System.Collections;
using UnityEngine;
using data;
using events;

/**
 * 活动--大牌子
 * */
public class ActivityView : MonoBehaviour {
	public GameObject bigSign;
	public UIPanel smallContainer;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private ActivityManager activityManager;
	private CallWebServer callWebServer;
	private PicCallShow picCallShow;
	private int currentActivityId;
	private ActivitySmallItemView currentActivitySmallView;
	
	/// <summary>
	/// Keyed by small item id. showSmall skips any id already present, so each small item is built
	/// once for the life of this view.
	/// </summary>
	private Hashtable smallHashList = new Hashtable();
	private UIGrid uigrid;
  	private Hashtable smallViewHashList = new Hashtable();
	
	public ActivityView ()
	{
		
	}

	void Awake(){
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		soundManager = globalConfig.soundManager;
		activityManager = globalConfig.activityManager;
		callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
		picCallShow = GameObject.Find("GlobalHall").GetComponent<PicCallShow>();
	}

	void Start ()
	{
		LoginEventDispatcher.Instance().showActivityMsg += showActivityMsg;
	}
	
	void Update ()
	{
	
	}

	/**
	 * 显示
	 * */
	public void showFace(){
		NGUITools.SetActive(this.gameObject, true);
		createLoading();
	}

	/**
	 * 显示活动页面
	 * */
	public void show(ActivityData activityData){
		// The loading prompt is closed before the null check, so it also goes away when no
		// activity data arrives.
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);

		if(activityData == null){
			return;
		}
		string urlString = ActiviteConfig.getBigIconUrl(activityData.bigId);
		picCallShow.showPic (urlString, bigSign);

		if(!globalConfig.uiData.ReadActivities){
			globalConfig.uiData.setReadActivities(activityData.id);
		}
	}

	/**
	 * 显示small信息
	 * */
	public void showSmall(ArrayList smallItemList){
		GameObject newGO = null;
		ActivitySmallItemView activitySmallItemView;
		// Counts only items created in this call. For a list A, B, C on a first call, A gets index
		// 1 and shows undimmed, while B and C get 2 and 3 and are dimmed. A later call restarts at
		// 1 for its first new item.
		int index = 0;

		foreach(SmallSignItemData smallSignItemData in smallItemList){
			if(!smallHashList.Contains(smallSignItemData.id)){
				index++;
				newGO = GameObjectHand.creatGameObject(smallContainer.transform, "hall/SmallSignItem", "SmallSignItem");
				
				activitySmallItemView = newGO.GetComponent<ActivitySmallItemView>();
				activitySmallItemView.msgSender = this.gameObject;
				activitySmallItemView.showSmallSign(smallSignItemData, index);
				activitySmallItemView.showPic(smallSignItemData, picCallShow);
				
				smallHashList.Add(smallSignItemData.id, smallSignItemData);

				if(!smallViewHashList.ContainsKey(smallSignItemData.id)){
					smallViewHashList.Add(smallSignItemData.id, activitySmallItemView);
				}
				newGO = null;
			}
		}
		uigrid = smallContainer.GetComponent<UIGrid>();
		// Asks the NGUI grid to lay out the newly added children.
		uigrid.repositionNow = true;
	}

	/**
	 * 点击心事项
	 * */
	public void OnClickSmallSignItem(int id){
		// Shows the loading prompt first. show closes it again when the next activity message
		// event arrives.
		createLoading ();
		currentActivityId = id;

		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		callWebServer.callActivityData(globalConfig.selfData.mid.ToString(), currentActivityId.ToString());
	}

	/**
	 * 创建系统提示1
	 * */
	private void createLoading(){
		globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(60), new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty);
	}

	private void closeShowSystemPrompt(){
	}

	//刷新活动
	public void OnRefreshActivity(){
		// Re-requests the activity that was clicked last. currentActivityId stays 0 until a small
		// item has been clicked.
		OnClickSmallSignItem(currentActivityId);
	}

	public void showActivityMsg(ActivityData activityData, bool isHasSmalls){
		show (activityData);
		if(isHasSmalls){
			showSmall (globalConfig.activityManager.getSmallItemList ());
		}
	}

	/**
	 * 标记当前点击的是哪个small
	 * */
	public void setCurrentSmall(ActivitySmallItemView activitySmallItemView){
		currentActivitySmallView = activitySmallItemView;
		Vector3 currentActivitySmallPosV3;
		if(currentActivitySmallView != null){
			currentActivitySmallPosV3 = currentActivitySmallView.transform.position;
		}else{
			currentActivitySmallPosV3 = new Vector3(-1.2534379f, 0f, 0f);
		}
		
		// Only the clicked view gets index 1, which removes its overlay. Every other stored view
		// gets 0 and is dimmed.
		foreach ( DictionaryEntry enty in smallViewHashList)   {  
            ActivitySmallItemView asiView = (ActivitySmallItemView)enty.Value;
			if(asiView != activitySmallItemView){
				asiView.setColor(0);
			}else{
				asiView.setColor(1);
			}
         }
	}

	//返回按钮
	private void onBackButton(){
		//当离开时需要刷新一下活动列表的
		LoginEventDispatcher.Instance().refreshACGantan();
		// Unsubscribing before the object is destroyed keeps the dispatcher from calling
		// showActivityMsg on a destroyed view.
		LoginEventDispatcher.Instance().showActivityMsg -= showActivityMsg;
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		
		this.globalConfig = null;
		this.callWebServer = null;
		this.picCallShow = null;
		this.smallViewHashList.Clear();
		this.smallViewHashList = null;
		this.smallHashList.Clear();
		this.smallHashList = null;
		this.gameObject.SetActiveRecursively(false);
		NGUITools.SetActive(this.gameObject, false);
		GameObject.Destroy (this.gameObject);
	}
	/*以下是按钮要去的地方*/
	private void onNavShop(){
		// Records the shop statistic, opens window 4 through the dispatcher, then closes this view
		// with the same cleanup as the back button.
		globalConfig.staEventControl.setEventData (StatisticsEventConfig.EVENT_SHOP_ACTIVE);
		LoginEventDispatcher.Instance().navToWindow(4);
		this.onBackButton();
	}
}
