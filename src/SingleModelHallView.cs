/*
 * Drives the single-player hall screen. After init caches services from the GlobalConfig,
 * judgeWitchSceneShow uses the static SingleModeConfig.currentSingleScene to choose between the
 * step view and the level-choice panel, and button handlers switch between the two. Tutorial and
 * free-shot handlers make sure step and level records exist in the SingleModeManager hash tables,
 * mark them as played, save the cache and start a scene load. Step buttons check level and star
 * thresholds before opening the level panel. The scene value is shared static state, and handlers
 * write it so the hall reopens in the matching view.
 */
using System.Collections;
using UnityEngine;
using data;
using events;

public class SingleModelHallView : MonoBehaviour
{
	//游戏流程按钮
	public UIImageButton singleBtn;
	//走马灯容器
	public SingleHorseRaceLamp singleLamp;
	//步骤本体
	public UISlicedSprite uiSliceSprite;
	//普通关卡本体
	private GameObject moduleContainer;
	//信息发送者
	private GameObject msgSender;
	//普通关卡显示
	private CoreLevelContentView coreLevelView;
	//步骤容器
	public CoreStepContentView coreStepView;
	//配置参数
	private GlobalConfig globalConfig;
	//图片加载器
	private GetAtlasUIManager getAtlasUIManager;
	//用户信息界面
	private PlayerInfoView playerInfoView;
	//帮助界面
	private HelpView helpView;
	//音效管理
	private SoundManager soundManager;
	//UI 发布管理
	private PublishUISetting publishUISetting;
	//php 数据传送器
	private CallWebServer callWebServer;
	//自己的数据
	private UserData myData;
	//单人流程管理器
	private data.SingleModeManager singleModeManager;
	//------------------初始化----------------

	private void Awake ()
	{
	}

	void Start()
	{
	}	

	//刷新

	private void Update()
	{
		// Runs every frame, so the marquee's show is called continuously while this hall is
		// active.
		singleLamp.show();
	}

	private void OnDestroy()
	{
	}
	//初始化状态
	public void initState()
	{
	}

	/// <summary>
	/// Must run before judgeWitchSceneShow or any handler, because soundManager, publishUISetting
	/// and singleModeManager are only cached here.
	/// </summary>
	public void init(GlobalConfig globalConfig, GameObject moduleContainer, GameObject msgSender)
	{
		singleBtn.isUnClick = true;
		NGUITools.SetActive(this.gameObject, true);
		this.globalConfig = globalConfig;
		//注册本体
		this.moduleContainer = moduleContainer;
		//注册信息发送者
		this.msgSender = msgSender;
		//获取声音管理者
		this.soundManager = globalConfig.soundManager;
		this.publishUISetting = globalConfig.publishUISetting;
		//获取图片加载器
		getAtlasUIManager = globalConfig.GetComponent<GetAtlasUIManager>();
		//获取单人模式管理者
		singleModeManager = globalConfig.singleModeManager;
		// The step view stays inactive until judgeWitchSceneShow activates it for scenes 0 and 2,
		// so only that method decides which view appears.
		NGUITools.SetActive(this.coreStepView.gameObject,false);
	}

	//根据数据判断显示哪个界面
	public void judgeWitchSceneShow()
	{
		// Scene 2 is written when a tutorial or free-shot game is launched, so coming back from
		// such a game reopens the step view, the same as scene 0. Scenes 1 and 3 reopen level
		// choice.
		switch (data.SingleModeConfig.currentSingleScene)
		{
			case 0:
			case 2:
				// showStepFace calls coreStepView.show but never activates its object, so the
				// object is activated here first.
				NGUITools.SetActive(this.coreStepView.gameObject,true);				
				showStepFace();
				break;
			case 1:
			case 3:
				showLevelChoisePanel();
				break;

			default:
				judgeWitchSceneShow();
				break;
		}

	}

	public void hide()
	{
		// The whole hierarchy is deactivated first so it disappears at once, because Destroy only
		// takes effect at the end of the frame.
		this.gameObject.SetActiveRecursively(false);
		Object.Destroy(this.gameObject);
	}

