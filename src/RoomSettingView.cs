/*
 * In-room menu that slides in from the left. show stores the panel used as the settings dialog's
 * parent, hides the sign and the recharge button, and tweens the menu item from x -600 to 0 in 0.2
 * s, revealing the sign when the tween ends. disappear reverses the slide in 0.1 s and destroys
 * the view when that tween finishes; the back-to-hall and settings buttons both end with it.
 * setModel decides whether the back button can be pressed.
 */
using UnityEngine;
using data;
using room.model;

public class RoomSettingView : MonoBehaviour
{
	public GameObject item;// 设置View
	public GameObject backBtn;
	public GameObject settingBtn;
	public GameObject rechargeBtn;
	public UISprite btnSign;
	public UILabel backBtnLabel;
	private GameObject uiPanel;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void show(GameObject uiPanel)
	{
		this.uiPanel = uiPanel;
		NGUITools.SetActive(btnSign.gameObject, false);
		UIButton.setIsEnabled(rechargeBtn,false);
		NGUITools.SetActive(rechargeBtn, false);

		item.transform.localPosition = new Vector3(-600, 0, -2);
		TweenPosition tween = TweenPosition.Begin(item, 0.2F, new Vector3(0, 0, -2));
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "showBtnSign";
	}

	public void disappear()
	{
		DebugUtils.Log("disappear");
		NGUITools.SetActive(btnSign.gameObject, false);
		TweenPosition tween = TweenPosition.Begin(item, 0.1F, new Vector3(-600, 0, -2));
		tween.eventReceiver = gameObject;
		// gameDestroy runs only after the slide-out has finished, so the object is not destroyed
		// in the middle of the tween.
		tween.callWhenFinished = "gameDestroy";
	}
	
	public void setModel( bool isOnline )
	{
        DebugUtils.Log("--------------------------------------> isOnline=" + isOnline);

        // In the guide, leaving is blocked for new players or when courseFlag is not set;
        // everywhere else it is blocked only while online.
        if ( GameConfig.gamePlace.PlaceType == GameType.Guide)
        {
            if ( AppController.Instance.Player.IsNewer || !AppController.Instance.Player.courseFlag) 
            {
                UIButton.setIsEnabled(backBtn,false);
                // The grey label mirrors the disabled state, and white mirrors the enabled one.
                backBtnLabel.color = Color.gray;
            }
            else {
                UIButton.setIsEnabled(backBtn,true);
                backBtnLabel.color = Color.white;
            }
		}else
        {
            UIButton.setIsEnabled(backBtn, !isOnline);
            backBtnLabel.color = (isOnline ? Color.gray : Color.white);
		}
	}
	
	public void gameDestroy()
	{
		item = null;
		Destroy (gameObject);
	}
	
	private void onSettingBackHall ()
	{
		SoundEffect.PlayBtnEffect();
		BackHallAutoEnterData backData = new BackHallAutoEnterData();
		// A place type of Single, or a raw value of 0, returns to the stand-alone group list;
		// every other type uses the data filled in by setNormalData.
		if (GameConfig.gamePlace.PlaceType == GameType.Single || (int)GameConfig.gamePlace.PlaceType == 0)
		{
			backData.autoEnter = BACK_TO_HALL_ENTER.STAND_ALONE_GROUP;
			RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, backData);
		}
		else
		{
			backData.setNormalData();
			RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, backData);
		}

		disappear();
	}
	
	private void onSettingRecharge()
	{
		SoundEffect.PlayBtnEffect();
	}
	
	// 设置
	private void onSettingSet()
	{
		DebugUtils.Log("onSettingSet");
		SoundEffect.PlayBtnEffect();

		// The dialog is parented to the panel saved by show, so show must have run before this
		// button is used.
		RoomSettingItemView settingitemView = UIManager.Instance.CreateUI<RoomSettingItemView>(GameConfig.ROOM_SETTING_UI_URL, uiPanel.transform, true, UIManager.UILayer.LayerDialog, true);
		settingitemView.SetContext();
		
		// The menu slides out while the new settings dialog stays open.
		disappear();		
	}
	
	// 这里是为了解决按钮闪动问题	
	private void showBtnSign()
	{
		NGUITools.SetActive(btnSign.gameObject, true);
	}
}
