/*
 * Shows the system bulletin. Start registers for the bulletin reply, and when the opening
 * animation ends SetContext requests the bulletin. The reply's text replaces TxtContext. show and
 * hide open and close the panel directly, setting isShow and taking the text from a NoticeData.
 */
using UnityEngine;
using Elvevex.Events;


public class NoticeView : MonoBehaviour {


    public UILabel TxtContext;



    void Start()
    {
        LoaderManager.RegistListener("?m=notification&p=gateway&cmd=bulletin", onNoticeHandler);
    }


    /// <summary>
    /// The bulletin is requested only after the animation ends.
    /// </summary>
    void OnAnimationEnded()
    {
        SetContext();
    }



    void onNoticeHandler(IEventData<string> data)
    {
        EventData<string, string> _resultData = (EventData<string, string>)data;
        TxtContext.text = _resultData.Data;
    }


    public void SetContext()
    {
        LoaderManager.Instance.PhpCaller.CallSysNotice();
    }


    // The older client's login page (HomepageView) opens and closes this panel with its notice.
    public bool isShow;

    /// <summary>
    /// msgSender is not read.
    /// </summary>
    public void show(data.NoticeData noticeData, GameObject msgSender)
    {
        isShow = true;
        NGUITools.SetActive(gameObject, true);
        TxtContext.text = noticeData.mainBody;
    }

    public void hide()
    {
        isShow = false;
        NGUITools.SetActive(gameObject, false);
    }


    void OnDestroy()
    {
        // Removes the bulletin listener so replies stop reaching a destroyed panel.
        LoaderManager.RemoveListener("?m=notification&p=gateway&cmd=bulletin", onNoticeHandler);
    }


    void onClose()
    {
        SoundEffect.PlayBtnEffect();
        UIManager.Instance.CloseAndDispose(gameObject, "notice/NoticeView");
    }
}
