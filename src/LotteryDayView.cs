/*
 * Runs the third-day lottery slot. The player drags a lever ball and releases it; the ball tweens
 * down and back up, and only then is the award requested while four RollNumber reels spin. The
 * reply arrives through ProcessEventDispatcher, and setRollNumber stops the reels one after
 * another, each reel's stop callback stopping the next. After the last reel it shows the prize,
 * updates the best-prize record in PlayerPrefs and shows the shop button. status 1 means the award
 * can still be claimed, and the lights blink while it is 1. isLotteryRunning blocks a second
 * request until the last reel stops.
 */
using UnityEngine;
using System.Collections;
using events;

public class LotteryDayView : MonoBehaviour
{
    public RollNumber[] lstNumber;
    public UIPanel lightContainer;
    public UILabel lbTotalMoney;
    public UILabel lbBestMoney;
    public UISprite ctrlBall;

    public UISprite[] numLights;
    public GameObject btnShop;

    /// <summary>
    /// Child sprites of lightContainer, collected in Start; even and odd indices blink in opposite
    /// phase.
    /// </summary>
    private UISprite[] lstLight;
    /// <summary>
    /// The prize amount. It stays 0 when the reply grants nothing, so the reels then stop on zeros.
    /// </summary>
    private int lttNumber = 0;
    /// <summary>
    /// Index of the next reel to stop. setRollNumber advances it, and 4 means every reel has
    /// stopped.
    /// </summary>
    private int sltIndex = 0;
    private int status = 0;
    private bool isBright = true;
    private bool isLotteryRunning = false;

    private GlobalConfig globalConfig;
    private CallWebServer callWebServer;
    private SoundManager soundManager;

    private Camera uiCamera;
    private RaycastHit hitInfo;
    private Ray ray;
    private Touch touch;
    private bool isTouchControl = false;

    /// <summary>
    /// Local-space limits for the lever ball's y. Clamping copies the whole vector, so x and z snap
    /// to these values too.
    /// </summary>
    private Vector3 CTRL_TOP = new Vector3(396f, 54f, 0f);
    private Vector3 CTRL_BOTTOM = new Vector3(396f, -32f, 0f);


    private TweenPosition posTween;

