/*
 * Waits for a challenged rival to answer, counting down from 15 seconds. It listens for the
 * server's rival-check and challenge-result replies. It closes on a failed check, on a failed
 * result (with a tip saying why), or when the countdown reaches zero. A successful reply is not
 * handled here.
 */
using UnityEngine;
using Elvevex.Net;
using Elvevex.Events;
using data;

public class HallChallengeWaitingDlg : MonoBehaviour
{
    public UILabel nameTxt;
    private HallChallengeCheckData _cdata;
    private const float STAY_TIME = 15.0f;
    private float countDown = STAY_TIME;
    public HallChallengeWaitingDlg()
    {

    }

    void Start()
    {
        SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
        SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Challenge_Rival, onResultHandler);
        //为了资源拦截，切换场景
        GameConfig.isWaitingPrivateRoomAllocation= true;
    }

    void OnDestroy()
    {
        CancelInvoke("CountingDown");
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Challenge_Rival, onResultHandler);
        //为了资源拦截，切换场景
        GameConfig.isWaitingPrivateRoomAllocation = false;

    }

    void onCheckHandler(IEventData<CmdServer> data)
    {
        // Each handler removes its own listener first, so only one reply of each kind is handled.
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
        EventData<CmdServer, data.HallChallengeCheckData> resultData = (EventData<CmdServer, data.HallChallengeCheckData>)data;
        data.HallChallengeCheckData roomData = resultData.Data;
        if (!roomData.succ)
        {
            closeView();
        }
    }
    void onResultHandler(IEventData<CmdServer> data)
    {
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Challenge_Rival, onResultHandler);
        EventData<CmdServer, data.HallChallengeResultData> resultData = (EventData<CmdServer, data.HallChallengeResultData>)data;
        data.HallChallengeResultData roomData = resultData.Data;
        if (!roomData.succ)
        {
            closeView();
            // The rival's name is wrapped in colour markup. Codes 768 to 771 add a refusal,
            // in-room-battle, in-match or offline message, and any other code shows only the name;
            // the tip stays for 2 s.
            string name = "[FCEA27]" + roomData.receiveName + "[-]";
            switch (roomData.errorCode)
            {
                case 768:
                    name = string.Format("{0}拒绝了您的约战请求", name);
                    break;
                case 769:
                    name = string.Format("{0}在房间对战中", name);
                    break;
                case 770:
                    name = string.Format("{0}在比赛场", name);
                    break;
                case 771:
                    name = string.Format("{0}离线", name);
                    break;
            }
            UIManager.ShowSystemTips(name, UIManager.SystemTipType.ErrorType,2f);
        }
    }
    private void CountingDown()
    {
        // Ticks once a second: SetContext shows 15, the first tick shows 14, and the fifteenth
        // tick shows 0 and closes the dialog.
        countDown--;
        SetTxt();
    }
    private void SetTxt()
    {
        nameTxt.text = string.Format("正在通知[FCEA27]{0}[-] \n倒计时:{1}秒", _cdata.rivalName,countDown);
        if (countDown <= 0)
        {
            CancelInvoke("CountingDown");
            closeView();
        }
    }
    public void SetContext(data.HallChallengeCheckData cdata)
    {
        _cdata = cdata;
        SetTxt();
        // Cancelling first stops a second SetContext from doubling the tick rate; the first tick
        // comes after 1 s.
        CancelInvoke("CountingDown");
        this.InvokeRepeating("CountingDown", 1, 1.0f);
    }

    void closeView()
    {
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(this.gameObject, "hallChallenge/challengeWaitingDlg");
    }
}
