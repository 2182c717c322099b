/*
 * Builds and holds the room screen for the current game type. initFace first loads the shared
 * public panel, then creates the room view that matches GameConfig.gamePlace.PlaceType and calls
 * its initFace. That view, kept in roomBaseGameView, receives a per-frame onUpDate from Update.
 * getPubView hands it back cast to its concrete type for callers that need public view members
 * such as the power bar. gameDestroy tears the view down and clears both references, so a later
 * initFace starts from scratch.
 */
using UnityEngine;

public class UIControl : MonoBehaviour
{
    [HideInInspector]
	public RoomBaseGameView roomBaseGameView;

	[HideInInspector]
	public GameObject publicGO;

	// The table's cue and the room view's power bar, for the tutorial tips.
	public BilliardCueControl billiardCue
	{
		// Looks up the TableControl in the scene on every read rather than caching it.
		get { return ((TableControl)FindObjectOfType(typeof(TableControl))).billiardCue; }
	}

	public UISlider powbar
	{
		// Goes through getPubView, so it depends on a room view having been created for the
		// current game type.
		get { return getPubView.powbar; }
	}

	// The older client's game modes (game/NewHandGame.2.cs, FreeShotGame, SingleGameExample,
	// PrivateRoomGame) drive these parts of their room screen.
	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject levelAim;
	public UILabel TimeTxt;
	public UILabel cueLabel;
	public UIImageButton lastStepBtn;
	public UILabel privateFace;
	public GameObject singleAccount;

	/// <summary>The tutorial (true) shows no level aim; a challenge level (false) does.</summary>
	public void setUIModel(bool isNewHand)
	{
		NGUITools.SetActive(levelAim, !isNewHand);
	}

	/// <summary>arr: won (1 or 0), time in ms, shots, stars.</summary>
	public void showSingleAccount(int[] arr)
	{
		singleAccount.GetComponent<SingleAccountView>().show(arr[0] == 1, arr[1], arr[2], arr[3]);
	}

	/// <summary>The private room's face, waiting for a rival, with the room's number.</summary>
	public void showPrivateFace(bool isShow, int roomIndex)
	{
		NGUITools.SetActive(privateFace.gameObject, isShow);
		// The room number text is written even when the face is being hidden.
		privateFace.text = roomIndex.ToString();
	}


	// Use this for initialization
	void Start ()
	{
        
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Until initFace has created a room view, there is nothing to tick.
		if (roomBaseGameView != null)
		{
			roomBaseGameView.onUpDate();
		}
	}
	

	public void initFace ()
	{
        GameType tempGameType =GameConfig.gamePlace.PlaceType;
        DebugUtils.Log("gameType =" + tempGameType, null);
		enterPublicModel ();


        // Money and Challenge share the online view. Each enter method builds its view only while
        // roomBaseGameView is still null, so the first match wins and a second initFace keeps the
        // existing view.
        if (tempGameType == GameType.Money || tempGameType == GameType.Challenge)
        {
            enterOnlineModel();
        }
        if (tempGameType == GameType.EarnChip)
        {
            enterEarnChipModel();
        }
        if (tempGameType == GameType.Practice)
        {
            enterSingleModel();
        }if(tempGameType == GameType.Guide)
		{
			enterNewhandModel();
		}
        if(tempGameType == GameType.Single){
			enterStandAloneModel();
			
		}if(tempGameType == GameType.Match){
			enterMatchModel();
		}

        roomBaseGameView.initFace();
    }
    

	public void uiControlInit()
	{
		roomBaseGameView.uiControlInit();
    }
    
    public RoomPublicView getPubView
	{
		get{
			GameType tempGameType =GameConfig.gamePlace.PlaceType;
			
			if(roomBaseGameView==null){
        		return null;
      		}
			
        	// Each branch mirrors initFace's choice of view. The as cast yields null if the stored
        	// view is not of the expected class, and an unlisted game type also gives null.
        	if (tempGameType == GameType.Money || tempGameType == GameType.Challenge)
        	{
            	return roomBaseGameView as RoomOnlineView;
        	}
			
			if (tempGameType == GameType.EarnChip)
        	{
            	return roomBaseGameView as RoomEarnChipView;
        	}
        	
			if (tempGameType == GameType.Practice)
        	{
            	return roomBaseGameView as RoomSingleView;
        	}
        	
			if (tempGameType == GameType.Guide)
        	{
            	return roomBaseGameView as RoomNewhandView;
        	}
			
			 if (tempGameType == GameType.Single)
        	{
            	return roomBaseGameView as RoomStandAloneView;
        	}	
			
			 if (tempGameType == GameType.Match)
        	{
            	return roomBaseGameView as RoomMatchView;
        	}
			
			return null;
		}
	}

