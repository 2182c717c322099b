/*
 * Displays one day slot of the daily reward strip and claims that day's award from the web server.
 * setContext gets the shared services and the slot status: 0 shows the arrow, 1 lights the slot as
 * claimable, and any other value shows the icon without the light. getDayAward sends a request
 * only for status 1. The reply comes back through ProcessEventDispatcher to
 * getEverydayAwardComplete, which marks the slot claimed when the reply grants money.
 */
using UnityEngine;
using events;

public class EverydayItemView : MonoBehaviour
{
    public GameObject objArrow;
    public GameObject objIcon;

    public UILabel lbTotalMoney;

    public GameObject objLight;
    public GameObject btnGame;
    public GameObject objFinger;

    private short status;

    private GlobalConfig globalConfig;
    private CallWebServer callWebServer;
    private SoundManager soundManager;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void setContext(GlobalConfig gblConfig, CallWebServer callServer, short award)
    {
        this.globalConfig = gblConfig;
        this.callWebServer = callServer;
        this.soundManager = globalConfig.soundManager;

        status = award;

        this.objArrow.SetActiveRecursively(status == 0);
        this.objIcon.SetActiveRecursively(!(status == 0));

        objLight.SetActiveRecursively(status == 1);

        // The finger pointer moves only if it is already active. It is placed on the light and
        // shifted 0.1 world units down, so it points at the claimable slot.
        if (objFinger.active && status == 1)
        {
            objFinger.transform.position = objLight.gameObject.transform.position;

            objFinger.transform.Translate(new Vector3(0, -0.1f, 0));
        }
    }

    private void getDayAward()
    {
        if (status == 1)
        {
            // Subscribed just before the request and removed in the callback; it is removed first,
            // so a second tap before the reply adds no second handler.
            ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete -= this.getEverydayAwardComplete;
            ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete += this.getEverydayAwardComplete;

            callWebServer.callGetEverydayAward();
        }
        else
        {
            // For any status other than 1, the tap only shows a tip and plays a warning sound; no
            // request is sent.
            globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getString(268), string.Empty);
            soundManager.PlaySound(soundManager.warmHaveNet.clip, 0.6f);
        }
    }

    private void getEverydayAwardComplete(int times, int isrewards, int money)
    {
        // The slot switches to claimed, status 0, only when isrewards is 1 and money is positive.
        // Any other reply leaves it claimable, so it can be tapped again.
        if (isrewards == 1 && money > 0)
        {
            objArrow.SetActiveRecursively(true);
            objIcon.SetActiveRecursively(false);
            status = 0;

            globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getStringWithParam(49, money), string.Empty);
            // Shows the balance already held in selfData; this handler does not add money to it.
            lbTotalMoney.text = globalConfig.selfData.money.ToString();

            btnGame.SetActiveRecursively(true);
            objLight.SetActiveRecursively(false);
            objFinger.SetActiveRecursively(false);

            soundManager.PlaySound(soundManager.getMoney.clip, 0.6f);
        }

        // The handler unsubscribes after every reply, whether or not it granted anything.
        ProcessEventDispatcher.Instance().phpCallEverydayAwardComplete -= this.getEverydayAwardComplete;
    }
}
