/*
 * Drives the login home page. init stores the shared config, web-call object and message target,
 * subscribes handlers to the login and process event dispatchers, and sets the starting state of
 * buttons, notice sign, award sign and music checkbox. Most button handlers play a click sound
 * and, when there is no network, open the login list with a tip. Otherwise they start a web call
 * behind a waiting prompt; the matching dispatcher event later closes the prompt and opens a panel
 * that is created on first use and then reused. setData fills the player header once user data
 * arrives, and hide or OnDestroy remove the dispatcher subscriptions.
 */
using System.Collections;
using UnityEngine;

public class HomepageView : MonoBehaviour
{
    public GameObject headSp;

    public GameObject platSpObj;

    public GameObject noticeHaveWaringSign;

    public GameObject surveysBtn;

    public GameObject netSign;

    public GameObject everydayAwardBtnObj;

    public GameObject everyAwardWaringSign;

    public GameObject btnAddication;

    public UISprite everyAwardBackground;

    public UISprite platSp;

    public UILabel nameTxt;

    public UILabel chipTxt;

    public UILabel levelTxt;

    public UILabel versionTxt;

    public UILabel noticeTxt;

    public UILabel changeUserTxt;

    public UICheckbox bgMusic;

    /// <summary>
    /// setData shows this when uiData.isShowTimeAward is set, and timeAwardBack restarts it with
    /// 7200 after a successful claim; hide and OnDestroy hide it.
    /// </summary>
    public OnLineRewardsLoginView onlineLoginView;

    public UIImageButton btnElvevexID;

    public UIImageButton btnChoiseLogin;

    public UIImageButton btnLoginElvevexID;

    public GameObject loginElvevexGO;

    public GameObject btnLoginAllKindsPlat;

    /// <summary>
    /// Parent for the ElvevexIDFace, everydayReward, Statistics and PlayerInfoView panels; the
    /// notice, survey and login-list panels are parented to this view instead, so destroying this
    /// view destroys them too.
    /// </summary>
    private GameObject moduleContainer;

    /// <summary>
    /// Receives hallManagerStart through SendMessage: true from onQuickPlay, false from
    /// onOnlineClick.
    /// </summary>
    private GameObject msgSender;

    private GetAtlasUIManager getAtlasUIManager;

    /// <summary>
    /// Set by setData. changeHead and changeName read it, and xmlLoadComplete does nothing while it
    /// is null.
    /// </summary>
    private data.UserData myData;

    private GlobalConfig globalConfig;

    private SoundManager soundManager;

    private PublishUISetting publishUISetting;

    private CallWebServer callWebServer;

    private StatisticsView statisticsView;

    private LoginPlatListView loginPlatListView;

    private NoticeView noticeView;

    private SurveysView surveysView;

    private EverydayRewordView everydayReword;

    private PlayerInfoView playerInfoView;

    private ElvevexIDView elvevexIDView;

    /// <summary>
    /// Set by loadingDelay and cleared by showGameTipsShow and xmlLoadComplete. The failure tip
    /// appears only when this is true and user data is still incomplete.
    /// </summary>
    private bool isShowError;

    private float TIME = 0.2f;

    private float moveY = 30f;

