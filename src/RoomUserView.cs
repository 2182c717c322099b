/*
 * Shows one seat at a game table: the player's name, title, medal, level, chips, avatar and a
 * per-turn countdown ring. setUserInfo fills the seat from a PlayerData, or from a placeholder
 * "waiting" player when given null. setLeftTime starts an iTween value tween that calls setContext
 * on each tick and itweenEnd when it finishes. setContext moves the label, fill amounts and
 * pointer, and in the last six seconds starts a red flash and a looping sound. itweenEnd stops the
 * flash, the sound and the tween, and resets the frame background.
 */
using UnityEngine;
using data;

public class RoomUserView : MonoBehaviour
{
    public UILabel userNameLabel;

    /// <summary>
    /// Name label position as laid out in the scene, saved in Awake so setUserInfo can restore it
    /// after moving the label for the placeholder name.
    /// </summary>
    private Vector3 namePos;
    public UILabel userLevelLabel;
    public UILabel userTotalChipsLabel;
    public UILabel userHitBLeftTLabel;
    public UILabel pointName;

    public UISprite medalSp;

    public UISprite userHitBLeftTBgSpr;
    public UISprite userColorSpr;
    public UISprite userStepPoint;
    public GameObject userChipsSign;
    public UIPhoto frameSpr;
    public UISprite frameBgCircle;
    public UISprite countDownRedSpr;
    public UISprite userHitBLeftTSpr;

    public RoomChatUInfoView roomChatUInfoView;
    [SerializeField, HideInInspector]
    public RoomLookInfoView roomLookInfoView;

    private bool isSelf = false;
    /// <summary>
    /// Full countdown length in seconds, kept from setLeftTime so setContext can turn the remaining
    /// tenths into a fraction.
    /// </summary>
    private float maxTime;
    private PlayerData playerData = null;

    /// <summary>
    /// Set once the last-seconds warning has started, so the looping sound and the flash start only
    /// once per countdown.
    /// </summary>
    private bool isPlaySoundEffect = false;
    /// <summary>
    /// Current fade direction of the red flash; colorChange flips it on each call.
    /// </summary>
    private bool isChange = false;
    
    enum FRAME_BG 
    {
        COUNT_DOWN = 0,
        NO_PERSON,
        NORMAL,
    }

    // Use this for initialization
    void Awake()
	{
		// Hides all countdown pieces and shows the empty-seat look until setUserInfo or
		// setLeftTime is called.
		NGUITools.SetActive(this.userHitBLeftTLabel.gameObject, false);
        NGUITools.SetActive(this.userHitBLeftTBgSpr.gameObject, false);
        NGUITools.SetActive(this.userColorSpr.gameObject, false);
        NGUITools.SetActive(this.userHitBLeftTSpr.gameObject, false);
        showFrameBg(RoomUserView.FRAME_BG.NO_PERSON);
        if (this.countDownRedSpr != null)
        {
            NGUITools.SetActive(this.countDownRedSpr.gameObject, false);
        }
        userNameLabel.text = "等待对手···";
        // Read after the placeholder text is set, but only the label's position is stored.
        namePos = this.userNameLabel.transform.localPosition;
        userLevelLabel.text = string.Empty;
        userTotalChipsLabel.text = string.Empty;
        pointName.text = string.Empty;
        this.medalSp.gameObject.SetActive(false);
    }
    void Start()
    {
        if (this.countDownRedSpr != null) {
            UIRoot uir = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (uir != null) {
                // Converts screen pixels into UIRoot units, so the red overlay covers the whole
                // screen. Example: activeHeight 640 on a 1280x720 screen gives scale 0.889, height
                // 640 and width ceil(1137.8) = 1138, each then multiplied by
                // UISmartCamera.CameraRatio.
                float scale = (float)uir.activeHeight / Screen.height;
                int contendHeight = Mathf.CeilToInt(Screen.height * scale);
                int contendWidth = Mathf.CeilToInt(Screen.width * scale);
                this.countDownRedSpr.transform.localScale = new Vector3(contendWidth * UISmartCamera.CameraRatio, contendHeight * UISmartCamera.CameraRatio, -2);
            }
        }
    }

    // Update is called once per frame
    void Update()
	{
	
	}

