/*
 * Shows a leaderboard panel with two groups of lists, all-rank and qinTai, each with three
 * columns, plus a pinned row for the local player. showface shows a waiting prompt and selects the
 * qinTai group; when rankBackCompleteMsg fires, show opens the panel on the win-rate column. The
 * group buttons set RankConfig.RANK_ITEM before the column handlers add it to a column constant,
 * and showData sends the sum to one of six loaders. Each loader fills pooled RankItemView rows
 * from a RankManager table. Rows are created once and afterwards only hidden or shown.
 */
using UnityEngine;
using System.Collections;
using data;
using events;

public class RankView : MonoBehaviour {

	public UIImageButton allRankBtn;
	public UIImageButton qinTaiRankBtn;
	public UICheckbox levelCheckbox;
	public UICheckbox moneyCheckbox;
	public UICheckbox winRateCheckbox;
	public UISlicedSprite levelSS;
	public UISlicedSprite moneySS;
	public UISlicedSprite winSS;
	public UISprite levelS;
	public UISprite moneyS;
	public UISprite winS;
	public GameObject container;
	public GameObject mySelfGO;
	public UIScrollBar uiScrollBar;
	public GameObject msgSender;
	public UILabel item_1;
	public UILabel item_2;
	public UILabel item_3;
	public UILabel tips;

	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private RankManager rankManager;
	private RankItemView rankItemSelfView;
	private SystemPromptOne systemOne;
	private StatisticsEventControl staEventControl;
	/// <summary>
	/// Pool of row views keyed 1..n, where n is the largest row count requested so far; createItem
	/// only adds missing keys in ascending order, so the keys stay contiguous and showData can walk
	/// them by index.
	/// </summary>
	private Hashtable itemHash = new Hashtable();
	private Vector3 oriPos;

	void Awake () {
		// The panel stays hidden until show runs on rankBackCompleteMsg.
		NGUITools.SetActive(this.gameObject, false);
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		soundManager = globalConfig.soundManager;
		rankManager = globalConfig.rankManager;
		staEventControl = globalConfig.staEventControl;
		rankItemSelfView = mySelfGO.GetComponent<RankItemView>();
		// This subscription is removed in onHide and again in OnDestroy, so no path leaves the
		// handler bound to a dead object.
		ProcessEventDispatcher.Instance().rankBackCompleteMsg += show;
	}

