/*
 * Builds the three-day daily reward panel from a server reply and routes its buttons to the shop,
 * quick play or closing. show turns the claim count and the reward flag into one status per slot.
 * It passes each status, along with the GlobalConfig and CallWebServer found in Awake, to its item
 * view, then sets up the shop, game and finger objects. item3 is the lottery slot and takes the
 * same setContext call as the two plain days.
 */
using UnityEngine;
using data;
using events;

public class EverydayRewordView : MonoBehaviour
{
    public EverydayItemView item1;
    public EverydayItemView item2;
    public LotteryDayView item3;
    public UILabel lbTitle;

    public GameObject objFinger;
    public GameObject btnShop;
    public GameObject btnGame;

    private GlobalConfig globalConfig;
    private CallWebServer callWebServer;
    private SoundManager soundManager;

    void Awake()
    {
        this.globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
        this.callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
        this.soundManager = globalConfig.soundManager;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(int times, int isrewards, int addMoney)
    {
        short[] lstStus = new short[]{ 2, 2, 2 };
        // cnt counts the days fully claimed before the current one. Example: times 1 with
        // isrewards 0 gives cnt 1 and statuses [0,1,2]. times 2 with isrewards 1 gives cnt 1 and
        // [0,0,2].
        int cnt = isrewards == 1 ? times - 1 : times;
        for (int i = 0; i < 3; i++)
        {
            if (i < cnt)
            {
                lstStus[i] = 0;
            }
            else
            {
                if (i > cnt)
                {
                    lstStus[i] = 2;
                }
                else
                {
                    lstStus[i] = (short)(isrewards == 1 ? 0 : 1);
                }
            }
        }

        if (times > 2)
        {
            // From the third day on, the last slot carries the current day's status, so times 5
            // with isrewards 0 gives [0,0,1].
            lstStus[2] = (short)(isrewards == 1 ? 0 : 1);
        }

        item1.setContext(this.globalConfig, this.callWebServer, lstStus[0]);
        item2.setContext(this.globalConfig, this.callWebServer, lstStus[1]);
        item3.setContext(this.globalConfig, this.callWebServer, lstStus[2]);

        this.lbTitle.text = LangConfig.getStringWithParam(265, times);

        if (times > 2)
        {
            btnGame.SetActiveRecursively(false);
            btnShop.SetActiveRecursively(isrewards == 1);
        }
        else
        {
            btnGame.SetActiveRecursively(isrewards == 1);
            btnShop.SetActiveRecursively(false);
        }
        // The finger shows only when times is below 2 and the current award is still unclaimed.
        objFinger.SetActiveRecursively(isrewards == 0 && times < 2);
    }

    private void onNavShop()
    {
        globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_SHOP_EVERYDAY);
        LoginEventDispatcher.Instance().navToWindow(4);
        // Called last, so the statistics event and the window change run before the panel is
        // destroyed.
        onExit();
    }

    private void onQuickGame()
    {
        ProcessEventDispatcher.Instance().onQuickPlay();
    }

    private void onExit()
    {
        gameObject.SetActiveRecursively(false);
        Destroy(gameObject);
    }
}