    private float baseY = -120f;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Must run before any other member, because every handler reads the fields assigned here.
    /// </summary>
    public void init(GlobalConfig globalConfig, CallWebServer callWebServer, GameObject moduleContainer, GameObject msgSender)
    {
        this.globalConfig = globalConfig;
        this.callWebServer = callWebServer;
        this.moduleContainer = moduleContainer;
        this.msgSender = msgSender;
        this.soundManager = globalConfig.soundManager;
        this.publishUISetting = globalConfig.publishUISetting;
        this.getAtlasUIManager = globalConfig.GetComponent<GetAtlasUIManager>();
        // Both buttons start clickable and the partner-login controls start in the state used when
        // elvevexIDUser is not 1; showElvevexIDAround may switch them once user data arrives.
        this.btnChoiseLogin.isUnClick = false;
        this.btnElvevexID.isUnClick = false;
        NGUITools.SetActive(this.btnLoginElvevexID.gameObject, false);
        NGUITools.SetActive(this.loginElvevexGO, true);
        NGUITools.SetActive(this.btnLoginAllKindsPlat, false);
        this.versionTxt.text = globalConfig.version;
        this.setLoginCheckNetSign(false);
        this.bgMusic.isSendEvent = false;
        // A checked box means music is off, which matches OnLoginBgMusic, where checked mutes.
        this.bgMusic.isChecked = !this.soundManager.isPlayMusic;
        // The warning sign stays visible while the current notice is unread.
        NGUITools.SetActive(this.noticeHaveWaringSign, !globalConfig.uiData.ReadNoticeId);
        // An everyAward of 1 means an award is waiting; any other value greys the button.
        this.onEverydayAwardSprite((globalConfig.statusData.everyAward != 1) ? false : true);
        // hide removes every subscription made here; registerIdCardComplete also removes its own
        // once it sees flag 1.
        events.LoginEventDispatcher.Instance().showNoticeMsg += new events.LoginEventDispatcher.ShowNoticMsg(this.showNoticeMsg);
        events.ProcessEventDispatcher.Instance().surveysLoadXMLComplete += new events.ProcessEventDispatcher.SurveysLoadXMLComplete(this.showSurveysMsg);
        events.ProcessEventDispatcher.Instance().surveysSendCompleteMsg += new events.ProcessEventDispatcher.SurveysSendComplete(this.sendSurveysComplete);
        events.ProcessEventDispatcher.Instance().phpCallEverydayAwardInfo += new events.ProcessEventDispatcher.PhpCallEverydayAwardInfo(this.phpCallEverydayAwardInfo);
        events.ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete += new events.ProcessEventDispatcher.PhpCallEverydayAwardComplete(this.phpCallEverydayAwardUpdate);
        events.ProcessEventDispatcher.Instance().xmlLoadCompleteMsg += new events.ProcessEventDispatcher.XmlLoadComplete(this.xmlLoadComplete);
        events.ProcessEventDispatcher.Instance().timeAwardBackMsg += new events.ProcessEventDispatcher.TimeAwardBackMsg(this.timeAwardBack);
        events.ProcessEventDispatcher.Instance().registerIdCardCompleteMsg += new events.ProcessEventDispatcher.RegisterIdCardCompleteMsg(this.registerIdCardComplete);
    }

    public void setLoginCheckNetSign(bool isShow)
    {
        // A request to show the sign is skipped once user data is complete, so a late timeout
        // cannot bring the sign back; a request to hide it always applies.
        if (isShow)
        {
            if (!globalConfig.isUserDataCompelte)
            {
                NGUITools.SetActive(this.netSign, isShow);
            }
        }
        else
        {
            NGUITools.SetActive(this.netSign, isShow);
        }
    }