    // Use this for initialization
    void Start()
    {
        uiCamera = UICamera.FindCameraForLayer(gameObject.layer).GetComponent<Camera>();

        this.lstLight = this.lightContainer.GetComponentsInChildren<UISprite>();
        // Starts with every light off; onPlayLight does nothing until lstLight has been filled
        // here.
        this.onPlayLight(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Blinks on every tenth frame while the award is claimable.
        if (Time.frameCount % 10 == 0 && status == 1)
        {
            this.onPlayLight();
        }

        this.onTouchControl();
    }

    private void onTouchControl()
    {
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);
            ray = uiCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0f));

            // A drag starts only on a touch that begins on a collider named btnControl. Lifting or
            // cancelling that same touch fires the lottery.
            if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hitInfo))
            {
                isTouchControl = hitInfo.transform.name == "btnControl";
            }
            else
            {
                if (isTouchControl)
                {
                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                    {
                        // Cleared before onStartLottery, so the drag block below leaves the ball
                        // alone on the release frame.
                        isTouchControl = false;
                        onStartLottery();
                    }
                }
            }

            if (isTouchControl)
            {
                // Only y follows the finger, and it is then clamped between CTRL_BOTTOM.y and
                // CTRL_TOP.y, that is -32 to 54.
                Vector3 vect = uiCamera.ScreenToWorldPoint(touch.position);
                ctrlBall.transform.position = new Vector3(ctrlBall.transform.position.x, vect.y, ctrlBall.transform.position.z);

                if (ctrlBall.transform.localPosition.y > CTRL_TOP.y)
                {
                    ctrlBall.transform.localPosition = CTRL_TOP;
                }

                if (ctrlBall.transform.localPosition.y < CTRL_BOTTOM.y)
                {
                    ctrlBall.transform.localPosition = CTRL_BOTTOM;
                }
            }
        }
    }

    public void setContext(GlobalConfig gblConfig, CallWebServer webServer, short award)
    {
        this.globalConfig = gblConfig;
        this.callWebServer = webServer;
        this.soundManager = globalConfig.soundManager;

        status = award;
        lbTotalMoney.text = globalConfig.selfData.money.ToString();
        // The best prize is read from PlayerPrefs under "LotteryNumber", defaulting to 0.
        lbBestMoney.text = PlayerPrefs.GetInt("LotteryNumber", 0).ToString();


        for (int i = 0; i < 4; i++)
        {
            numLights[i].enabled = false;
        }
    }

    private void onPlayLight(bool bEnabled = true)
    {
        if (lstLight != null)
        {
            int n = this.lstLight.Length;

            for (int i = 0; i < n; i++)
            {
                if (i % 2 == 0)
                {
                    this.lstLight[i].enabled = isBright && bEnabled;
                }
                else
                {
                    this.lstLight[i].enabled = !isBright && bEnabled;
                }
            }

            // Flipping after every call swaps which half is lit. Calls with bEnabled false flip it
            // too.
            this.isBright = !this.isBright;
        }
    }

    /// <summary>
    /// Reached from turnBack's tween callback. The handler is added here and removed in
    /// getEverydayAwardComplete; the running flag stops repeated pulls from adding it twice while a
    /// round is in progress.
    /// </summary>
    private void callLottery()
    {
        if (isLotteryRunning)
        {
            return;
        }

        if (status == 1)
        {
            isLotteryRunning = true;
            lttNumber = 0;

            ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete += this.getEverydayAwardComplete;
            this.callWebServer.callGetEverydayAward();

            // The reels start before the reply arrives, so they are already spinning when the
            // stops are requested.
            StartCoroutine("onRollNumber");

            lotterySoundEffect(true);
        }
        else
        {
            globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getString(268), string.Empty);
        }

    }

    private void turnBack()
    {
        posTween = TweenPosition.Begin(ctrlBall.gameObject, 0.15f, this.CTRL_TOP);
        posTween.style = UITweener.Style.Once;
        posTween.eventReceiver = gameObject;
        posTween.callWhenFinished = "callLottery";
    }

    /// <summary>
    /// 开始抽奖
    /// </summary>
    private void onStartLottery()
    {
        // The release animation has three steps. The ball tweens to the bottom in 0.1 s, turnBack
        // returns it to the top in 0.15 s, and callLottery runs when that tween ends. Each next
        // step is named through callWhenFinished on this object.
        soundManager.PlaySound(soundManager.tiggerControl.clip, 1f);

        posTween = TweenPosition.Begin(ctrlBall.gameObject, 0.1f, this.CTRL_BOTTOM);
        posTween.style = UITweener.Style.Once;
        posTween.eventReceiver = gameObject;
        posTween.callWhenFinished = "turnBack";
    }

    /// <summary>
    /// 获取每日抽奖回调
    /// </summary>
    /// <param name="times"></param>
    /// <param name="isrewards"></param>
    /// <param name="money"></param>
    private void getEverydayAwardComplete(int times, int isrewards, int money)
    {
        sltIndex = 0;
        if (isrewards == 1)
        {
            lttNumber = money;
            status = 0;
        }

        // Starts the stop chain at reel 0; the later reels are stopped from the reels' own
        // callbacks.
        this.setRollNumber();

        ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete -= this.getEverydayAwardComplete;
    }

    private IEnumerator onRollNumber()
    {
        // Each reel starts 0.2 s after the one before, at speed 2000, and slows to 1200 once it is
        // told to stop.
        lstNumber[0].onStartRoll(2000, 1200);
        yield return new WaitForSeconds(0.2f);

        lstNumber[1].onStartRoll(2000, 1200);
        yield return new WaitForSeconds(0.2f);

        lstNumber[2].onStartRoll(2000, 1200);
        yield return new WaitForSeconds(0.2f);

        lstNumber[3].onStartRoll(2000, 1200);
    }

    /// <summary>
    /// Called once with sltIndex 0, then once per stopped reel as that reel's callback. Each call
    /// lights the lamp of the reel that just stopped, plays the roll sound and stops the next reel.
    /// At sltIndex 4 it first finishes the round.
    /// </summary>
    private void setRollNumber()
    {
        if (sltIndex == 4)
        {
            this.lotterySoundEffect(false);

            this.soundManager.PlaySound(soundManager.upLevel.clip, 0.6f);
            this.soundManager.PlaySound(soundManager.linkageBeyond.clip, 0.6f);

            this.globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getStringWithParam(49, lttNumber), string.Empty);
            lbTotalMoney.text = globalConfig.selfData.money.ToString();

            btnShop.SetActiveRecursively(true);
            int cur = PlayerPrefs.GetInt("LotteryNumber", 0);
            // Only a prize above the stored best replaces it, in both the label and PlayerPrefs.
            if (lttNumber > cur)
            {
                lbBestMoney.text = lttNumber.ToString();
                PlayerPrefs.SetInt("LotteryNumber", lttNumber);
            }

            this.onPlayLight(false);
            isLotteryRunning = false;
        }

        if (sltIndex > 0)
        {
            this.numLights[sltIndex - 1].enabled = true;

            this.soundManager.PlaySound(soundManager.tiggerRoll.clip, 0.6f);
        }

        if (sltIndex < this.lstNumber.Length)
        {
            this.lstNumber[sltIndex].onSelectNumber(getIndexNumber(sltIndex), this.setRollNumber);
            sltIndex++;
        }
    }

    /// <summary>
    /// Returns the i-th decimal digit counted from the right, or 0 past the highest digit. For
    /// lttNumber 3500: i 0 and 1 give 0, i 2 gives 5, i 3 gives 3, and i 4 gives 0. Reel 0
    /// therefore shows the units digit.
    /// </summary>
    private int getIndexNumber(int i)
    {
        int nLength = lttNumber.ToString().Length - 1;

        return (i <= nLength) ? int.Parse(lttNumber.ToString().Substring(nLength - i, 1)) : 0;
    }


    /// <summary>
    /// 抽奖音效
    /// </summary>
    private void lotterySoundEffect(bool isPlay)
    {
        // Passes opposite flags to the two background tracks. While isPlay is true it switches
        // from the login music to the lottery track, and it switches back when isPlay is false.
        this.soundManager.PlayBgMusic(soundManager.bgMusic_2_Login, !isPlay);
        this.soundManager.PlayBgMusic(soundManager.tiggerMusic, isPlay);
    }
}