	void OnDestroy () {
		ProcessEventDispatcher.Instance().rankBackCompleteMsg -= show;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows the waiting prompt and selects the qinTai group (RANK_ITEM 3) before any data arrives,
	/// so the later show call adds 3 to the column constant.
	/// </summary>
	public void showface() {
		showSystemOneMsg();
		changeRankItem(2);
		staEventControl.setEventData(StatisticsEventConfig.EVENT_RANK_RANKBTN);
	}
	
	/// <summary>
	/// Opens the panel on the win-rate column of whichever group RANK_ITEM selects. The active
	/// column is the one whose checkbox is unchecked, with the other two checked, the same pattern
	/// the OnActivate handlers keep. Every isChecked write here is preceded by clearing
	/// isSendEvent.
	/// </summary>
	public void show () {
		globalConfig.publishUISetting.systemPromptOneShow(false);
		NGUITools.SetActive(this.gameObject, true);
		showData(RankConfig.CURRENT_ITEM_WINRATE+RankConfig.RANK_ITEM);
		levelCheckbox.isSendEvent = false;
		levelCheckbox.isChecked = true;
		moneyCheckbox.isSendEvent = false;
		moneyCheckbox.isChecked = true;
		winRateCheckbox.isSendEvent = false;
		winRateCheckbox.isChecked = false;
		checkArrow(RankConfig.CURRENT_ITEM_WINRATE+RankConfig.RANK_ITEM); 
	}
	
	public void onHide () {
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		NGUITools.SetActive(this.gameObject, false);
		// Runs before Destroy so show is not called while the object waits to be destroyed.
		ProcessEventDispatcher.Instance().rankBackCompleteMsg -= show;
		GameObject.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// The three OnActivate handlers share one shape: scroll to the top, play the menu sound, load
	/// this column for the current group, uncheck this column's box and check the other two where
	/// needed, then log a statistics event and move the header arrow.
	/// </summary>
	public void OnActivateLevel(bool state) {
		uiScrollBar.scrollValue = 0;
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		showData(RankConfig.CURRENT_ITEM_LEVEL+RankConfig.RANK_ITEM);
		if (levelCheckbox.isChecked) {
			levelCheckbox.isSendEvent = false;
			levelCheckbox.isChecked = false;
		}
		if (!moneyCheckbox.isChecked) {
			moneyCheckbox.isSendEvent = false;
			moneyCheckbox.isChecked = true;
		}
		if (!winRateCheckbox.isChecked) {
			winRateCheckbox.isSendEvent = false;
			winRateCheckbox.isChecked = true;
		}
		
		addStaEventData(StatisticsEventConfig.EVENT_RANK_CLEARTABLE_LEVEL,StatisticsEventConfig.EVENT_RANK_ALL_LEVEL);
		// checkArrow pairs ids 1 with 4, 2 with 5 and 3 with 6, so the column constant without
		// RANK_ITEM lights the same header as the sum whenever the two differ by 0 or 3.
		checkArrow(RankConfig.CURRENT_ITEM_LEVEL); 
	}

	public void OnActivateMoney(bool state) {
		uiScrollBar.scrollValue = 0;
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		showData(RankConfig.CURRENT_ITEM_MONEY+RankConfig.RANK_ITEM);
		if (!levelCheckbox.isChecked) {
			levelCheckbox.isSendEvent = false;
			levelCheckbox.isChecked = true;
		}
		if (moneyCheckbox.isChecked) {
			moneyCheckbox.isSendEvent = false;
			moneyCheckbox.isChecked = false;
		}
		if (!winRateCheckbox.isChecked) {
			winRateCheckbox.isSendEvent = false;
			winRateCheckbox.isChecked = true;
		}
		
		checkArrow(RankConfig.CURRENT_ITEM_MONEY);
		addStaEventData(StatisticsEventConfig.EVENT_RANK_CLEARTABLE_TIMES,StatisticsEventConfig.EVENT_RANK_ALL_MONEY);
	}

	public void OnActivateWinRate(bool state) {
		uiScrollBar.scrollValue = 0;
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		showData(RankConfig.CURRENT_ITEM_WINRATE+RankConfig.RANK_ITEM);
		if (!levelCheckbox.isChecked) {
			levelCheckbox.isSendEvent = false;
			levelCheckbox.isChecked = true;
		}
		if (!moneyCheckbox.isChecked) {
			moneyCheckbox.isSendEvent = false;
			moneyCheckbox.isChecked = true;
		}
		if (winRateCheckbox.isChecked) {
			winRateCheckbox.isSendEvent = false;
			winRateCheckbox.isChecked = false;
		}
		addStaEventData(StatisticsEventConfig.EVENT_RANK_CLEARTABLE_WMONEY,StatisticsEventConfig.EVENT_RANK_ALL_WINRATE);
		checkArrow(RankConfig.CURRENT_ITEM_WINRATE); 
	}
	
	/// <summary>
	/// Every pooled row is hidden first, so rows left over from a longer list stay hidden when a
	/// shorter one is loaded; the loader then shows only rows 1..count. An id outside 1 to 6 falls
	/// back to loadLevel.
	/// </summary>
	private void showData (int id) {
		NGUITools.SetActive(rankItemSelfView.gameObject, true);

		RankItemView tmpRankItemView;
		for (int i = 1; i <= itemHash.Count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, false);
		}
		
		// Cases 1 to 3 read the all-rank tables and 4 to 6 the qinTai tables; for a column
		// constant of 3, RANK_ITEM 0 reaches case 3 (loadWinRate) and RANK_ITEM 3 reaches case 6
		// (loadQTWinMoney).
		switch (id) {
		case 1:
			loadLevel();
			break;
		case 2:
			loadMoney();
			break;
		case 3:
			loadWinRate();
			break;
		case 4:
			loadQTLevel();
			break;
		case 5:
			loadQTTimes();
			break;
		case 6:
			loadQTWinMoney();
			break;
		default:
			loadLevel();
			break;
		}
	}

	/// <summary>
	/// Each loader follows the same steps: size the pool to the table, show row i with entry i of
	/// the table for i from 1 to Count, then build the local player's row from selfData and the
	/// self rank held by RankManager. The mode number passed to show matches the showData case that
	/// chose the loader.
	/// </summary>
	private void loadLevel () {
		
		NoSortHashTable levelHash = rankManager.hashtableLevel;
		int count = levelHash.Count;
		createItem(count);
		
		RankItemView tmpRankItemView;
		for (int i = 1; i <= count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, true);
			tmpRankItemView.show((RankItemLevelData)levelHash[i],1);
		}
		
		RankItemLevelData itemLevelData = new RankItemLevelData();
		UserData myUD = globalConfig.selfData;
		// The title is found in two steps: the experience value gives a title entry, and that
		// entry's ID is looked up again to read its TITLE text.
		itemLevelData.setLevelData(rankManager.rankSelfLevel
									,myUD.mid
									,myUD.money
									,myUD.nick
									,myUD.nick
									,1
									,globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID
									,globalConfig.xmlconfig.getTitleByID(globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID).TITLE
									,myUD.wintimes
									,myUD.losetimes
									,myUD.fleetimes
									,"");
		rankItemSelfView.show(itemLevelData,1);
	}
	