    public void gameDestroy()
    {
        if (roomBaseGameView != null)
        {
            roomBaseGameView.gameDestroy();
         }
        // Nulling both fields makes getPubView return null and lets the next initFace create new
        // views.
        roomBaseGameView = null;
		publicGO = null;
    }
    #region //search person

	private void onEventMenu ()
	{
        getPubView.onEventMenu();
	}
	
	private void onShowMyGoods()
	{
		// true is passed straight to the public view's onShowMyGoods.
		getPubView.onShowMyGoods(true);
    }

	#endregion
    /**enter public panel */
	private void enterPublicModel() 
    {
		// The public panel is loaded from GameConfig.ROOMPUBLIC_UI_URL and reparented under this
		// object with zero local offset and unit scale; if loading returns null, nothing is
		// attached.
		publicGO = (GameObject)LoaderManager.Instance.GetResourse<Object>(GameConfig.ROOMPUBLIC_UI_URL, true);
		if (publicGO != null) 
		{
			publicGO.transform.parent = this.transform;
			publicGO.transform.localPosition = Vector3.zero;
			publicGO.transform.localScale = Vector3.one;
			publicGO.transform.name = "PublicPanel";
		}
	}
    /**enter online model*/
    private void enterOnlineModel()
    {
        if (roomBaseGameView == null)
        {
            roomBaseGameView = UIManager.Instance.CreateUI<RoomOnlineView>(GameConfig.ROOMONLINE_UI_URL, this.transform, false, UIManager.UILayer.LayerBaseUI, false);
        }
    }

    /**enter earn chip model*/
    private void enterEarnChipModel()
    {
        if (roomBaseGameView == null)
        {
            roomBaseGameView = UIManager.Instance.CreateUI<RoomEarnChipView>(GameConfig.ROOMEARNCHIP_UI_URL, this.transform, false, UIManager.UILayer.LayerBaseUI, false);
        }
    }
    /**enter single model 练习场*/
    private void enterSingleModel()
    {
        if (roomBaseGameView == null)
        {
            roomBaseGameView = UIManager.Instance.CreateUI<RoomSingleView>(GameConfig.ROOMSINGLE_UI_URL, this.transform, false, UIManager.UILayer.LayerBaseUI, false);
        }
    }
    /**enter newhand model*/
    private void enterNewhandModel()
    {
        if (roomBaseGameView == null)
        {
			// The tutorial view is put on the window layer, whereas the other modes use the base
			// UI layer.
			roomBaseGameView = UIManager.Instance.CreateUI<RoomNewhandView>(GameConfig.ROOMNEWHAND_UI_URL, this.transform, false, UIManager.UILayer.LayerWindow, false);
        }
	}
    /**enter StandAlone model*/
    private void enterStandAloneModel()
    {
        if (roomBaseGameView == null)
        {
            roomBaseGameView = UIManager.Instance.CreateUI<RoomStandAloneView>(GameConfig.ROOMSTANDALONE_UI_URL, this.transform, false, UIManager.UILayer.LayerBaseUI, false);
        }
    }
	
	/**enter Match model*/
    private void enterMatchModel()
    {
        if (roomBaseGameView == null)
        {
            roomBaseGameView = UIManager.Instance.CreateUI<RoomMatchView>(GameConfig.ROOMMATCH_UI_URL, this.transform, false, UIManager.UILayer.LayerBaseUI, false);
        }
    }

    public void EnterMatchGameView()
    {
        // The match game view goes into the shared UI container, and its reference is not kept
        // here.
        UIManager.Instance.CreateUI<MatchGameView>("matchGame/MatchGameView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerWindow, false);
    }

    private void hitballWaitingBackResultHint(){
        // Shows an error-style tip telling the player the network is slow and data is being sent,
        // with float.MaxValue passed as its duration.
        UIManager.ShowSystemTips("您网络有点慢，数据发送中，请稍候...", UIManager.SystemTipType.ErrorType, float.MaxValue);
	}
}
