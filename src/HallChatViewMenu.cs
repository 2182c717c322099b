/*
 * Context menu for another player's chat row, opened by HallChatView with that row's data. Its
 * buttons show the player's profile, shield them through the shared shield list that HallChatView
 * filters on, report them, or request a challenge. The profile, shield and report actions then
 * close the menu. Shield and report also broadcast an event that HallChatView turns into a system
 * notice.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;
using data;

public class HallChatViewMenu : MonoBehaviour
{
	public UILabel LbName;
	private ChatPublicData chatData;
    /// <summary>
    /// Set while a challenge check awaits its reply. Further challenge clicks are ignored until the
    /// reply arrives.
    /// </summary>
    private bool _isCalling = false;

	public void SetContext (ChatPublicData data)
	{
		gameObject.SetActive(true);
		chatData = data;
		LbName.text = chatData.Name;
	}

	private void onClickUserinfo ()
	{
		PlayerView view = UIManager.Instance.CreateUI<PlayerView>("playerInfo/PlayerView",transform.parent,true,UIManager.UILayer.LayerDialog,true);
		view.SetContext(chatData.Mid);
		onClickClose();
	}

	private void onClickShield ()
	{
		XGameData data = AppController.Instance.XData;
		if(data.LstShield == null)
		{
			// The shield list is created on first use.
			data.LstShield = new List<int>();
		}
		data.LstShield.Add(chatData.Mid);
		UIManager.Instance.Message.Boardcast<ChatPublicData>("chat_click_shield",chatData);
		onClickClose();
	}

	private void onClickReport ()
	{
		LoaderManager.Instance.PhpCaller.CallPlayerReport(chatData.Mid, chatData.Message);
		UIManager.Instance.Message.Boardcast<ChatPublicData>("chat_click_report",chatData);
		onClickClose();
	}
	
	private void onClickClose()
	{
		SoundEffect.PlayBtnEffect();
		gameObject.SetActive(false);
	}

	private void onClickChallenge()
	{
		SoundEffect.PlayBtnEffect();
        if (!_isCalling)
        {
            // A player id of 0 sends no request. The reply listener is registered only for this
            // request and is removed in onCheckHandler.
            if (0 != chatData.Mid)
            {
                _isCalling = true;
                SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
                SocketManager.Instance.Sender.sendRequestChallengeRivalCheck(chatData.Mid, chatData.Name);
            }
        }

	}

	private void onCheckHandler(IEventData<CmdServer> data)
	{
        // Unregistering and clearing the flag first lets a new challenge be requested whatever the
        // reply says.
        SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
        _isCalling = false;
		EventData<CmdServer, HallChallengeCheckData> e = data as EventData<CmdServer, HallChallengeCheckData>;
		HallChallengeCheckData cdata = e.Data;
        if (cdata.succ)
        {
			HallChallengeView view = UIManager.Instance.CreateUI<HallChallengeView>("hallChallenge/challengeRoomView", 
                                            UIManager.Instance.UIContainer, true, 
                                            UIManager.UILayer.LayerDialog, true);
			view.SetContexts(cdata);
        }
        else
        {
            // On failure, the status text's placeholder is filled with a fixed word for the other
            // player.
            UIManager.ShowSystemTips(string.Format(getStatusStr(cdata), "对方"), UIManager.SystemTipType.ErrorType, 2f);
        }
	}

    private string getStatusStr(HallChallengeCheckData cdata)
    {
        string content = string.Empty;
        // The status picks a text with a {0} placeholder. A matching errorCode then replaces it
        // with a fixed sentence. When neither matches, the result is empty.
        switch(cdata.status)
        {
            case 1: content = "{0}离线";
                break;
            case 2: content = "{0}在大厅";
                break;
            case 3: content = "{0}在房间等待中";
                break;
            case 4: content = "{0}在房间对战中";
                break;
            case 5: content = "{0}在比赛场";
                break;
        }
        switch(cdata.errorCode)
        {
            case 772: content = "对方版本与您不一致，无法约战";
                break;
            case 773: content = "对方版本过低，无法约战";
                break;
        }
        return content;
    }
}