    public void setUserInfo(PlayerData info, bool dropOff = false)
    {
        // A null player becomes a placeholder with the waiting name and Device -1, so the checks
        // below show the empty-seat frame.
        if (info == null) {
            DebugUtils.Log("--------->setUserInfo info==null");
            info = new PlayerData();
            info.SetData (new System.Collections.Generic.Dictionary<string, object> ());
            info.Name = "等待对手···";
            info.Sex = 0;
            info.Device = -1;
        }
        DebugUtils.Log("--------->setUserInfo info.Name=" + info.Name);

        this.playerData = info;
        this.isSelf = (info.Mid == GameConfig.selfPlayerData.Mid);
        this.userNameLabel.text = info.Name;
        // The placeholder is detected by its text. It moves the label down 25 units and blanks the
        // title and chips.
        bool isShortLabel = this.userNameLabel.text == "等待对手···";
        if (isShortLabel) {
            Vector3 shortNamePost = namePos;
            shortNamePost.y -= 25;
            this.userNameLabel.transform.localPosition = shortNamePost;
        } else {
            this.userNameLabel.transform.localPosition = namePos;
        }

        //新段位的名称计算（暂时显示为段位）
        this.pointName.text = isShortLabel ? string.Empty :
            AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(info.Exp, info.Point);
        this.medalSp.gameObject.SetActive (false);
        // CurTaskMedal 0 means no medal. Otherwise the number picks a sprite named "award_medal_"
        // plus the number.
        if (playerData != null && playerData.CurTaskMedal != 0) {
            this.medalSp.gameObject.SetActive (true);
            medalSp.spriteName = "award_medal_" + playerData.CurTaskMedal;
            medalSp.MakePixelPerfect ();
        }

        // Level 0 or below shows nothing, and level 5 shows "Lv.5".
        this.userLevelLabel.text = string.Empty + (info.Level > 0 ? ("Lv." + info.Level) : string.Empty);
        this.userTotalChipsLabel.text = info.Money >= 0 && !isShortLabel ? info.Money.ToString() : string.Empty;
         
        if (playerData == null || playerData.Device == -1) {
            showFrameBg(RoomUserView.FRAME_BG.NO_PERSON);
        } else {
            showFrameBg(RoomUserView.FRAME_BG.NORMAL);
        }
          
        //设置头像
        if(info.Mid <= 0) {
            this.frameSpr.SetPhoto(OutResourse.Instance.DefNoPlayerIcon);
        }else if (dropOff)
        {
            if (info.Sex == 1)
            {
                this.frameSpr.SetPhoto(OutResourse.Instance.DefLineOffIcon_Male);
            }
            else
            {
                this.frameSpr.SetPhoto(OutResourse.Instance.DefLineOffIcon_Female);
            }
        }
        else
        {
            this.frameSpr.SetPlayer(playerData);
        }

        NGUITools.SetActive(this.userChipsSign.gameObject, !(info.Mid == 0));
    }

    /// <summary>
    /// 设置让我的光球图片
    /// </summary>
    /// <param name="color">1:小光球，2:大光球,8:职业选手</param>
    public void setColorSpr(int color)
    {
        NGUITools.SetActive(this.userColorSpr.gameObject, true);
        if(color == 1)
        {
            this.userColorSpr.spriteName = "roomUISmallBallStand";
        }
        else if (color == 2)
        {
            this.userColorSpr.spriteName = "roomUIBigBallStand";
        }
        else
        {
            if(color != 8)
            {
                NGUITools.SetActive(this.userColorSpr.gameObject, false);
            }
        }
    }

    public void setLeftTime(int seconds, int maxSeconds)
    {
        // Clears any countdown that is still running before a new one starts. A negative argument
        // only hides the countdown pieces.
        itweenEnd();
        if (seconds < 0 || maxSeconds < 0)
        {
            NGUITools.SetActive(this.userHitBLeftTLabel.gameObject, false);
            NGUITools.SetActive(this.userHitBLeftTBgSpr.gameObject, false);
            NGUITools.SetActive(this.userHitBLeftTSpr.gameObject, false);
            return;
        }

        this.maxTime = maxSeconds;
        // The tween counts down in tenths of a second. Example: maxSeconds 20 and seconds 5 give
        // time 15, so the value runs from 150 to 0 over 15 seconds.
        float time = maxSeconds - seconds;

        this.userHitBLeftTSpr.color = Color.green;
        // iTween calls these callbacks by name on this GameObject: showFrameBg at the start,
        // setContext on each update, and itweenEnd at the end.
        iTween.ValueTo(gameObject, iTween.Hash("from", time * 10, "to", 0
            , "time", time, "onstart", "showFrameBg", "onstartparams", FRAME_BG.COUNT_DOWN
            , "onupdate", "setContext", "oncomplete", "itweenEnd"));
        NGUITools.SetActive(this.userHitBLeftTLabel.gameObject, true);
        NGUITools.SetActive(this.userHitBLeftTBgSpr.gameObject, true);
        NGUITools.SetActive(this.userHitBLeftTSpr.gameObject, true);
        userHitBLeftTLabel.text = time.ToString ();
    }

