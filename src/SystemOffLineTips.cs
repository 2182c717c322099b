/*
 * Top-edge banner tip with an optional action button. Start places it at the top of the screen and
 * slides it down. SetContext fills in the text, icon and width and schedules onClose after
 * stayTime; onClose slides the banner up and destroys it half a second later. Calling SetContext
 * again on a live banner restarts that cycle. The button runs the handler passed to SetContext.
 */
using UnityEngine;

public class SystemOffLineTips : MonoBehaviour
{
    public UISprite Background;

    public UISprite icon;

    public UILabel ContentText;
    public UILabel otherBtnText;
    public GameObject otherBtn;
    //点击其余按钮的代理
    public delegate void MessageHandler();
    public event MessageHandler messageHandle;
    private MessageHandler handle;

    private Vector3 bPos;
    private TweenPosition closeTween;
    // Use this for initialization
    void Start()
    {
        Camera uiCamera = NGUITools.FindCameraForLayer(1);
        Vector3 pos = new Vector3(0, Screen.height, 0);
        // The screen's top edge, converted through the UI camera into the parent's local space,
        // gives the banner's hidden y. The banner then slides 35 units down from there.
        Vector3 worldPos = UIManager.Instance.CCamera.ScreenToWorldPoint(pos);
        Vector3 localPos = transform.parent.InverseTransformPoint(worldPos);

        bPos = transform.localPosition;
        bPos.y = localPos.y;
        transform.localPosition = bPos;

        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, bPos.y - 35, bPos.z));
    }
    //默认没有按钮
    public void SetContext(string message,
                          UIManager.SystemTipType tipsType,
                          float stayTime = 2f,
                          string btnStr = "",
                          MessageHandler mandler = null)
    {
        handle = mandler;
        bool hasBtn = !string.IsNullOrEmpty(btnStr);
        NGUITools.SetActive(otherBtn,hasBtn);
        otherBtnText.text = btnStr;
        ContentText.text = message;
            ContentText.color = new Color(0.85f, 0.87f, 1f, 1f);
        Vector3 temp = Background.transform.localScale;
        // For example, a text scale of 20 and a relativeSize.x of 10 with a button give a width of
        // 200 + 100 + 160 = 460.
        temp.x = ContentText.transform.localScale.x * ContentText.relativeSize.x + 100+ (hasBtn?160:0);    //160是按钮的宽+留白
        Background.transform.localScale = temp;

        // icon
        switch (tipsType)
        {
            case UIManager.SystemTipType.CommonType:
                icon.spriteName = "img_tips_logo_common";
                break;
            case UIManager.SystemTipType.ErrorType:
                icon.spriteName = "img_tips_logo";
                break;
        }
        setLogoAndTxtPos(temp);
        // Clearing the pending close, the close tween and the pending destroy lets a reused banner
        // stay for the new stayTime.
        CancelInvoke("onClose");
        StopCloseTween();
        Invoke("onClose", stayTime);

        // bPos is still zero before Start runs, so in that case the slide-in is left to Start. On
        // later calls the slide restarts from the top.
        if (bPos != Vector3.zero)
        {
            transform.localPosition = bPos;
            TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, bPos.y - 35, bPos.z));
        }
    }

    private void setLogoAndTxtPos(Vector3 temp)
    {
        Vector3 logoPos = icon.gameObject.transform.localPosition;
        // With a width of 460, the icon sits at -205, the text 10 units past the icon's right
        // edge, and the button at 145.
        logoPos.x = (-1 * (temp.x / 2)) + 25;
        icon.gameObject.transform.localPosition = logoPos;

        Vector3 txtPos = ContentText.gameObject.transform.localPosition;
        txtPos.x = icon.gameObject.transform.localPosition.x + icon.gameObject.transform.localScale.x + 10;
        ContentText.gameObject.transform.localPosition = txtPos;
        //为按钮设置坐标
        Vector3 otherBtnPos = otherBtn.transform.localPosition;
        otherBtnPos.x = (temp.x/2)-10-75;
        otherBtn.transform.localPosition = otherBtnPos;
    }
    //回调
    private void onBtn()
    {
        // Runs the handler passed to SetContext, if one was given.
        if(handle!=null)     
        {
            handle();
        }
    }
    public void onClose()
    {
        // Slides 60 units above the top. The destroy comes after 0.5 seconds, which is longer than
        // the 0.3-second tween.
        closeTween = TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, bPos.y + 60, bPos.z));
        Invoke("onDestory", 0.5f);
    }

    private void StopCloseTween()
    {
        if (null != closeTween)
        {
            closeTween.enabled = false;
            closeTween = null;
        }
        CancelInvoke("onDestory");
    }

    private void onDestory()
    {
        Destroy(gameObject);
    }
}