    private void changeLoginAccount()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        this.chioseAccountLogin();
    }

    private void chioseAccountLogin()
    {
        // Works as a toggle: an open list closes, and otherwise the list is created once under
        // this view at y -282 and reused on later calls.
        if (this.loginPlatListView != null && this.loginPlatListView.isShow)
        {
            this.loginPlatListView.hide();
            return;
        }
        if (this.loginPlatListView == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(base.gameObject.transform, "login/LoginPlatList", "LoginPlatList", new Vector3(0f, -282f, -10f));
            this.loginPlatListView = gameObject.GetComponent<LoginPlatListView>();
        }
        this.loginPlatListView.show();
    }

    private void onGoAboutElvevexID()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        if (Debug.isDebugBuild)
        {
            Debug.Log("globalConfig.platid=" + this.globalConfig.platid + " globalConfig.elvevexIDUser=" + this.globalConfig.elvevexIDUser);
        }
        // Only platid 208 or 221 opens anything; any other platid gets tip string 270.
        if (this.globalConfig.platid == 208 || this.globalConfig.platid == 221)
        {
            // With network and elvevexIDUser 1 the native view opens; in every other case the
            // in-game ElvevexIDFace panel is shown instead.
            if (this.globalConfig.isNetWork && this.globalConfig.elvevexIDUser == 1)
            {
                // "0" opens the native view without account details; onLoginElvevex passes "1"
                // with the id, email and phone.
                NativeInterface.LoginElvevexIDHView("0", string.Empty, string.Empty, string.Empty);
            }
            else
            {
                this.showElvevexIDView();
            }
        }
        else
        {
            this.globalConfig.publishUISetting.gameTipsShow(4, LangConfig.getString(270), string.Empty);
        }
    }

    /// <summary>
    /// The panel is created once under moduleContainer and reused, and it is handed this view's
    /// GameObject.
    /// </summary>
    private void showElvevexIDView()
    {
        if (this.elvevexIDView == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(this.moduleContainer.transform, "login/ElvevexIDFace", "ElvevexIDFace", new Vector3(0f, 0f, -3f));
            this.elvevexIDView = gameObject.GetComponent<ElvevexIDView>();
        }
        this.elvevexIDView.show(this.globalConfig, base.gameObject);
    }

    public void closeShowElvevexIDView()
    {
    }

    private void onLoginElvevex()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        // Without network, or for a user whose elvevexIDUser is not 1, the partner-login controls
        // fall back to their initial layout.
        if (this.globalConfig.isNetWork && this.globalConfig.elvevexIDUser == 1)
        {
            NativeInterface.LoginElvevexIDHView("1", this.globalConfig.selfWhileData.boyaaid, this.globalConfig.selfWhileData.email, this.globalConfig.selfWhileData.phone);
        }
        else
        {
            NGUITools.SetActive(this.btnLoginElvevexID.gameObject, false);
            NGUITools.SetActive(this.loginElvevexGO, true);
            NGUITools.SetActive(this.btnLoginAllKindsPlat, false);
        }
    }

    /// <summary>
    /// Offline, it opens the login list with tip 46 instead of starting the hall, and it plays no
    /// click sound on that path.
    /// </summary>
    private void onQuickPlay()
    {
        if (!this.globalConfig.isNetWork)
        {
            this.chioseAccountLogin();
            this.publishUISetting.gameTipsShow(12, LangConfig.getString(46), string.Empty);
            return;
        }
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        this.msgSender.SendMessage("hallManagerStart", true);
    }

    /// <summary>
    /// Same offline fallback as onQuickPlay; online, it starts the hall with false instead of true.
    /// </summary>
    private void onOnlineClick()
    {
        if (!this.globalConfig.isNetWork)
        {
            this.chioseAccountLogin();
            this.publishUISetting.gameTipsShow(12, LangConfig.getString(46), string.Empty);
            return;
        }
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        if (this.globalConfig.isNetWork)
        {
            this.msgSender.SendMessage("hallManagerStart", false);
        }
    }

    /// <summary>
    /// Needs no network; it asks the login dispatcher to switch to panel 2.
    /// </summary>
    private void onStandaloneClick()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        events.LoginEventDispatcher.Instance().swichGoToPanel(2);
    }

    /// <summary>
    /// Shows waiting prompt 66 and requests award info. The reply arrives through
    /// phpCallEverydayAwardInfo, which closes the prompt.
    /// </summary>
    private void onEverydayAwardInfo()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        if (!this.globalConfig.isNetWork)
        {
            this.showLogin();
            return;
        }
        this.publishUISetting.systemPromptOneShow(true, LangConfig.getString(66), null, string.Empty);
        this.callWebServer.callGetEverydayAwardInfo();
    }

    /// <summary>
    /// With no award, the background is tinted to 0.3 on each colour channel and the warning sign
    /// is hidden. With an award, the background goes back to full white and the sign is shown.
    /// </summary>
    private void onEverydayAwardSprite(bool hasAward)
    {
        NGUITools.SetActive(this.everyAwardWaringSign, hasAward);
        this.everyAwardBackground.color = ((!hasAward) ? new Color(0.3f, 0.3f, 0.3f, 1f) : new Color(1f, 1f, 1f, 1f));
    }

    /// <summary>
    /// Handles the award-info reply: it creates the reward panel under moduleContainer on first
    /// use, shows the values and closes the prompt opened by onEverydayAwardInfo.
    /// </summary>
    public void phpCallEverydayAwardInfo(int times, int isrewards, int addMoney)
    {
        if (this.everydayReword == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(this.moduleContainer.transform, "hall/everydayReward", "everydayReward", new Vector3(0f, 0f, -1f));
            this.everydayReword = gameObject.GetComponent<EverydayRewordView>();
        }
        this.everydayReword.show(times, isrewards, addMoney);
        this.publishUISetting.systemPromptOneShow(false, string.Empty);
    }

    /// <summary>
    /// After a claim, it marks the award as taken in the shared status data, so later init and
    /// setData calls also grey the button, and it redraws the chip label from selfData.money.
    /// </summary>
    public void phpCallEverydayAwardUpdate(int times, int isrewards, int addMoney)
    {
        this.globalConfig.statusData.everyAward = 0;
        this.onEverydayAwardSprite(false);
        this.refreshMoney(this.globalConfig.selfData.money);
    }

    /// <summary>
    /// Has no network check; the panel is created once and reused.
    /// </summary>
    private void onStatistics()
    {
        if (this.statisticsView == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(this.moduleContainer.transform, "statistics/Statistics", "Statistics");
            this.statisticsView = gameObject.GetComponent<StatisticsView>();
        }
        this.statisticsView.showEconomicGam(this.globalConfig);
    }

    private void OnLoginBgMusic(bool isChecked)
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        // When checked, it turns music off and calls PlayBgMusic with false. When unchecked, it
        // turns music on and plays the login track with true.
        if (isChecked)
        {
            this.soundManager.setIsPlayMusic(false);
            this.soundManager.PlayBgMusic(this.soundManager.bgMusic_2_Login, false);
        }
        else
        {
            this.soundManager.setIsPlayMusic(true);
            this.soundManager.isPlayMusic = true;
            this.soundManager.PlayBgMusic(this.soundManager.bgMusic_2_Login, true);
        }
    }

    /// <summary>
    /// Shared offline fallback: it toggles the login list and shows tip 46. setData also passes it
    /// to onlineLoginView as the no-network callback.
    /// </summary>
    public void showLogin()
    {
        this.chioseAccountLogin();
        this.publishUISetting.gameTipsShow(12, LangConfig.getString(46), string.Empty);
    }

    private void OnNoticeMSG()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        if (!this.globalConfig.isNetWork)
        {
            this.showLogin();
            return;
        }
        // The notice is fetched only until noticeData reports isHadCallPhp. After that, the cached
        // data is shown directly, without a web call.
        if (this.globalConfig.noticeData == null || !this.globalConfig.noticeData.isHadCallPhp)
        {
            this.publishUISetting.systemPromptOneShow(true, LangConfig.getString(66), null, string.Empty);
            this.callWebServer.callNotice(this.globalConfig.selfData.mid.ToString());
        }
        else
        {
            this.showNoticeMsg(this.globalConfig.noticeData);
        }
    }

    /// <summary>
    /// Runs both as the showNoticeMsg dispatcher handler and as a direct call. Before toggling the
    /// panel, it closes any waiting prompt, records the notice id as read and refreshes the sign.
    /// </summary>
    private void showNoticeMsg(data.NoticeData noticeData)
    {
        this.publishUISetting.systemPromptOneShow(false, string.Empty);
        this.globalConfig.uiData.setReadNoticeId(true, noticeData.id);
        NGUITools.SetActive(this.noticeHaveWaringSign, !this.globalConfig.uiData.ReadNoticeId);
        // As with the login list, an open panel closes instead of reopening.
        if (this.noticeView != null && this.noticeView.isShow)
        {
            this.noticeView.hide();
            return;
        }
        if (this.noticeView == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(base.gameObject.transform, "login/Login_Notice_Panel", "Login_Notice_Panel", new Vector3(-970f, 0f, -100f));
            this.noticeView = gameObject.GetComponent<NoticeView>();
        }
        this.noticeView.show(noticeData, base.gameObject);
    }

    private void OnAntiAddiction()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        events.LoginEventDispatcher.Instance().navToAddiction();
    }

    private void OnSurveys()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        if (!this.globalConfig.isNetWork)
        {
            this.showLogin();
            return;
        }
        // The survey XML is loaded only once. While isSurveyXmlComplete is false, the load starts
        // behind a prompt and the surveysLoadXMLComplete event later calls showSurveysMsg.
        if (!this.globalConfig.isSurveyXmlComplete)
        {
            this.publishUISetting.systemPromptOneShow(true, LangConfig.getString(66), null, string.Empty);
            this.callWebServer.loadSurveysXML();
        }
        else
        {
            this.showSurveysMsg();
        }
    }

    private void showSurveysMsg()
    {
        this.publishUISetting.systemPromptOneShow(false, string.Empty);
        if (this.surveysView == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(base.gameObject.transform, "Surveys/Login_Surveys", "Login_Surveys", new Vector3(0f, 0f, -108f));
            this.surveysView = gameObject.GetComponent<SurveysView>();
        }
        this.surveysView.show(this.globalConfig.surveyXMLManager, this.globalConfig.soundManager, this.globalConfig, this.callWebServer);
    }

    /// <summary>
    /// Handles the send reply and relies on surveysView already created by showSurveysMsg. Flag 1
    /// clears hasSurveys and any other flag sets it. In both cases the button is hidden and 2000
    /// chips are added locally, so a label of 10000 becomes 12000.
    /// </summary>
    private void sendSurveysComplete(int flag)
    {
        this.globalConfig.uiData.hasSurveys = ((flag != 1) ? true : false);
        this.surveysView.sendSurveysComp(flag);
        NGUITools.SetActive(this.surveysBtn, false);
        this.globalConfig.selfData.money += 2000;
        this.chipTxt.text = NumberHand.getNumberStr(this.globalConfig.selfData.money);
    }

    /// <summary>
    /// Plays no click sound; offline, it falls back to showLogin.
    /// </summary>
    private void OnPlayerInfo()
    {
        if (!this.globalConfig.isNetWork)
        {
            this.showLogin();
            return;
        }
        if (this.playerInfoView == null)
        {
            GameObject gameObject = GameObjectHand.creatGameObject(this.moduleContainer.transform, "playerInfo/PlayerInfoView", "PlayerInfoView", new Vector3(0f, 0f, -1f));
            this.playerInfoView = gameObject.GetComponent<PlayerInfoView>();
        }
        this.playerInfoView.onUserInfoButton();
    }

    /// <summary>
    /// Offline header: the device name on iPhone, otherwise string 19, a fixed 8888 chips, a
    /// placeholder level and the head getHead gives for null data. The platform logo and survey
    /// button are hidden.
    /// </summary>
    public void setNotNetData()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            this.nameTxt.text = SystemInfo.deviceName;
        }
        else
        {
            this.nameTxt.text = LangConfig.getString(19);
        }
        this.chipTxt.text = NumberHand.getNumberStr(8888);
        this.levelTxt.text = "Lv--";
        this.getAtlasUIManager.getHead(null, this.headSp);
        NGUITools.SetActive(this.platSpObj, false);
        NGUITools.SetActive(this.surveysBtn, false);
    }

    public void setData(data.UserData userData, string title)
    {
        // A null userData leaves the whole view unchanged.
        if (userData == null)
        {
            return;
        }
        this.nameTxt.text = string.Empty + userData.nick;
        this.levelTxt.text = "Lv" + userData.level.ToString();
        this.myData = userData;
        // hide and OnDestroy remove these head and name subscriptions along with the ones from
        // init.
        events.ProcessEventDispatcher.Instance().uiMyHeadChange += new events.ProcessEventDispatcher.UIHeadHandler(this.changeHead);
        events.ProcessEventDispatcher.Instance().uiNameChange += new events.ProcessEventDispatcher.UINameHandler(this.changeName);
        this.getAtlasUIManager.getHead(this.myData, this.headSp);
        this.chipTxt.text = NumberHand.getNumberStr(userData.money);
        this.publishUISetting.LoadingFaceShow(false);
        this.globalConfig.isLinkerPhp = true;
        // If the XML config is not loaded yet, the view waits behind a prompt without the error
        // flag. xmlLoadComplete or the 5-second coroutine ends that wait.
        if (!this.globalConfig.isXmlComplete)
        {
            this.loadingDelay(false);
        }
        else
        {
            this.setLoginCheckNetSign(false);
        }
        NGUITools.SetActive(this.noticeHaveWaringSign, !this.globalConfig.uiData.ReadNoticeId);
        this.onEverydayAwardSprite((this.globalConfig.statusData.everyAward != 1) ? false : true);
        // The survey button needs both a pending survey and network.
        bool active = this.globalConfig.uiData.hasSurveys && this.globalConfig.isNetWork;
        NGUITools.SetActive(this.surveysBtn, active);
        if (this.globalConfig.uiData.isShowTimeAward)
        {
            this.onlineLoginView.show(this.globalConfig.uiData.aTimeaward, new OnLineRewardsLoginView.NoNetCallMsg(this.showLogin));
        }
        // The anti-addiction button appears only when isOpenAddict is on and no id card is
        // registered yet.
        NGUITools.SetActive(this.btnAddication, userData.isOpenAddict && !userData.isRegIdCard);
        if (Debug.isDebugBuild)
        {
            Debug.Log(string.Concat(new object[]
            {
                "globalConfig.platid  =",
                this.globalConfig.platid,
                "   ",
                this.globalConfig.elvevexIDUser
            }));
        }
        this.showElvevexIDAround();
    }

    /// <summary>
    /// Shows the platform logo scaled to its sprite's inner rect, so a 64x32 rect gives a scale of
    /// (64, 32, 1). With elvevexIDUser 1, it then shows the login button and the all-platforms
    /// entry and hides loginElvevexGO; any other value restores the layout from init.
    /// </summary>
    public void showElvevexIDAround()
    {
        NGUITools.SetActive(this.platSpObj, true);
        this.platSp.spriteName = GlobalStaticConfig.getPlatLogo(this.globalConfig.platid);
        this.platSp.transform.localScale = new Vector3((float)this.platSp.sprite.inner.width, (float)this.platSp.sprite.inner.height, 1f);
        if (this.globalConfig.elvevexIDUser == 1)
        {
            NGUITools.SetActive(this.btnLoginElvevexID.gameObject, true);
            NGUITools.SetActive(this.loginElvevexGO, false);
            NGUITools.SetActive(this.btnLoginAllKindsPlat, true);
        }
        else
        {
            NGUITools.SetActive(this.btnLoginElvevexID.gameObject, false);
            NGUITools.SetActive(this.loginElvevexGO, true);
            NGUITools.SetActive(this.btnLoginAllKindsPlat, false);
        }
    }

    private void registerIdCardComplete(int flag)
    {
        // Only flag 1 hides the button and unsubscribes, so a failed registration keeps listening
        // for a later success.
        if (flag == 1)
        {
            NGUITools.SetActive(this.btnAddication, false);
            events.ProcessEventDispatcher.Instance().registerIdCardCompleteMsg -= new events.ProcessEventDispatcher.RegisterIdCardCompleteMsg(this.registerIdCardComplete);
        }
    }

    /// <summary>
    /// Ignores url and reloads the head from myData, which setData must already have set;
    /// changeName likewise rereads myData.nick and ignores its argument.
    /// </summary>
    public void changeHead(string url)
    {
        this.getAtlasUIManager.getHead(this.myData, this.headSp);
    }

    private void changeName(string name)
    {
        this.nameTxt.text = string.Empty + this.myData.nick;
    }

    private void xmlLoadComplete(XmlConfig xmlConfig)
    {
        // Acts only after setData has run and while levelTxt still exists. Clearing isShowError
        // first makes showGameTipsShow close the prompt without the failure tip.
        if (this.levelTxt != null && xmlConfig != null && this.myData != null)
        {
            this.isShowError = false;
            this.showGameTipsShow();
            this.setLoginCheckNetSign(false);
        }
    }

    /// <summary>
    /// Opens prompt 84, whose exit callback is showGameTipsShow, and starts a 5-second timeout.
    /// Whichever of the timeout, the exit or xmlLoadComplete comes first ends the wait.
    /// </summary>
    public void loadingDelay(bool isShowError)
    {
        this.isShowError = isShowError;
        this.publishUISetting.systemPromptOneShow(true, LangConfig.getString(84), new SystemPromptOne.ExitBackFun(this.showGameTipsShow), string.Empty);
        // Started by name so that StopCoroutine with the same name in showGameTipsShow can cancel
        // it.
        base.StartCoroutine("loginingFace");
    }

    private IEnumerator loginingFace()
    {
        yield return new WaitForSeconds(5f);
        this.showGameTipsShow();
        yield break;
    }

    private void showGameTipsShow()
    {
        // The error tip 45/47 and the net sign appear only if an error was requested and user data
        // is still incomplete. The flag reset, prompt close and coroutine stop happen on every
        // call.
        if (this.isShowError && !this.globalConfig.isUserDataCompelte)
        {
            this.publishUISetting.gameTipsShow(11, LangConfig.getString(45), LangConfig.getString(47));
            this.setLoginCheckNetSign(true);
        }
        this.isShowError = false;
        this.publishUISetting.systemPromptOneShow(false, string.Empty);
        base.StopCoroutine("loginingFace");
    }

    public void refreshMoney(int money)
    {
        this.chipTxt.text = NumberHand.getNumberStr(money);
    }

    private void timeAwardBack(int flag, int money)
    {
        // This flag is cleared for both outcomes, before flag is checked.
        data.OnlineAwardConfig.LOGIN_SEND_GET_AWARD = false;
        // Flag 1 refreshes the chips, shows tip 91 with the amount, plays the coin sound and
        // restarts the online view with 7200; any other flag shows tip 92.
        if (flag == 1)
        {
            this.refreshMoney(this.globalConfig.selfData.money);
            this.publishUISetting.gameTipsShow(13, LangConfig.getStringWithParam(91, new object[]
            {
                money
            }), string.Empty);
            this.soundManager.PlaySound(this.soundManager.getMoney.clip, 0.6f);
            this.onlineLoginView.hideItem();
            this.onlineLoginView.show(7200, null);
        }
        else
        {
            this.publishUISetting.gameTipsShow(13, LangConfig.getString(92), string.Empty);
        }
    }

    /// <summary>
    /// Removes the subscriptions from init and setData, then destroys this view's GameObject
    /// together with the child panels parented to it.
    /// </summary>
    public void hide()
    {
        if (this.onlineLoginView && this.globalConfig.uiData.isShowTimeAward)
        {
            this.onlineLoginView.hide();
        }
        events.LoginEventDispatcher.Instance().showNoticeMsg -= new events.LoginEventDispatcher.ShowNoticMsg(this.showNoticeMsg);
        events.ProcessEventDispatcher.Instance().surveysLoadXMLComplete -= new events.ProcessEventDispatcher.SurveysLoadXMLComplete(this.showSurveysMsg);
        events.ProcessEventDispatcher.Instance().surveysSendCompleteMsg -= new events.ProcessEventDispatcher.SurveysSendComplete(this.sendSurveysComplete);
        events.ProcessEventDispatcher.Instance().phpCallEverydayAwardInfo -= new events.ProcessEventDispatcher.PhpCallEverydayAwardInfo(this.phpCallEverydayAwardInfo);
        events.ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete -= new events.ProcessEventDispatcher.PhpCallEverydayAwardComplete(this.phpCallEverydayAwardUpdate);
        events.ProcessEventDispatcher.Instance().uiMyHeadChange -= new events.ProcessEventDispatcher.UIHeadHandler(this.changeHead);
        events.ProcessEventDispatcher.Instance().uiNameChange -= new events.ProcessEventDispatcher.UINameHandler(this.changeName);
        events.ProcessEventDispatcher.Instance().xmlLoadCompleteMsg -= new events.ProcessEventDispatcher.XmlLoadComplete(this.xmlLoadComplete);
        events.ProcessEventDispatcher.Instance().timeAwardBackMsg -= new events.ProcessEventDispatcher.TimeAwardBackMsg(this.timeAwardBack);
        events.ProcessEventDispatcher.Instance().registerIdCardCompleteMsg -= new events.ProcessEventDispatcher.RegisterIdCardCompleteMsg(this.registerIdCardComplete);
        NGUITools.Destroy(base.gameObject);
    }

    /// <summary>
    /// Repeats hide's cleanup for destruction that does not go through hide. Removing a delegate
    /// that is no longer subscribed does nothing, so running this after hide changes nothing.
    /// </summary>
    private void OnDestroy()
    {
        if (this.onlineLoginView && this.globalConfig.uiData.isShowTimeAward)
        {
            this.onlineLoginView.hide();
        }
        events.LoginEventDispatcher.Instance().showNoticeMsg -= new events.LoginEventDispatcher.ShowNoticMsg(this.showNoticeMsg);
        events.ProcessEventDispatcher.Instance().surveysLoadXMLComplete -= new events.ProcessEventDispatcher.SurveysLoadXMLComplete(this.showSurveysMsg);
        events.ProcessEventDispatcher.Instance().surveysSendCompleteMsg -= new events.ProcessEventDispatcher.SurveysSendComplete(this.sendSurveysComplete);
        events.ProcessEventDispatcher.Instance().phpCallEverydayAwardInfo -= new events.ProcessEventDispatcher.PhpCallEverydayAwardInfo(this.phpCallEverydayAwardInfo);
        events.ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete -= new events.ProcessEventDispatcher.PhpCallEverydayAwardComplete(this.phpCallEverydayAwardUpdate);
        events.ProcessEventDispatcher.Instance().uiMyHeadChange -= new events.ProcessEventDispatcher.UIHeadHandler(this.changeHead);
        events.ProcessEventDispatcher.Instance().uiNameChange -= new events.ProcessEventDispatcher.UINameHandler(this.changeName);
        events.ProcessEventDispatcher.Instance().xmlLoadCompleteMsg -= new events.ProcessEventDispatcher.XmlLoadComplete(this.xmlLoadComplete);
        events.ProcessEventDispatcher.Instance().timeAwardBackMsg -= new events.ProcessEventDispatcher.TimeAwardBackMsg(this.timeAwardBack);
    }
}
