/*
 * Renders one purchase-history row from a BuyRecordData. When a pay-success event reaches the row,
 * it credits the record's chips and marks the row paid. show caches the shared services and the
 * record, fills the labels and picks which status marker is visible. getPaySuccess later reuses
 * that cached record and config, so show must run first.
 */
using UnityEngine;
using events;

public class BuyRecordItemView : MonoBehaviour {
	public GameObject remedyOrderBtn;
	public GameObject buySuccess;
	
	public UISprite bgSprite;
	public UILabel shopNameLabel;
	public UILabel shopDecLabel;
	public UILabel timeLabel;
    
	
	private BuyRecordData buyRecordData;
	private SoundManager soundManager;
	private CallWebServer callWebServer;
	private PublishUISetting publishUISetting;
	private GlobalConfig globalConfig;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show(int id, BuyRecordData buyRecordData ,SoundManager soundManager, CallWebServer callWebServer,PublishUISetting publishUISetting, GlobalConfig globalConfig)
	{
		this.buyRecordData = buyRecordData;
		this.soundManager = soundManager;
		this.callWebServer = callWebServer;
		this.publishUISetting = publishUISetting;
		this.globalConfig = globalConfig;
		
		shopNameLabel.text = buyRecordData.GETNAME;
		shopDecLabel.text = buyRecordData.DESC;
		timeLabel.text = buyRecordData.TIMEDATASTR;
		
		Color color = Color.black;
		// Rows alternate background opacity by index: even ids such as 0 get 0.7 alpha and odd ids
		// such as 1 get 0.58.
		color.a = id%2==0?0.7f:0.58f;
		bgSprite.color = color;
		
		// Status 1 shows the remedy button and status 2 the success mark; any other status hides
		// both.
		NGUITools.SetActive(remedyOrderBtn, buyRecordData.STATUS == 1);
		NGUITools.SetActive(buySuccess, buyRecordData.STATUS == 2);
	}
	
	
	public void onRemedyOrder()
	{
	}
	
	private void getPaySuccess() {
		// The handler detaches itself before crediting, so it acts once per subscription.
		ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
		globalConfig.selfData.money += buyRecordData.PCHIPS;
		LoginEventDispatcher.Instance().refreshSelfMoney(globalConfig.selfData.money);
		globalConfig.publishUISetting.gameTipsShow (13, LangConfig.getStringWithParam(115,new object[]{ buyRecordData.PCHIPS}), string.Empty);
		soundManager.PlaySound(soundManager.getMoney.clip,0.6f);
		
		// Setting status to 2 makes the toggles below hide the remedy button and show the success
		// mark, the same state show gives a status-2 record.
		buyRecordData.STATUS = 2;
		
		NGUITools.SetActive(remedyOrderBtn, buyRecordData.STATUS == 1);
		NGUITools.SetActive(buySuccess, buyRecordData.STATUS == 2);
	}
	
	void OnDestroy() {
		ProcessEventDispatcher.Instance().getPaySuccessMsg -= new ProcessEventDispatcher.GetPaySuccessMsg(getPaySuccess);
	}
}