    /// <summary>
    /// Public and also used as the tween's oncomplete callback. It stops the looping sound,
    /// broadcasts the online-countdown event with 0, and clears the sound flag so the next
    /// countdown can warn again.
    /// </summary>
    public void itweenEnd()
    {
        isChange = false;
        if (this.countDownRedSpr != null) {
            NGUITools.SetActive(this.countDownRedSpr.gameObject, false);
        }
        RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.COUNT_DOWN,
            new SoundPlayData() { playOrStop = 0 });
        GameConfig.isShowOnlineCountDown = true;
        RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_TABLE_ONLINE_COUNT_DOWN,0);
        iTween.Stop(gameObject);
        isPlaySoundEffect = false;
        if (playerData == null || playerData.Device == -1)
        {
            showFrameBg(RoomUserView.FRAME_BG.NO_PERSON);
        }
        else
        {
            showFrameBg(RoomUserView.FRAME_BG.NORMAL);
        }
    }

    /// <summary>
    /// Drops the widget references and passes the teardown on to the child chat and info views.
    /// </summary>
    public void gameDestroy()
    {
        this.userNameLabel = null;
        this.userLevelLabel = null;
        this.userTotalChipsLabel = null;
        this.userHitBLeftTLabel = null;
        this.userHitBLeftTBgSpr = null;
        this.userColorSpr = null;
        this.userStepPoint = null;
        this.pointName = null;
        this.medalSp = null;
        this.frameSpr = null;
        this.userHitBLeftTSpr = null;
        this.countDownRedSpr = null;

        if (this.roomChatUInfoView != null)
        {
            this.roomChatUInfoView.gameDestroy();
        }
        this.roomChatUInfoView = null;

        if (this.roomLookInfoView != null)
        {
            this.roomLookInfoView.gameDestroy();
        }
        this.roomLookInfoView = null;
    }

    void onLookInfoEvent()
    {
        SoundEffect.PlayBtnEffect();
        // For an opponent seat the panel opens only when GameConfig.rivalPlayerData is set. The
        // seat's own player is always allowed.
        if (!this.isSelf && GameConfig.rivalPlayerData == null) {
            return;
        }
        if (this.roomLookInfoView == null)
        {
            // The first tap loads the info panel prefab under this seat, left of your own seat or
            // right of an opponent's. A later tap calls gameDestroy on the existing panel.
            GameObject r2 = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object>(GameConfig.ROOMLOOKINFO_UI_URL, true);
            if (r2 != null)
            {
                r2.transform.parent = base.transform;
                r2.transform.localPosition = this.isSelf ? new Vector3(-58, -34, -1) : new Vector3(98, -34, -1);
                r2.transform.localScale = Vector3.one;
                r2.transform.name = "InfoPanel";
                this.roomLookInfoView = r2.GetComponent<RoomLookInfoView>();
                this.roomLookInfoView.show(this.playerData);
            }
            else 
            {
                return;
            }
        }
        else
        {
            this.roomLookInfoView.gameDestroy();
        }
    }

    private void showFrameBg(RoomUserView.FRAME_BG kind)
    {
        // Only COUNT_DOWN shows the progress circle and the pointer. NO_PERSON and NORMAL both
        // hide them.
        if (kind == RoomUserView.FRAME_BG.COUNT_DOWN)
        {
            this.frameBgCircle.gameObject.SetActive(true);
            this.userStepPoint.gameObject.SetActive(true);
        }
        else if (kind == RoomUserView.FRAME_BG.NO_PERSON)
        {
            this.frameBgCircle.gameObject.SetActive(false);
            this.userStepPoint.gameObject.SetActive(false);
        }
        else if (kind == RoomUserView.FRAME_BG.NORMAL)
        {
            this.frameBgCircle.gameObject.SetActive(false);
            this.userStepPoint.gameObject.SetActive(false);
        }
    }

    private void setContext(int value)
    {
        float time = value / 10.0f;
        // Value 60 is six seconds left. The warning runs only when GameConfig.curTurn is 1.
        if (value <= 60 && !isPlaySoundEffect && GameConfig.curTurn == 1)
        {
            this.colorChange();
            if (this.countDownRedSpr != null)
            {
                NGUITools.SetActive(this.countDownRedSpr.gameObject, true);
            }
            isPlaySoundEffect = true;
            RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.COUNT_DOWN,
                new SoundPlayData() { isLoop = 1, playOrStop = 1});
        }
        // Integer division shows whole seconds, so 59 to 50 all show "5".
        this.userHitBLeftTLabel.text = (value / 10) + string.Empty;
        // Fraction of the full turn still left. With maxTime 20 and value 60 it is 0.3, so both
        // fills are 0.3 and the pointer turns by -360 × 0.7 = -252 degrees.
        float per = value / 10.0f / this.maxTime;
        this.setStepPoint(1 - per);
        this.userHitBLeftTSpr.fillAmount = per;
        this.frameBgCircle.fillAmount = per;
    }

    private void colorChange() {
        if (this.countDownRedSpr == null) {
            return;
        }
        isChange = !isChange;
        // Fades the overlay over 0.6 seconds and then calls colorChange again on finish, so the
        // alpha keeps swinging between 0 and 1.
        TweenAlpha ta = TweenAlpha.Begin(this.countDownRedSpr.gameObject, 0.6f, isChange ? 1 : 0);
        ta.to = isChange ? 0 : 1;
        ta.eventReceiver = this.gameObject;
        ta.callWhenFinished = "colorChange";
    }

    private void setStepPoint(float perNum)
    {
        // The pointer goes clockwise (negative z) in proportion to the elapsed fraction, a full
        // turn at 1.
        float rotValue = -360 * perNum;
        Quaternion rot = Quaternion.identity;
        rot.eulerAngles = new Vector3(0, 0, rotValue);
        this.userStepPoint.transform.rotation = rot;
    }
}
