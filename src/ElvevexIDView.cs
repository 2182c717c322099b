/*
 * Popup showing the player's nick, level and money, with buttons to log in with or register an
 * account through NativeInterface. show must be called first: it stores the GlobalConfig and
 * sender, fills the labels from selfData and logs a statistics event. Each button plays the menu
 * sound, hides the popup and logs its own event.
 */
using UnityEngine;
using elvevex;
using data;

public class ElvevexIDView : MonoBehaviour {

	public UILabel label_name;
	public UILabel label_level;
	public UILabel label_totalMoney;
	public UIImageButton btn_haveElvevexID;
	public UIImageButton btn_registElvevexID;
	public GameObject header;

	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private UserData userData;
	private GameObject msgSender;
	private GetAtlasUIManager getAtlasUIManager;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void show(GlobalConfig globalConfig, GameObject msgSender){
		NGUITools.SetActive(gameObject, true);
		this.globalConfig = globalConfig;
		soundManager = globalConfig.soundManager;
		userData = globalConfig.selfData;
		// Looked up by type name on the GlobalConfig's object; showData relies on it for the head
		// image.
		getAtlasUIManager = (GetAtlasUIManager)globalConfig.GetComponent("GetAtlasUIManager");
		this.msgSender = msgSender;
		showData(userData);
		globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_BOYAAID_SHOWFACE);
	}
	
	void showData(UserData userData){
		label_name.text = userData.nick;
		// Until isXmlComplete is set, the title table is not read and a loading text is shown;
		// level 3 gives "L v3  " followed by that level's title.
		label_level.text = globalConfig.isXmlComplete ? "L v" + userData.level + "  " + globalConfig.xmlconfig.getTitleByID(userData.level).TITLE : "Loading... ...";
		label_totalMoney.text = NumberHand.getNumberStr(userData.money);
		getAtlasUIManager.getHead(userData, header);
	}
	
	void onClose()
	{
		soundManager.PlaySound ( soundManager.menu.clip, 0.6f );
		NGUITools.SetActive(gameObject, false);
		globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_BOYAAID_CLOSEFACE);
	}
	
	void onHaveElvevexID()
	{
		soundManager.PlaySound ( soundManager.menu.clip, 0.6f );
		NativeInterface.LoginElvevexIDHView ("0", "", "", "");
		NGUITools.SetActive(gameObject, false);
		globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_BOYAAID_HAVEBOYAAID);
	}
	
	void onRegistElvevexID()
	{
		soundManager.PlaySound ( soundManager.menu.clip, 0.6f );
		NativeInterface.RegistElvevexIDHView();
		NGUITools.SetActive(gameObject, false);
		globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_BOYAAID_REGISTBOYAAID);
	}
}
