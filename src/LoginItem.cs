/*
 * Shows one entry of a login list and switches the account when it is clicked. showLoginRealmInfo
 * fades the entry in and picks its label, logo and clickability from a platform id. onLoginItem
 * runs the login path for that id and then sends hide to the owning list. Start finds GlobalHall,
 * WebServer and LoginPanel by name, so those objects must exist before a click. Each login path
 * logs out of the current platform where needed, starts its web or native call, puts HomepageView
 * into its loading wait and sets isChangeLogin.
 */
using UnityEngine;

public class LoginItem : MonoBehaviour
{
    public UILabel loginRealmName;

    public UISprite loginRealmSign;

    public UISprite bg;

    public UISprite cutOffRule;

    public GameObject msg;

    public bool isShow;

    private GlobalConfig globalConfig;

    private SoundManager soundManager;

    private CallWebServer callWebServer;

    private HomepageView homepageView;

    /// <summary>
    /// Platform id from showLoginRealmInfo; it chooses both the label and the login path.
    /// </summary>
    private int id;

    /// <summary>
    /// Set by CreateLoginRealmName, where only id 210 makes it false and turns a click into tip
    /// 116. Ids outside that switch keep the previous value.
    /// </summary>
    private bool isCanBtnMsg = true;

    private void Start()
    {
        this.globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
        this.callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
        this.homepageView = GameObject.Find("LoginPanel").GetComponent<HomepageView>();
        this.soundManager = this.globalConfig.soundManager;
    }

    private void Update()
    {
    }

    public void showLoginRealmInfo(bool isShow, int id, GameObject msg)
    {
        this.isShow = isShow;
        // With isShow false the entry is only deactivated, and the fields keep their old values.
        if (!isShow)
        {
            NGUITools.SetActive(base.gameObject, false);
            return;
        }
        NGUITools.SetActive(base.gameObject, true);
        // The label fades from transparent to its current colour. The three sprites get their
        // alpha set to 0 and then tweened to 1, each over 0.2 s.
        Color color = this.loginRealmName.color;
        this.loginRealmName.alpha = 0f;
        TweenColor.Begin(this.loginRealmName.gameObject, 0.2f, color);
        color = this.loginRealmSign.color;
        color.a = 0f;
        this.loginRealmSign.color = color;
        color.a = 1f;
        TweenColor.Begin(this.loginRealmSign.gameObject, 0.2f, color);
        color = this.bg.color;
        color.a = 0f;
        this.bg.color = color;
        color.a = 1f;
        TweenColor.Begin(this.bg.gameObject, 0.2f, color);
        color = this.cutOffRule.color;
        color.a = 0f;
        this.cutOffRule.color = color;
        color.a = 1f;
        TweenColor.Begin(this.cutOffRule.gameObject, 0.2f, color);
        this.msg = msg;
        this.id = id;
        this.loginRealmName.text = this.CreateLoginRealmName(id);
        this.showRealmSign(id);
    }

    public void hide()
    {
        // Fade-out tweens start only when the entry was shown. Deactivation and the isShow reset
        // happen on every call.
        if (this.isShow)
        {
            Color color = this.loginRealmName.color;
            color.a = 0f;
            TweenColor.Begin(this.loginRealmName.gameObject, 0.2f, color);
            color = this.loginRealmSign.color;
            color.a = 0f;
            TweenColor.Begin(this.loginRealmSign.gameObject, 0.2f, color);
            color = this.bg.color;
            color.a = 0f;
            TweenColor.Begin(this.bg.gameObject, 0.2f, color);
            color = this.cutOffRule.color;
            color.a = 0f;
            TweenColor.Begin(this.cutOffRule.gameObject, 0.2f, color);
        }
        NGUITools.SetActive(base.gameObject, false);
        this.isShow = false;
    }

    /// <summary>
    /// Unknown ids return an empty string.
    /// </summary>
    private string CreateLoginRealmName(int id)
    {
        string result = string.Empty;
        switch (id)
        {
            case 208:
                result = LangConfig.getString(36);
                this.isCanBtnMsg = true;
                break;
            case 209:
                result = LangConfig.getString(37);
                this.isCanBtnMsg = true;
                break;
            case 210:
                result = LangConfig.getString(38);
                this.isCanBtnMsg = false;
                break;
            case 211:
                result = LangConfig.getString(39);
                this.isCanBtnMsg = true;
                break;
            case 221:
                result = LangConfig.getString(169);
                this.isCanBtnMsg = true;
                break;
        }
        return result;
    }

    private void showRealmSign(int id)
    {
        this.loginRealmSign.spriteName = GlobalStaticConfig.getPlatLogo(id);
        // Scales the logo to its sprite's inner rect in the same way as
        // HomepageView.showElvevexIDAround.
        this.loginRealmSign.transform.localScale = new Vector3((float)this.loginRealmSign.sprite.inner.width, (float)this.loginRealmSign.sprite.inner.height, 1f);
    }

    public void onLoginItem()
    {
        this.soundManager.PlaySound(this.soundManager.menu.clip, 0.6f);
        // A blocked click returns before the hide message, so the list stays open.
        if (!this.isCanBtnMsg)
        {
            this.globalConfig.publishUISetting.gameTipsShow(4, LangConfig.getString(116), string.Empty);
            return;
        }
        switch (this.id)
        {
            case 208:
                this.loadGuest();
                break;
            case 209:
                this.load91();
                break;
            case 210:
                break;
            case 211:
                this.loadQQ();
                break;
            case 221:
                this.loadElvevexID();
                break;
        }
        // msg must be the GameObject passed to showLoginRealmInfo.
        this.msg.SendMessage("hide");
    }

    private void load91()
    {
        // Logs out of QQ first when the current platid is 211.
        if (this.globalConfig.platid == 211)
        {
            NativeInterface.LogoutQQ();
        }
        this.callWebServer.loadXML();
        NativeInterface.SwitchAccount91();
        this.homepageView.loadingDelay(false);
        this.globalConfig.isChangeLogin = true;
    }

    private void loadGuest()
    {
        // Does nothing when the current platid is already 208 and the network is up. Otherwise it
        // logs out of 209 or 211 and sends the device identifier to callPhp.
        if (this.globalConfig.platid != 208 || !this.globalConfig.isNetWork)
        {
            if (this.globalConfig.platid == 209)
            {
                NativeInterface.Logout91();
            }
            else if (this.globalConfig.platid == 211)
            {
                NativeInterface.LogoutQQ();
            }
            this.callWebServer.callPhp(SystemInfo.deviceUniqueIdentifier, string.Empty);
            this.homepageView.loadingDelay(false);
            this.globalConfig.isChangeLogin = true;
        }
    }

    private void loadQQ()
    {
        // Logs out of 91 when the current platid is 209, then always logs out of QQ before
        // switching.
        if (this.globalConfig.platid == 209)
        {
            NativeInterface.Logout91();
        }
        this.callWebServer.loadXML();
        NativeInterface.LogoutQQ();
        NativeInterface.SwitchAccountQQ();
        this.homepageView.loadingDelay(false);
        this.globalConfig.isChangeLogin = true;
    }

    private void loadElvevexID()
    {
        // Logs out of the current 209 or 211 platform, then asks the server about the device
        // identifier.
        if (this.globalConfig.platid == 209)
        {
            NativeInterface.Logout91();
        }
        else if (this.globalConfig.platid == 211)
        {
            NativeInterface.LogoutQQ();
        }
        this.callWebServer.callIsHaveElvevexID(SystemInfo.deviceUniqueIdentifier);
        this.homepageView.loadingDelay(false);
        this.globalConfig.isChangeLogin = true;
    }
}
