/*
 * Shows an incoming challenge invitation as a banner that slides down from the top of the screen,
 * counts down, and then slides back up before destroying itself. SetContext either refuses the
 * invitation at once and removes the banner, or fills in the text and restarts a close timer and a
 * one-second countdown. The reject and accept handlers close the banner and answer through
 * sendRequest. Timers use Unity's Invoke with method-name strings, so onClose, onDestory and
 * CountingDown must keep these exact names.
 */
using UnityEngine;
using data;
using Elvevex.Net;

public class ChallengeReceiveTips : MonoBehaviour
{
    /// <summary>
    /// Resting position: the current local x and z, with y set to the screen's top edge in the
    /// parent's space. It stays zero until Start fills it.
    /// </summary>
    private Vector3 bPos;
    private const float STAY_TIME = 15f;

    private HallChallengeResultData _cdata;
    public UILabel ContentText;
    public UILabel countDownTxt;
    // Use this for initialization
    void Start()
    {
        NGUITools.FindCameraForLayer(1);
        // The top edge of the screen is converted to world space with the UI camera, then into the
        // parent's local space so it can be compared with localPosition.
        Vector3 src3 = new Vector3(0 ,Screen.height ,0f);
        Vector3 max2 = UIManager.Instance.CCamera.ScreenToWorldPoint(src3);
        Vector3 src = base.transform.parent.InverseTransformPoint(max2);
        bPos = transform.localPosition;
        bPos.y = src.y;
        ShowTween();
    }

    private TweenPosition startTween;
    private TweenPosition closeTween;
    private void ShowTween(){
        transform.localPosition = bPos;
        // Starting at the top edge, the banner slides 67 units down over 0.3 seconds.
        startTween = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(0, bPos.y - 67, bPos.z));
    }

    public void sendRequest(HallChallengeResultData cdata, bool agree, int disagreeReason)
    {
        // Passes the invitation's ids, name and place together with the answer flag and a reason
        // code; accepting always passes reason 0.
        SocketManager.Instance.Sender.sendChallengeAnswer(cdata.senderMid, cdata.receiveMid, cdata.receiveName, cdata.placeId, agree, disagreeReason);
    }

    /**
    *拒绝对战
    */
    private void onRejectClick()
    {
        onClose();
        sendRequest(_cdata, false, 768);
    }

    /**
    *接受对战
    */
    private void onAcceptClick()
    {
        onClose();
        // While this flag stays true, SetContext refuses every further invitation.
        GameConfig.isWaitingPrivateRoomAllocation = true;
        if (Application.loadedLevel == 1)
        {
            AppController.Instance.XData.userCancelEnterRoom = false;
            UIManager.ShowRoomDelayLoading(3f, new LoadingRoomView.CancelEvent(cancelEnterRoom));
        }
        else if (Application.loadedLevel == 2)
        {
            UIManager.Instance.Message.Boardcast("battle room to private room");
        }
        sendRequest(_cdata, true, 0);
    }

    private void cancelEnterRoom()
    {
        AppController.Instance.XData.userCancelEnterRoom = true;
        UIManager.Instance.CloseAndDispose("loading/LoadingRoomView");
        SocketManager.Instance.Sender.sendBackHall(0);
    }

    private float countDown = 15f;
    private void SetCountDownTxt()
    {
        // The float prints without decimals when whole, so 15 shows as "(15秒)". The countdown
        // reaches 0 after 15 ticks; at that point ticking stops and the banner closes.
        countDownTxt.text = string.Format("({0}秒)", countDown);
        if (countDown <= 0)
        {
            CancelInvoke("CountingDown");
            onClose();
        }
    }
    private void CountingDown(){
        countDown--;
        SetCountDownTxt();
    }

    public void SetContext(HallChallengeResultData cdata)
    {
        _cdata = cdata;
        // A blacklisted sender or a pending room allocation gets refused with code 768, and the
        // banner is dropped without animation.
        if (AppController.Instance.Player.getMyFriendData.isBlack(_cdata.senderMid) || GameConfig.isWaitingPrivateRoomAllocation)
        {
            sendRequest(_cdata, false, 768);
            DisposeAllNow();
            return;
        }

        // The next three refusals happen only when loadedLevel is 2: a match place gives 770, an
        // existing rival gives 769, and a place type other than Money or Challenge gives 768.
        if (Application.loadedLevel == 2)
        {
            //如果是比赛场，自动拒绝
            if (GameConfig.gamePlace.PlaceType == GameType.Match)
            {
                sendRequest(_cdata, false, 770);
                DisposeAllNow();
                return;
            }

            if (GameConfig.rivalPlayerData != null)
            {
                sendRequest(_cdata, false, 769);
                DisposeAllNow();
                return;
            }

            if (GameConfig.gamePlace.PlaceType != GameType.Money && GameConfig.gamePlace.PlaceType != GameType.Challenge)
            {
                sendRequest(_cdata, false, 768);
                DisposeAllNow();
                return;
            }
        }
		
		GamePlace place = AppController.Instance.XData.PlaceData.GetPlaceById(_cdata.placeId);
        ContentText.text = string.Format("[D8DFFF][FCEA27]{0}[-]向您发起[FCEA27]{1}[-]约战请求", _cdata.senderName, place.PlaceName);
        SetCountDownTxt();
        //renew
        CancelInvoke("onClose");
        StopCloseTween();
        Invoke("onClose", STAY_TIME);
        // bPos is still zero before Start has run, so in that case the slide-in is left to Start.
        if ( bPos != Vector3.zero){
            ShowTween();
        }
        CancelInvoke("CountingDown");
        InvokeRepeating("CountingDown", 1, 1);
    }

    private void onClose()
    {
        // Slides 60 units above the top edge over 0.3 seconds, then destroys the object 0.5
        // seconds later, after the slide has ended.
        closeTween = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(0, bPos.y+60, bPos.z));
        Invoke("onDestory", 0.5f);
    }

    private void StopCloseTween(){
        if ( closeTween != null){
            closeTween.enabled = false;
            closeTween = null;
        }
        // Also cancels the pending destroy, so a restarted banner survives.
        CancelInvoke("onDestory");
    }


    private void onDestory(){
        CancelInvoke("CountingDown");
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Closes with the slide-out right away, first dropping any scheduled close so it does not run
    /// a second time.
    /// </summary>
    public void ReceiveClose(){
        CancelInvoke("onClose");
        StopCloseTween();
        onClose();
    }

    /// <summary>
    /// Removes the banner with no animation: stops both tweens, cancels pending calls and destroys
    /// the object within this call.
    /// </summary>
    public void DisposeAllNow(){
        if ( startTween != null){
            startTween.enabled = false;
            startTween = null;
        }
        CancelInvoke("onClose");
        StopCloseTween();
        onDestory();
    }
}
