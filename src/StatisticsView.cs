/*
 * Drives a two-tab statistics screen, with one tab for the economic view and one for win/loss.
 * showEconomicGam must be called first: it stores globalConfig and soundManager, which the tab
 * handlers and the back button use later. Each tab child is built from a Resources prefab the
 * first time it is needed and reused after that. Switching tabs marks the chosen button with
 * isUnClick, slides the zhibiao marker under it and hides the other view. The back button destroys
 * the whole screen and then unloads unused assets.
 */
using UnityEngine;

using data;

public class StatisticsView : MonoBehaviour {
	public GameObject zhibiao;
	public UIImageButton economicGamBtn;
	public UIImageButton winAndLoseBtn;

	private GlobalConfig globalConfig;
	private SoundManager soundManager;

	private EconomicGamView economicGamView;
	private WinAndLoseView winAndLoseView;

	void Awake(){
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void showEconomicGam(GlobalConfig globalConfig){
		this.globalConfig = globalConfig;
		this.soundManager = globalConfig.soundManager;
		StatisticsManager sm = globalConfig.statisticsManager;
		// Until the XML config has loaded, the title shows "loading...". Otherwise it is "L v"
		// plus the level, two spaces, and the title text for that level.
		sm.levelTitle = globalConfig.isXmlComplete == true ? "L v"+globalConfig.selfData.level+"  "+globalConfig.xmlconfig.getTitleByID(globalConfig.selfData.level).TITLE:"loading...";


		this.economicGamBtn.isUnClick = true;
		this.winAndLoseBtn.isUnClick = false;

		// Moves the marker over 0.2 seconds to the selected button's x position, keeping its own y
		// and z.
		TweenPosition.Begin(zhibiao,0.2f,new Vector3(economicGamBtn.gameObject.transform.localPosition.x,zhibiao.transform.localPosition.y,zhibiao.transform.localPosition.z));

		if(this.economicGamView == null){
			// The child is created at z = -1 under this object so that it draws in front of the
			// panel.
			GameObject go = GameObjectHand.creatGameObject(gameObject.transform,"statistics/EconomicGam","EconomicGam",new Vector3(0,0,-1f));
			economicGamView = go.GetComponent<EconomicGamView>();
			go = null;
		}
		this.economicGamView.show(globalConfig);
	}

	/// <summary>
	/// Uses soundManager and globalConfig, so showEconomicGam must have run first.
	/// </summary>
	public void OnEconomicGanActivate(){
		this.economicGamBtn.isUnClick = true;
		this.winAndLoseBtn.isUnClick = false;
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		TweenPosition.Begin(zhibiao,0.2f,new Vector3(economicGamBtn.gameObject.transform.localPosition.x,zhibiao.transform.localPosition.y,zhibiao.transform.localPosition.z));

		if(this.economicGamView == null){
			GameObject go = GameObjectHand.creatGameObject(gameObject.transform,"statistics/EconomicGam","EconomicGam",new Vector3(0,0,-1f));
			economicGamView = go.GetComponent<EconomicGamView>();
			go = null;
		}
		this.economicGamView.show(globalConfig);

		if(this.winAndLoseView != null){
			winAndLoseView.hide();
		}


	}

	public void OnWinAndLoseActivate(){
		this.economicGamBtn.isUnClick = false;
		this.winAndLoseBtn.isUnClick = true;
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		TweenPosition.Begin(zhibiao,0.2f,new Vector3(winAndLoseBtn.gameObject.transform.localPosition.x,zhibiao.transform.localPosition.y,zhibiao.transform.localPosition.z));

		if(this.winAndLoseView == null){
			GameObject go = GameObjectHand.creatGameObject(gameObject.transform,"statistics/WinAndLose","WinAndLose",new Vector3(0,0,-1f));
			winAndLoseView = go.GetComponent<WinAndLoseView>();
			go = null;
		}
		winAndLoseView.show(globalConfig);

		if(this.economicGamView != null){
			this.economicGamView.hide();
		}

	}

	/// <summary>
	/// Clearing globalConfig before Destroy drops this screen's reference to the shared config.
	/// UnloadUnusedAssets then frees the prefabs that were loaded for the tabs.
	/// </summary>
	public void OnStatisticsBackBtn(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		globalConfig = null;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}
