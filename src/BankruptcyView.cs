/*
 * Shows a bankruptcy relief popup that grants a coin award and can add an ad image and a shop
 * button. showBankruptcy scales the popup in, fills its labels and loads the ad when an ad name is
 * given. The award button leads to onGetAward, which adds coin to the locally held balance and
 * then either reshapes the popup for the ad or closes it. Closing goes through hideBankruptcy: its
 * shrink tween calls setFalseActive by name when it ends, and setFalseActive clears the cached
 * references and destroys the popup. Awake must find the GlobalHall object before any of these
 * run.
 */
using UnityEngine;
using System.Collections;
using data;
using events;

public class BankruptcyView : MonoBehaviour
{
    private GlobalConfig globalConfig;
    private ErlSocketManager hallSocket;
    private int coin;
    private GameObject msgSender;

    private int status;

    private PicCallShow picCallShow;
    private bool hasAds;

    public UILabel up_label;
    public UILabel mid_label;
    public UILabel down_label;
    public GameObject btn_award;
    public GameObject btn_shop;
    public GameObject btn_close;
    public GameObject adsObject;
    public GameObject background;

    static float OUT_TIME = 0.25f;
    static float IN_TIME = 0.1f;

    // Unity

    void Awake()
    {
        globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
        hallSocket = globalConfig.gameObject.GetComponent<ErlSocketManager>();
        picCallShow = GameObject.Find("GlobalHall").GetComponent<PicCallShow>();
    }

    void Start()
    {
    }

    void Update()
    {
    }


    // 公共函数

    public void showBankruptcy(int coin, GameObject msgSender, string ads = "")
    {
        this.coin = coin;
        this.msgSender = msgSender;

        NGUITools.SetActive(gameObject, true);
        NGUITools.SetActive(btn_award, true);
        NGUITools.SetActive(btn_close, false);
        NGUITools.SetActive(btn_shop, false);

        mid_label.text = LangConfig.getStringWithParam(508, globalConfig.fstMoney, globalConfig.sndMoney);
        // The counter reads "( 1 / 2 )" when coin equals globalConfig.fstMoney and "( 2 / 2 )" for
        // any other amount, including one that matches neither configured value.
        down_label.text = "    ( " + (this.coin == globalConfig.fstMoney ? 1 : 2) + " / 2 )";

        // Starts at 1% scale so that ScaleTo grows the popup to full size over OUT_TIME seconds.
        gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), OUT_TIME);
        gameObject.transform.localPosition = new Vector3(0f, -50f, 0f);

        // A null or empty ads name means no ad image, and onGetAward later reads hasAds to decide
        // whether to reshape the popup or close it.
        hasAds = !string.IsNullOrEmpty(ads);
        if (this.hasAds)
        {
            // The image URL is the XML server base, then the image path, then the file name.
            string adsURL = getAdsUrl(ads);
            this.picCallShow.showPic(adsURL, adsObject);
        }
    }

    public void hideBankruptcy()
    {
        // iTween calls setFalseActive on gameObject by name once the shrink ends, so the popup
        // stays alive for IN_TIME seconds after this returns.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", IN_TIME,
                                                "oncomplete", "setFalseActive", "oncompletetarget", gameObject));
    }

    private void setFalseActive()
    {
        NGUITools.SetActive(gameObject, false);
        this.globalConfig = null;
        this.hallSocket = null;

        Destroy(gameObject);
    }

    // 事件

    public void onGetAward()
    {
        if (hasAds)
        {
            // On the ad path the popup stays open: the close button takes the award button's
            // place, and the popup moves and its background grows to make room for the ad.
            NGUITools.SetActive(btn_close, true);
            NGUITools.SetActive(btn_award, false);

            TweenPosition.Begin(gameObject, IN_TIME, new Vector3(0f, 12f, 0f));
            TweenScale.Begin(background, IN_TIME, new Vector3(620f, 420f, 0f));

            // Shows the shop button only after IN_TIME, the same duration as the move and resize
            // tweens above.
            StartCoroutine("onShowShopAds");
        }
        else
        {
            hideBankruptcy();
        }

        // The shrink tween ends later than this line, so globalConfig is still set here even on
        // the path that has no ad.
        this.globalConfig.selfData.money += coin;

        globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getStringWithParam(71, coin), string.Empty);
        globalConfig.soundManager.PlaySound(globalConfig.soundManager.getMoney.clip, 0.6f);

        events.LoginEventDispatcher.Instance().refreshSelfMoney(globalConfig.selfData.money);
    }

    public void navToShop()
    {
        hideBankruptcy();
        events.LoginEventDispatcher.Instance().navToWindow(4);

        this.globalConfig.staEventControl.setEventData(StatisticsEventConfig.EVENT_SHOP_BANKRUPTCY);
    }

    // 内部

    private IEnumerator onShowShopAds()
    {
        yield return new WaitForSeconds(IN_TIME);
        NGUITools.SetActive(btn_shop, true);
    }

    private string getAdsUrl(string fName)
    {
        // Joins the three parts with no separator, so the base and path must supply their own
        // slashes.
        string adsURL = string.Empty;
        adsURL += WebServer.getXMLURL();
        adsURL += WebServer.GET_IMAGE_URL;
        adsURL += fName;

        return adsURL;
    }
}
