/*
 * Persistent hub for the game's pop-ups, loading indicators and scene changes. The first time a
 * show method is called, it creates its prefab under uiPanel through
 * GameObjectHand.creatGameObject and caches the component; later calls reuse the cached component.
 * In methods that take a show flag, false hides or closes the cached instance and does nothing if
 * none exists. SceneLoadStart shows the loading mask and loads a level after a delay, and
 * SceneLoadEnd hides the mask again. isClickMaskShow reports whether any blocking pop-up is up.
 */
using UnityEngine;
using System.Collections;

// UI设置
public class PublishUISetting : MonoBehaviour {
	public GlobalConfig globalConfig;
	public GameObject uiPanel;//UI集合
	public LoadingMask loading8Mask; // 进入大厅的等待转圈
	private NewHandTipsView newHandTipsVew;//新手提示
	private SystemTips systemTips;//玩家教学
	private SetterView setterView;//设置界面
	private WarnDlg onLineExitWarm;//一些退出提示

	public SystemPromptOne systemPromptOne;// 系统提示1
	private SystemPromptTwo systemPromptTwo;//系统提示2

	private WarnDlg warnDlg; // 提示对话框
	private LoadingMask loadingMask; //游戏提示转圈
	public GameTips gameTips;//游戏提示滚动
	private UpdateVersionTips updateVersionTips;//更新提示
	private WarnDlg warnDlgExitGame;
	private int sceneID;

	// 初始化
	void Start()
	{
		// Keeps this object, and the cached references held in its fields, alive across scene
		// loads.
		GameObject.DontDestroyOnLoad (gameObject);
	}
	void Update()
	{
	
	}

	/// <summary>
	/// 是否有点击屏幕触发的弹出物被显示出来了
	/// </summary>
	public bool isClickMaskShow {
		get {
			// Only these six pop-ups count; loadingMask, gameTips, setterView and the tutorial
			// view are not checked. The null checks cover pop-ups that were never created or were
			// destroyed.
			if (systemPromptOne != null && systemPromptOne.isShow ||
			    systemPromptTwo != null && systemPromptTwo.isShow ||
			    warnDlg != null && warnDlg.isShow ||
			    warnDlgExitGame != null && warnDlgExitGame.isShow ||
			    loading8Mask != null && loading8Mask.isShow ||
			    onLineExitWarm != null && onLineExitWarm.isShow) {
				return true;
			}
			return false;
		}
	}

	public void LoadingFaceShow(bool isShow)
	{
		// Unlike most hide paths, this one destroys the object; the destroyed reference then
		// compares equal to null, so the next show creates a new one.
		if (isShow == false) 
		{
			if (loading8Mask != null) 
			{
				loading8Mask.hide ();
				Destroy(loading8Mask.gameObject);
			}
			return;
		}
		if (loading8Mask == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/LoadingFace","loadingFace",new Vector3(0,0,50));
			loading8Mask = go.GetComponent<LoadingMask>();
			go = null;
		}
		loading8Mask.showLoadingMask(true);
	} 


