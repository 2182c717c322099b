/*
 * Shows a slide-in table of both players' score multipliers from a RealTimeMultipleListData list
 * and dismisses itself on a timer. The first show tweens the panel down and lets showData run when
 * the tween ends; later calls fill the labels at once. showData schedules autoDis 5.2 seconds out,
 * which tweens the panel up, after which dis hides it, sends setVSArrow to its parents and
 * destroys the object.
 */
using UnityEngine;
using data;

public class RoomMultipleView : MonoBehaviour
{

    public UILabel rivalNameLabel;

    public UILabel rivalMaxLinkageMulLabel;

    public UILabel rivalMulBallNumMulLabel;

    public UILabel rivalLeftBallNumMulLabel;

    public UILabel rivalClearUp;

    public UILabel rivalTotal;




    public UILabel selfNameLabel;

    public UILabel selfMaxLinkageMulLabel;

    public UILabel selfMulBallNumMulLabel;

    public UILabel selfLeftBallNumMulLabel;

    public UILabel selfClearUp;

    public UILabel selfTotal;

    /// <summary>
    /// Kept from show because the first showData runs later as a tween callback.
    /// </summary>
    private RealTimeMultipleListData data;

    /// <summary>
    /// Set only in showData, so until the first tween finishes, each further show call starts the
    /// slide-in tween again.
    /// </summary>
    private bool isShowFace;

    void Start()
    {

    }

    void Update()
    {

    }

    public void show(RealTimeMultipleListData data)
    {
        this.data = data;
        if (!isShowFace)
        {

            gameObject.transform.localPosition = new Vector3(20, 0, -5f);
            // callWhenFinished names the method NGUI invokes by message on eventReceiver when the
            // tween ends.
            TweenPosition tp = TweenPosition.Begin(gameObject, 0.2f, new Vector3(20, -320, -5f));
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "showData";
        }
        else
        {
            showData();
        }

    }


    public void autoDis()
    {
        TweenPosition tp = TweenPosition.Begin(gameObject, 0.15f, new Vector3(20, 100, -5f));
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "dis";
    }

    /// <summary>
    /// Hides the panel, cancels the pending dismissal and drops the label references; unlike dis,
    /// it does not destroy the object.
    /// </summary>
    public void gameDestroy()
    {
        NGUITools.SetActive(gameObject, false);
        CancelInvoke("autoDis");
        rivalNameLabel = null;
        rivalMaxLinkageMulLabel = null;
        rivalMulBallNumMulLabel = null;
        rivalLeftBallNumMulLabel = null;
        rivalClearUp = null;
        rivalTotal = null;
        selfNameLabel = null;
        selfMaxLinkageMulLabel = null;
        selfMulBallNumMulLabel = null;
        selfLeftBallNumMulLabel = null;
        selfClearUp = null;
        selfTotal = null;
    }

    private void onEventClose()
    {
        autoDis();
    }

    private void showData()
    {
        isShowFace = true;
        // Every entry whose userID is not the local player's Mid writes the rival labels, so with
        // several such entries the last one wins.
        foreach (RealTimeMultipleData r in data.list)
        {
            if (GameConfig.selfPlayerData.Mid == r.userID)
            {
                selfNameLabel.text = GameConfig.selfPlayerData.Name;
                selfMaxLinkageMulLabel.text = getStr(r.userMaxLinkageMultiple, "+");
                selfMulBallNumMulLabel.text = getStr(r.userMultiBallMultiple, "+");
                selfLeftBallNumMulLabel.text = getStr(r.enterBallNumMultiple, "+");
                selfClearUp.text = "--";
                selfTotal.text = getStr(r.totalMultiple);
            }
            else
            {
                rivalNameLabel.text = GameConfig.rivalPlayerData.Name;
                rivalMaxLinkageMulLabel.text = getStr(r.userMaxLinkageMultiple, "+");
                rivalMulBallNumMulLabel.text = getStr(r.userMultiBallMultiple, "+");
                rivalLeftBallNumMulLabel.text = getStr(r.enterBallNumMultiple, "+");
                rivalClearUp.text = "--";
                rivalTotal.text = getStr(r.totalMultiple);
            }
        }

        NGUITools.SetActive(gameObject, true);
        // Cancelling first restarts the 5.2-second timer, so each refresh keeps the panel up for
        // the full delay.
        CancelInvoke("autoDis");
        Invoke("autoDis", 5.2f);

    }

    /// <summary>
    /// Formats a multiplier: a non-positive value shows its number when no sign is given and "--"
    /// when one is, and a positive value gets the sign prefixed. For example getStr(3, "+") gives
    /// "+3", getStr(0, "+") gives "--" and getStr(0) gives "0".
    /// </summary>
    string getStr(int v, string sign = "")
    {
        if (v <= 0)
        {
            return string.IsNullOrEmpty(sign) ? v.ToString() : "--";
        }
        return sign + v.ToString();
    }

    private void dis()
    {
        NGUITools.SetActive(gameObject, false);
        CancelInvoke("autoDis");
        gameObject.SendMessageUpwards("setVSArrow");
        Destroy(gameObject);

    }
}