	private void loadMoney () {
		NoSortHashTable moneyHash = rankManager.hashtableMoney;
		int count = moneyHash.Count;
		createItem(count);
		
		RankItemView tmpRankItemView;
		for (int i = 1; i <= count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, true);
			tmpRankItemView.show((RankItemMoneyData)moneyHash[i],2);
		}
		
		RankItemMoneyData itemRankedMoneyData = new RankItemMoneyData();
		UserData myUD = globalConfig.selfData;
		itemRankedMoneyData.setMoneyData(rankManager.rankSelfMoney
										,myUD.mid
										,myUD.money
										,myUD.nick
										,myUD.nick
										,1
										,globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID
										,globalConfig.xmlconfig.getTitleByID(globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID).TITLE
										,myUD.wintimes
										,myUD.losetimes
										,myUD.fleetimes
										,"");
		rankItemSelfView.show(itemRankedMoneyData,  2);
	}
	
	private void loadWinRate () {
		NoSortHashTable winRateHash = rankManager.hashtableWinRate;
		int count = winRateHash.Count;
		
		createItem(count);
		
		RankItemView tmpRankItemView;
		for (int i = 1; i <= count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, true);
			tmpRankItemView.show((RankItemWinRateData)winRateHash[i],3);
		}

		RankItemWinRateData itemRankWinRateData = new RankItemWinRateData();
		UserData myUD = globalConfig.selfData;
		itemRankWinRateData.setWinRateData(rankManager.rankSelfWinRate
											,myUD.mid
											,myUD.money
											,myUD.nick
											,myUD.nick
											,1
											,globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID
											,globalConfig.xmlconfig.getTitleByID(globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID).TITLE
											,myUD.wintimes
											,myUD.losetimes
											,myUD.fleetimes
											,"");
		rankItemSelfView.show(itemRankWinRateData,3	);
	}


	private void loadQTLevel () {
		NoSortHashTable hashtable = rankManager.hashtableQTLevel;
		int count = hashtable.Count;
		createItem(count);
		
		RankItemView tmpRankItemView;
		for (int i = 1; i <= count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, true);
			tmpRankItemView.show((RankItemDailyQTlData)hashtable[i],4);
		}
		
		RankItemDailyQTlData itemLevelData = new RankItemDailyQTlData();
		UserData myUD = globalConfig.selfData;
		// The qinTai self rows take their amount from rankManager.selfClearTableWMoney rather than
		// the player's money, and pass selfClearTableTimes as the last argument.
		itemLevelData.setQTLevelData(rankManager.rankSelfQTLevel
									,myUD.mid
									,rankManager.selfClearTableWMoney
									,myUD.nick
									,myUD.nick
									,1
									,globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID
									,globalConfig.xmlconfig.getTitleByID(globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID).TITLE
									,"",
									rankManager.selfClearTableTimes);
		rankItemSelfView.show(itemLevelData,4);
	}
	
	
	private void loadQTTimes () {
		NoSortHashTable hashtable = rankManager.hashtableQTTimes;
		int count = hashtable.Count;
		createItem(count);
		
		RankItemView tmpRankItemView;
		for (int i = 1; i <= count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, true);
			tmpRankItemView.show((RankItemDailyQTData)hashtable[i],5);
		}
		
		RankItemDailyQTData itemLevelData = new RankItemDailyQTData();
		UserData myUD = globalConfig.selfData;
		itemLevelData.setQTTimesData(rankManager.rankSelfQTTimes
									 ,myUD.mid
									 ,rankManager.selfClearTableWMoney
									 ,myUD.nick
									 ,myUD.nick
									 ,1
									 ,globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID
									 ,globalConfig.xmlconfig.getTitleByID(globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID).TITLE
									 ,""
									 ,rankManager.selfClearTableTimes);
		rankItemSelfView.show(itemLevelData,5);
	}
	
	private void loadQTWinMoney () {
		NoSortHashTable hashtable = rankManager.hashtableQTWMoney;
		int count = hashtable.Count;
		createItem(count);
		
		RankItemView tmpRankItemView;
		for (int i = 1; i <= count; i++) {
			tmpRankItemView = (RankItemView)itemHash[i];
			NGUITools.SetActive(tmpRankItemView.gameObject, true);
			tmpRankItemView.show((RankItemDailyQTWData)hashtable[i],6);
		}
		
		RankItemDailyQTWData itemLevelData = new RankItemDailyQTWData();
		UserData myUD = globalConfig.selfData;
		itemLevelData.setQTWMoneyData(rankManager.rankSelfQTWMoney
										,myUD.mid
										,rankManager.selfClearTableWMoney
										,myUD.nick
										,myUD.nick
										,1
										,globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID
										,globalConfig.xmlconfig.getTitleByID(globalConfig.xmlconfig.getTitleByExp(myUD.exp).ID).TITLE
										,""
										,rankManager.selfClearTableTimes);
		rankItemSelfView.show(itemLevelData,6);
	}

	/// <summary>
	/// Makes sure rows 1..count exist, all hidden. A missing row is created from the hall/RankItem
	/// prefab under container and stacked 70 units below the previous one, row k at y = -70*(k-1),
	/// so row 3 sits at -140. Rows are never destroyed here, so the pool only grows.
	/// </summary>
	private void createItem(int count) {
		RankItemView rankItemTmp;
		GameObject gameObjectTmp;
		
		for (int i = 0; i < count; i++) {
			if (itemHash.ContainsKey(i+1)) {
				rankItemTmp = (RankItemView)itemHash[i+1];
				NGUITools.SetActive(rankItemTmp.gameObject, false);
			}
			else {
				gameObjectTmp = GameObjectHand.creatGameObject(container.transform,"hall/RankItem","RankItem"+(i+1));
				gameObjectTmp.transform.localPosition=new Vector3(0,-70*i,0);
				rankItemTmp = gameObjectTmp.GetComponent<RankItemView>();
				itemHash.Add(i+1,rankItemTmp);
				NGUITools.SetActive(rankItemTmp.gameObject, false);
			}
		}
	}

	private void showSystemOneMsg(float time=0.9f) {
		// Registers closeShowSystemPromptMsg as the prompt's exit callback, which hides the prompt
		// and destroys this panel.
		globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(94),new SystemPromptOne.ExitBackFun(closeShowSystemPromptMsg));
	}
	
	private void closeShowSystemPromptMsg() {
		globalConfig.publishUISetting.systemPromptOneShow(false);
		// Lets the owner drop its reference to this panel when the prompt is closed, then drops
		// the panel.
		msgSender.SendMessage("setRankViewNull");
		GameObject.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Resets all three headers to a hidden highlight and an arrow turned 180 degrees about x, then
	/// restores the chosen column's highlight and arrow; an id outside 1 to 6 leaves all three
	/// reset.
	/// </summary>
	private void checkArrow(int id) {
		levelSS.gameObject.active = false;
		moneySS.gameObject.active = false;
		winSS.gameObject.active = false;
		
		Vector3 posArrow = new Vector3(0, 0, 0);
		Vector3 negativeArrow = new Vector3(180, 0, 0);
		
		levelS.transform.eulerAngles = negativeArrow;
		moneyS.transform.eulerAngles = negativeArrow;
		winS.transform.eulerAngles = negativeArrow;
		
		switch (id) {
		case 1:
		case 4:
			levelSS.gameObject.active = true;
			levelS.transform.eulerAngles = posArrow;
			break;
		case 2:
		case 5:
			moneyS.transform.eulerAngles = posArrow;
			moneySS.gameObject.active = true;
			break;
		case 3:
		case 6:
			winS.transform.eulerAngles = posArrow;
			winSS.gameObject.active = true;
			break;
		}
	}
	
	/// <summary>
	/// changeRankItem must run before the column handler, because the handler adds RANK_ITEM to its
	/// column constant when it picks the list.
	/// </summary>
	private void onAllRankBtn() {
		changeRankItem(1);
		OnActivateLevel(true);
		staEventControl.setEventData(StatisticsEventConfig.EVENT_RANK_ALLRANK);
	}
	
	private void onQinTaiRankBtn () {
		changeRankItem(2);
		OnActivateWinRate(true);
		staEventControl.setEventData(StatisticsEventConfig.EVENT_RANK_CLEARTABLE);
	}
	
	private void OnSysData () {
		rankManager.isCallRankPhp = false;
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		LoginEventDispatcher.Instance().navToWindow(1);
	}


	/// <summary>
	/// Switches group: the selected group's button gets isUnClick true and the other false,
	/// RANK_ITEM becomes 0 for group 1 or 3 for group 2, and the column headers and tip text are
	/// swapped. Any other id is treated as 1.
	/// </summary>
	private void changeRankItem(int id) {
		switch (id) {
		case 1:
			qinTaiRankBtn.isUnClick = false;
			allRankBtn.isUnClick = true;
			RankConfig.RANK_ITEM = 0;
			item_1.text = LangConfig.getString(257);
			item_2.text = LangConfig.getString(260);
			item_3.text = LangConfig.getString(261);
			tips.text= LangConfig.getString(269);
			NGUITools.SetActive(tips.gameObject, true);
			break;
		case 2:
			qinTaiRankBtn.isUnClick = true;
			allRankBtn.isUnClick = false;
			RankConfig.RANK_ITEM = 3;
			item_1.text = LangConfig.getString(257);
			item_2.text = LangConfig.getString(258);
			item_3.text = LangConfig.getString(259);
			tips.text= LangConfig.getString(262);
			NGUITools.SetActive(tips.gameObject, true);
			break;
		default:
			changeRankItem(1);
			break;
		}
	}

	/// <summary>
	/// Sends id_three when the qinTai group is active and id for the all-rank group; any other
	/// RANK_ITEM value sends nothing.
	/// </summary>
	private void addStaEventData(int id_three,int id) {
		if (RankConfig.RANK_ITEM==3) {
			staEventControl.setEventData(id_three);
		}
		else if (RankConfig.RANK_ITEM==0) {
			staEventControl.setEventData(id);
		}
	}
}
