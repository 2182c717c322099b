/*
 * Sits between the game and the table's cue. Most public methods pass straight through to
 * billiardCue. The rest choose which pocket bag sprites show, skin the cue, manage the lower-left
 * star view and the desk view, and turn the cue's shot callback into a room-wide hit event.
 * setTableGolfBag uses deskView, which initFace creates when it is not already assigned.
 * setBallList and gameDestroy pair up to add and remove the shot subscription.
 */
using UnityEngine;

public class TableControl : MonoBehaviour
{
    public BilliardCueControl billiardCue;
    public DeskView deskView;

	public GameObject pubGolfBag;
	public GameObject selfGolfBag;
	public GameObject rivalGolfBag;
	
    // 复位定位区 - 白球可复位的区域
    public GameObject whiteResetArea;
    // 复位主动放置 - 手拿时白球可复位的整个区域
    public GameObject wholeWhiteArea;
    // 主动提示Icon 
    public GameObject handPutIcon;
	// 自由提示Icon
	public GameObject freePutIcon;
    // 进球后医复位白球对击球区域的遮盖区域
    public GameObject whiteBallClickArea;

	private RoomStarView roomStarView;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void initFace ()
	{
		initDeskView ();
	}
	
	public void tableInit()
	{
		billiardCue.initBilliardsCue();
		// A count of zero makes showStar tear down any existing star view rather than show one.
		showStar(0,0);// show star
		
        setTableGolfBag();
        // true selects the local player's cue image rather than the rival's.
        refreshCue(true);
    }

	public void showBilliardCue (bool isShow,bool isAnim=false)
	{
		
        // Returns early when the cue is already in the requested state, so repeated calls do not
        // replay show or hide; isAnim only matters when showing.
        if (billiardCue.isShow == isShow)
            return;
        if (isShow) {
			billiardCue.show(true,isAnim);
        } else
        {
			billiardCue.hide();
        }
    }
	
	public void showAimLine(bool show)
	{
		billiardCue.isShowLine(show);
	}

	public void setBilliardCuePos (Vector3 vec)
	{
		billiardCue.setPos (vec);
	}
	
	/// <summary>
	/// 设置球杆击球的距离
	/// </summary>
	/// <param name="sendZ">Send z.</param>
	/// <param name="lastLocZ">Last loc z.</param>
	public void setCueSendZ(float sendZ, float lastLocZ) {
		billiardCue.sendZ = sendZ;
		billiardCue.lastLocZ = lastLocZ;
	}
	//白球击打瞬间，向击打报告数据，在下一帧在击打所以才有了这个队列
	public void getReadToHit(math.Number3D whiteHit, math.Number3D whiteRHit){
		billiardCue.getReadToHit(whiteHit, whiteRHit);
	}
    public void setBallList(BallView[] list)
    {
		billiardCue.ballList = list;
		// Subscribes hitBall once, however often a game restarts; gameDestroy removes it.
		billiardCue.shotBallCall -= hitBall;
		billiardCue.shotBallCall += hitBall;
    }
	
	public void cueShotBall(float power){
		// The online countdown flag is cleared before the shot is passed on to the cue.
		GameConfig.isShowOnlineCountDown=false;
		billiardCue.shotBall (power);
		
	}

	public void getMouseMoveData(float f){
		billiardCue.getMouseMoveData (f);
	}
	public void getMouseMoveEnd(){
		billiardCue.itweenEnd ();
	}
	/// <summary>
	/// 白球复位之后拿起白球，缩回本杆
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	public void MovingWhiteResetCue(bool show){
		billiardCue.MovingWhiteResetCue (show);
	}
	
	public void dealWithReconnect(){
		// 处理断线重连显示球杆的情况
		billiardCue.show (true, false);
	}
	
	//球袋引用
	public void setTableGolfBag()
	{
		// A nonzero target ball means each side has its own ball group, so the two per-player bags
		// show and the shared one hides; in each case the desk sprite is switched to match.
		if(GameConfig.myTargetBall != 0)
		{
			NGUITools.SetActive(selfGolfBag, true);
			NGUITools.SetActive(rivalGolfBag, true);
			NGUITools.SetActive(pubGolfBag, false);

			deskView.setTableGolfBagSpr(DeskView.GOLF_BAG.self_rival);

		}
		else
		{
			NGUITools.SetActive(selfGolfBag, false);
			NGUITools.SetActive(rivalGolfBag, false);
			
			// With no target ball, the shared bag shows only once pocketBalls holds at least one
			// entry; otherwise no bag shows at all.
			if(GameConfig.pocketBalls.Count > 0)
			{
				NGUITools.SetActive(pubGolfBag, true);
			
				deskView.setTableGolfBagSpr(DeskView.GOLF_BAG.pub);
			}
			else
			{
				NGUITools.SetActive(pubGolfBag, false);
			
				deskView.setTableGolfBagSpr(DeskView.GOLF_BAG.none);
				
			}
		}
	}

	public void refreshCue(bool isSelf)
    {
        UISprite bollGan = this.billiardCue.M_boll_gan.GetComponent<UISprite>();
        // Single games keep the cue's current sprite; other modes pick the self or rival cue. When
        // no atlas is found for the image name, the sprite is left as it was, though the name is
        // still logged.
        if (GameConfig.gamePlace.PlaceType != GameType.Single)
        {
            CueGoodsOwned tempCue =isSelf ? GameConfig.curSelfCue : GameConfig.curRivalCue;
			
			UIAtlas cueAtlas = OutResourse.Instance.GetCueSpriteByName(tempCue.cueImageName);
			if(cueAtlas != null)
			{
				bollGan.atlas = cueAtlas;
				bollGan.spriteName = tempCue.cueImageName;
				bollGan.MakePixelPerfect();
			}

            DebugUtils.Log("refreshCue cueImageName=" + tempCue.cueImageName, null);
        }
    }
	
	public void gameDestroy ()
	{
		billiardCue.shotBallCall -= hitBall;
    }
    
    // 显示左下角球数和洞方向
	public void showStar(int numID,int holeID)
	{
		if(numID > 0){
			// The star view is built lazily under this object from the room/RoomStar resource on
			// the first positive count and reused afterwards.
			if (roomStarView==null) { 
				GameObject gobj = GameObjectHand.creatGameObject(gameObject.transform, "room/RoomStar", "RoomStar");
				roomStarView = gobj.GetComponent<RoomStarView>();
				gobj = null;
			}
		
			roomStarView.show(numID,holeID);
		}else{
			if (roomStarView!=null) {
				roomStarView.gameDestroy ();
			}
			// Clearing the reference makes the next positive count build a fresh view.
			roomStarView = null;
			
			
		}
	}
	
	/** show desk*/
	private void initDeskView()
	{
		// The desk is created only when none is assigned; show runs on every call with the current
		// game place.
		if (deskView == null)
	    {
            deskView = UIManager.Instance.CreateView<DeskView>(GameConfig.TABLE_DESK_UI_URL, this.transform, UIManager.UILayer.LayerBaseUI, "desk");
	    }
        deskView.show(GameConfig.gamePlace);
        
    }
    
    // 直接回调发送击球事件
    private void hitBall(math.Number3D forceVec, math.Number3D hitPointVec)
    {
        // Reached through the cue's shotBallCall, this rebroadcasts the force and hit-point
        // vectors as EVENT_TABLE_TO_GAME_HITBALL for the game side to handle.
        data.RoomManager.ShareInstance.Message.Boardcast<math.Number3D, math.Number3D>(GameConfig.EVENT_TABLE_TO_GAME_HITBALL, forceVec, hitPointVec);
    }
}