	/// <summary>
	/// 新手引导提示.
	/// </summary>
	public void newHandTipsShow(bool isShow = true, string rec = "", bool isGameing = false, 
	                            NewHandTipsView.CallBackFun nextStepFun = null, NewHandTipsView.CallBackFun skipFun = null, NewHandTipsView.CallBackFun startNewHandFun = null)
	{
		if (isShow == false) 
		{
			// Hiding is skipped unless the view is marked shown; NewHandTipsView.hide destroys it,
			// so the next show creates a fresh prefab.
			if(newHandTipsVew != null && newHandTipsVew.isShow)
			{
				newHandTipsVew.hide();
			}
			return;
		}
		if (newHandTipsVew == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"newhand/NewHandTips","NewHandTips",new Vector3(0,0,0));
			newHandTipsVew = go.GetComponent<NewHandTipsView>();
			go = null;
		}
		newHandTipsVew.show(globalConfig, rec, isGameing, nextStepFun, skipFun, startNewHandFun);
	}

	public void systemTipsShow()
	{
		if (systemTips == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/systemTips","systemTips",new Vector3(0,0,-50));
			systemTips = go.GetComponent<SystemTips>();
			go = null;
		}
		// No hide branch: every call plays the tips.
		systemTips.playTips();
	}

	/// <summary>
	/// 设置界面.
	/// </summary>
	public SetterView setterViewShow(bool isShow = false)
	{
		if (isShow == false) 
		{
			if(setterView != null)
			{
				setterView.hide();
			}
			return null;
		}
		if (setterView == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/Setter","Setter",new Vector3(0,0,-100));
			setterView = go.GetComponent<SetterView>();
			go = null;
		}
		// init runs on every show, not only after creation; hiding returns null instead of the
		// view.
		setterView.init(globalConfig, globalConfig.soundManager);

		return setterView;
	}

	/// <summary>
	/// 退出游戏警告.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="str">String.</param>
	/// <param name="sureExitTable">Sure exit table.</param>
	/// <param name="cancelExitTable">Cancel exit table.</param>
	/// <param name="isShowCancelBtn">If set to <c>true</c> is show cancel button.</param>
	public void exitWarmShow(bool isShow,string str = "",
	                         WarnDlg.okCallbackFunc sureExitTable = null,WarnDlg.cancelCallbackFunc cancelExitTable = null,bool isShowCancelBtn = true)
	{
		if (isShow == false) 
		{
			if(onLineExitWarm != null)
			{
				onLineExitWarm.closeDlg();
			}
			return;
		}
		// Same prefab as warnDlg, but a separate instance with its own state.
		if (onLineExitWarm == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/WarnDlg","warnDlg",new Vector3(0,0,-500));
			onLineExitWarm = go.GetComponent<WarnDlg>();
			go = null;
		}
		// The fourth argument is fixed to true and isShowCancelBtn goes fifth, whereas warnDlgShow
		// passes isClickToClose fourth and true fifth.
		onLineExitWarm.show(str,sureExitTable,cancelExitTable,true,isShowCancelBtn);
	}

	/// <summary>
	/// 系统警告,点击退出
	/// </summary>
	public void systemPromptOneShow(bool isShow ,string dec = "", SystemPromptOne.ExitBackFun systemPromptOneExitFun = null, string btnDec = "")
	{
		if (isShow == false) 
		{
			if(systemPromptOne != null)
			{
				systemPromptOne.hide();
			}
			return;
		}
		if (systemPromptOne == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/SystemPromptOne","SystemPromptOne",new Vector3(0,0,-200));
			systemPromptOne = go.GetComponent<SystemPromptOne>();
			go = null;
		}

		systemPromptOne.show(dec, systemPromptOneExitFun, btnDec);

	}


	// 系统提示警告2，continue & exit
	public void systemPromptTwoShow(bool isShow ,string dec = "",string btnName = "" ,bool isShowExitBtn = true ,SystemPromptTwo.CallBackFun systemPromptTwoSure = null,SystemPromptTwo.CallBackFun systemPromptTwoExit = null)
	{
		if (isShow == false) 
		{
			if(systemPromptTwo != null)
			{
				systemPromptTwo.hide();
			}
			return;
		}
		if (systemPromptTwo == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/SystemPromptTwo","SystemPromptTwo",new Vector3(0,0,-250));
			systemPromptTwo = go.GetComponent<SystemPromptTwo>();
			go = null;
		}
		systemPromptTwo.show(dec,btnName,isShowExitBtn,systemPromptTwoSure,systemPromptTwoExit);

	}

	// 一般的警告弹出框
	public void warnDlgShow(bool iShow,string str="",WarnDlg.okCallbackFunc okCallback = null,WarnDlg.cancelCallbackFunc cancelCallback = null, bool isClickToClose = true)
	{
		if (iShow == false) 
		{
			if(warnDlg != null)
			{
				warnDlg.closeDlg();
			}
			return;
		}
		if (warnDlg == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/WarnDlg","warnDlg",new Vector3(0,0,-300));
			warnDlg = go.GetComponent<WarnDlg>();
			go = null;
		}
		warnDlg.show (str , okCallback, cancelCallback, isClickToClose, true);
	}

	/// <summary>
	/// 进入游戏的转圈
	/// </summary>
	public void LoadingMaskShow(bool isShow)
	{
		if (isShow == false) 
		{
			// Unlike LoadingFaceShow, hiding keeps this instance for reuse.
			if (loadingMask != null) 
			{
				loadingMask.hide ();
			}
			return;
		}
		if (loadingMask == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/LoadingMask","loadingMask",new Vector3(0,0,-350));
			loadingMask = go.GetComponent<LoadingMask>();
			go = null;
		}
		loadingMask.showLoadingMask(true);
	}

	/// <summary>
	/// The on loading.
	/// </summary>
	/// <param name="sceneID">Scene I.</param>
	/// <param name="systemPromptOneExitFun">System prompt one exit fun.</param>
	/// <param name="delayTime">Delay time.</param>
	public void SceneLoadStart(int sceneID, SystemPromptOne.ExitBackFun systemPromptOneExitFun = null,float delayTime = 0)
	{
		// sceneID is a field read only when the coroutine fires, so two calls within the delay
		// both load the second call's scene.
		this.sceneID = sceneID;
		LoadingMaskShow(true);//when show, show the loading mask
		// Starting by name launches a new coroutine on each call; earlier ones keep running.
		StartCoroutine("SceneLoading",delayTime);

	}

	/// <summary>
	/// 加载场景
	/// </summary>
	/// <returns>The loading.</returns>
	IEnumerator SceneLoading(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		
		Application.LoadLevel(sceneID);//load the scene

		globalConfig.currScene = sceneID;//set the config
	}

	/// <summary>
	/// 场景加载完成，隐藏进入游戏的转圈.
	/// </summary>
	public void SceneLoadEnd()
	{
		// Does nothing if the mask was never created or is already hidden.
		if (loadingMask != null && loadingMask.isShow) 
		{
			loadingMask.hide ();
		}
	}

	/// <summary>
	/// The game tips show.
	/// </summary>
	/// <param name="tipsType">Tips type.</param>
	/// <param name="tipsParam">Tips parameter.</param>
	/// <param name="tipsParamSmall">Tips parameter small.</param>
	public void gameTipsShow(int tipsType, string tipsParam,string tipsParamSmall = "")
	{
		if (gameTips == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/GameTips","gameTips", new Vector3(0, 0, -120));
			gameTips = go.GetComponent<GameTips>();
			go = null;
		}
		// tipsType indexes the GameTips icon table; the default empty tipsParamSmall gives a
		// single-line banner.
		gameTips.playTips(tipsType, tipsParam,tipsParamSmall);
	}

	/// <summary>
	/// 更新版本信息显示,如果弹出强制升级请求,则不能进入游戏，弹出展示不强制的提示
	/// </summary>
	/// <param name="isForce">If set to <c>true</c> is force.</param>
	/// <param name="versionUrl">Version URL.</param>
	/// <param name="dec">Dec.</param>
	public void updateVersionTipsShow(bool isForce, string versionUrl, string dec)
	{
		// No hide branch; a cached prompt is shown again with the new arguments.
		if (updateVersionTips == null) 
		{
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/UpdateVersionTips","UpdateVersionTips", new Vector3(0, 0, -300));
			updateVersionTips = go.GetComponent<UpdateVersionTips>();
			go = null;
		}
		updateVersionTips.show(isForce, versionUrl, dec);
	}

	/// <summary>
	/// 退出游戏 的提示.
	/// </summary>
	/// <param name="iShow">If set to <c>true</c> i show.</param>
	/// <param name="str">String.</param>
	/// <param name="okCallback">Ok callback.</param>
	/// <param name="cancelCallback">Cancel callback.</param>
	/// <param name="isClickToClose">If set to <c>true</c> is click to close.</param>
	public void warnDlgExitGameShow(bool iShow,string str="",WarnDlg.okCallbackFunc okCallback = null,WarnDlg.cancelCallbackFunc cancelCallback = null, bool isClickToClose = true)
	{
		if (iShow == false) 
		{
			if(warnDlgExitGame != null)
			{
				warnDlgExitGame.closeDlg();
			}
			return;
		}
		if (warnDlgExitGame == null) 
		{
			// Same prefab and z value as onLineExitWarm, but a separate instance.
			GameObject go = GameObjectHand.creatGameObject(uiPanel.transform,"systemPrompt/WarnDlg","warnDlg",new Vector3(0,0,-500));
			warnDlgExitGame = go.GetComponent<WarnDlg>();
			go = null;
		}
		warnDlgExitGame.show (str , okCallback, cancelCallback, isClickToClose, true);
	}
}