	//--回退到登陆界面
	private void onGoBackLoginPanelClick()
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// The back button goes up one level: from any other scene back to the step view, and from
		// the step view out to login panel 0.
		if (data.SingleModeConfig.currentSingleScene != 0)
		{
			showStepFace();
			data.SingleModeConfig.currentSingleScene = 0;
		}
		else
		{
			LoginEventDispatcher.Instance().swichGoToPanel(0);
		}
	}
	//--开启用户信息界面
	private void OnPlayerInfo()
	{
		// Without a network the player info panel is not opened, and tip type 12 with text 46 is
		// shown instead.
		if (!globalConfig.isNetWork)
		{
			globalConfig.publishUISetting.gameTipsShow(12, LangConfig.getString(46));
			return;
		}
		// Created on first use under the module container at z -1, then reused on later clicks.
		if (playerInfoView == null)
		{
			GameObject tmp = GameObjectHand.creatGameObject(moduleContainer.transform, "playerInfo/PlayerInfoView", "PlayerInfoView", new Vector3(0, 0, -1));
			playerInfoView = tmp.GetComponent<PlayerInfoView>();
		}
		playerInfoView.onUserInfoButton();
	}
	//--开启帮助界面
	private void OnHelpBtn()
	{
		// Created on first use like the player info view, then only shown again on later clicks.
		if (helpView == null)
		{
			GameObject tmp = GameObjectHand.creatGameObject(moduleContainer.transform, "help/helpView", "helpView", new Vector3(0, 0, -1));
			helpView = tmp.GetComponent<HelpView>();
			tmp = null;
		}
		helpView.show();
	}

	//新手教程
	private void onNewHandButton()
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// Selects the tutorial game model and room level 5, starts loading scene 2 and sets
		// currentSingleScene to 2 so the hall reopens on the step view afterwards.
		globalConfig.curGameModel = game.NewHandGame.GAME_MODEL;
		globalConfig.curGoInRoomLevel = 5;
		publishUISetting.SceneLoadStart(2);
		SingleModeConfig.currentSingleScene = 2;

		StepData stepData=null;
		// Step 1 is created with defaults and stored when it is absent, so the tutorial unlocks
		// the first step even on an empty cache.
		if(singleModeManager.stepDataHash.ContainsKey(1))
		{
			stepData = (StepData)singleModeManager.stepDataHash[1];
		}else
		{
			stepData = new StepData();
			stepData.setFaultData(1,0,1, (int)EnumManager.ENABLE_STATE.T_ENABLE,0, 0);
			singleModeManager.stepDataHash[1] = stepData;
		}
		// min 1 records one finished level, which showStepFace and onWillOpenButton compare
		// against leastMin.
		stepData.min = 1;
		data.LevelData levelData = null;
		// Level records are keyed "step_level", so "1_1" is level 1 of step 1.
		if (singleModeManager.levelDataHash.ContainsKey("1_1"))
		{
			levelData = (data.LevelData)singleModeManager.levelDataHash["1_1"];
		}
		else
		{
			levelData = new data.LevelData();
			levelData.item = levelData.id = 1;
			levelData.open = (int)EnumManager.ENABLE_STATE.T_ENABLE;
			singleModeManager.levelDataHash["1_1"] = levelData;
		}
		// The tutorial level is stored with the full three stars.
		levelData.starNum = 3;
		
		// Persists the changed step and level tables.
		globalConfig.singleModeManager.setCacheData();

	}
	//练枪教程
	private void onFreeShotButton(int id)
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// Same flow as onNewHandButton, but with room level 6 and the step id that
		// onWillOpenButton passes in.
		globalConfig.curGameModel = game.FreeShotGame.GAME_MODEL;
		globalConfig.curGoInRoomLevel = 6;
		publishUISetting.SceneLoadStart(2);
		SingleModeConfig.currentSingleScene = 2;


		StepData stepData=null;
		if (singleModeManager.stepDataHash.ContainsKey(id))
		{
			stepData = (StepData)singleModeManager.stepDataHash[id];
		}
		else
		{
			stepData = new StepData();
			stepData.setFaultData(1, 0, 1, (int)EnumManager.ENABLE_STATE.T_ENABLE, 0, 0);
			singleModeManager.stepDataHash[id] = stepData;
		}
		stepData.min = 1;

		data.LevelData levelData = null;
		// For id 4 the key is "4_1", and a newly created record gets item 3 and id 1.
		if (singleModeManager.levelDataHash.ContainsKey(id + "_1"))
		{
			levelData = (data.LevelData)singleModeManager.levelDataHash[id + "_1"];
		}
		else
		{
			levelData = new data.LevelData();
			levelData.item = 3;
			levelData.id = 1;
			levelData.open = (int)EnumManager.ENABLE_STATE.T_ENABLE;
			singleModeManager.levelDataHash[id + "_1"] = levelData;
		}
		levelData.starNum = 3;

		globalConfig.singleModeManager.setCacheData();


		
	}
	//计时赛
	private void onTimeGameButton()
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// Item 3 selects the timed-race branch before the level panel opens.
		SingleModeConfig.currentItem = 3;
		showLevelChoisePanel();
	}

	//--跳到关卡选择界面
	private void showLevelChoisePanel()
	{
		// Hides the step background and the step view. The level content is created once as a
		// child of this hall and reused after that.
		NGUITools.SetActive(this.uiSliceSprite.gameObject,false);
		coreStepView.hide();
		if (coreLevelView == null)
		{
			GameObject tmp = GameObjectHand.creatGameObject(this.transform, "singleModelHall/CoreLevelContent", "CoreLevelContent", new Vector3(0, 0, 0));
			coreLevelView = tmp.GetComponent<CoreLevelContentView>();
			tmp = null;
		}
		coreLevelView.show(globalConfig);
	}

	//--显示步骤界面
	private void showStepFace()
	{		
		NGUITools.SetActive(this.uiSliceSprite.gameObject,true);
		// Before the view is shown, each step that has reached its rule's leastMin opens the next
		// step, provided the player's level is at least the rule level or the next step already
		// has progress. Example: step 1 has min 3, its rule has leastMin 3 and level 2, and the
		// player is level 5, so step 2 gets open = T_ENABLE.
		NoSortHashTable stepDataHash = singleModeManager.stepDataHash;
		NoSortHashTable levelItemHash = singleModeManager.levelItemHash;
		//刷新数据
		int i = 0;
		int num = stepDataHash.Count;
		StepData stepData = null;
		StepData nextStepData = null;
		StepRuleData stepRuleData =null;
		// Starts at key 1 and stops before key Count, so with keys 1 to 5 it visits steps 1 to 4,
		// and each of them can open its successor.
		for (i = 1; i < num; i++)
		{

			stepData=(StepData)stepDataHash[i];
			// refreshStepData runs before the threshold test, so min is compared in its refreshed
			// state.
			globalConfig.singleModeManager.refreshStepData(stepData);
			stepRuleData=(StepRuleData)levelItemHash[i];
			if (stepData.min>=stepRuleData.leastMin&&stepDataHash.ContainsKey(i+1))
			{
				nextStepData=(StepData)stepDataHash[i+1];
				if ((globalConfig.selfData!=null&& stepRuleData.level<= globalConfig.selfData.level)||nextStepData.min>0)
					nextStepData.open= (int)EnumManager.ENABLE_STATE.T_ENABLE;
			}
		}

		// Any open level panel is hidden after the step view has been shown.
		coreStepView.show(globalConfig,coreStepView.gameObject);
		
		if (coreLevelView != null)
			coreLevelView.hide();
	}

	//--点击步骤按钮开启关卡界面
	private void onWillOpenButton(GameObject go)
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		SingleModeConfig.currentSingleScene = 1;
		bool levelLimit=false;
		bool leadLimit=false;
		string name=go.transform.name;
		// Button names carry the step number after an underscore, so a name like "step_3" gives
		// item 3. A name without '_' makes the index throw.
		int item=System.Convert.ToInt32(name.Split('_')[1]);
		SingleModeConfig.currentItem = item;

		StepData bfStepData=null;
		StepData currentStepData=null;

		if(singleModeManager.stepDataHash.ContainsKey (item))
		{
			currentStepData = (StepData)singleModeManager.stepDataHash [item];
			// A step whose max equals T_ENABLE is launched directly as a free-shot game instead of
			// opening its levels.
			if(currentStepData.max==(int)EnumManager.ENABLE_STATE.T_ENABLE)
			{
				this.onFreeShotButton(item);
				return;
			}
			if(globalConfig.selfData!=null)
				leadLimit= currentStepData.level<= globalConfig.selfData.level;

			// levelLimit holds when the previous step or this step has reached its leastMin. Step
			// 1 has no predecessor, so it passes both gates.
			if (singleModeManager.stepDataHash.ContainsKey(item-1))
			{
				bfStepData=(StepData)singleModeManager.stepDataHash[item-1];
				levelLimit=bfStepData.min>=bfStepData.leastMin || currentStepData.min>=currentStepData.leastMin;
			}else if(item==1)
			{
				levelLimit=leadLimit=true;
			}
		}
		// By operator precedence this reads as ((leadLimit or the previous step has progress) and
		// levelLimit) or the step is already open.
		if ((leadLimit||(bfStepData!=null&&bfStepData.min>0))&& levelLimit ||currentStepData.open==(int)EnumManager.ENABLE_STATE.T_ENABLE)
		{ 
			showLevelChoisePanel();
		}else
		{
			// When player data exists and the level gate failed, tip 119 shows the required level.
			// Otherwise tip 117 shows the required leastMin. Both branches play the fail sound.
			if(globalConfig.selfData!=null&&!leadLimit)
			{
				globalConfig.publishUISetting.gameTipsShow(4,LangConfig.getStringWithParam(119,currentStepData.level));
			}else
			{
				globalConfig.publishUISetting.gameTipsShow(4,LangConfig.getStringWithParam(117,currentStepData.leastMin));
			}
			globalConfig.soundManager.PlaySound(globalConfig.soundManager.taskFail.clip, 0.6f);
		}

		
	}
	//音乐开关
	private void onSingleBgMusic(bool isChecked)
	{
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// A checked toggle means music off: the music flag is cleared and the login background
		// music is stopped. Unchecked turns it back on and plays it.
		if(isChecked)
		{
			soundManager.setIsPlayMusic(false);
			soundManager.PlayBgMusic(soundManager.bgMusic_2_Login,false);
		}else
		{
			soundManager.setIsPlayMusic(true);
			soundManager.isPlayMusic = true;
			soundManager.PlayBgMusic(soundManager.bgMusic_2_Login,true);
		}
	}
	//同步数据到PHP
	private void OnSynchro()
	{
		// Shows a prompt, serialises single-mode progress, looks up the WebServer object once and
		// caches its CallWebServer, then sends the data under the player's mid.
		globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(53));
		string phpData=globalConfig.singleModeManager.getPhpData();
		if(callWebServer==null)
			callWebServer=GameObject.Find("WebServer").GetComponent<CallWebServer>();
		callWebServer.sendSingleModeData(globalConfig.selfData.mid.ToString(),phpData);
	}

}
