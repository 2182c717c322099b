/*
 * Hosts the four friend tabs and keeps the SelectBox highlights and panel visibility in step with
 * the index in current. A Start that finds isInit false requests all friend data, and when it
 * arrives only the open tab is refreshed, with the list tab also asking the socket for online
 * status. The unread-message tag mirrors a flag on the friend data and is cleared when the message
 * tab opens.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;
using Elvevex.Net;

public class FriendView : MonoBehaviour {

	public SelectBox friendBtn;
	public SelectBox addBtn;
	public SelectBox msgBtn;
	public SelectBox blackBtn;
	
	public FriendListView friendView;
	public FriendAddView addView;
	public FriendMessageView msgView;
	public FriendBlackView blackView;
	
	public GameObject msgTag;
	
	private int current;
	
	/// <summary>
	/// Static, so once any instance has received the full data, later instances skip the request.
	/// </summary>
	public static bool isInit = false;
	
	// Use this for initialization
	void Start () {
		if(!isInit){
			LoaderManager.RegistListener("?m=friend&p=action&cmd=getAllList",onDataReady);
			LoaderManager.Instance.PhpCaller.CallFriendSystemData();
		}
		msgTag.SetActive(AppController.Instance.Player.getMyFriendData.ShowMsgTag);
	}
	
	void OnDestroy() {
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=getAllList", onDataReady);
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Player_Online_Status, CmdBackEvent);
	}
	
	void onDataReady(IEventData<string> e){
		isInit = true;
		msgTag.SetActive(AppController.Instance.Player.getMyFriendData.ShowMsgTag);
		int[] mids = null;
		// current stays 0 until a tab is chosen, and in that case no view is refreshed and no
		// status is requested.
		switch(current){
		case 1:
			friendView.SetContext();
			mids = AppController.Instance.Player.getMyFriendData.getFriendMidList();
			break;
		case 2:
			addView.SetContext();
			break;
		case 3:
			msgView.SetContext();
			break;
		case 4:
			blackView.SetContext();
			break;
		}
		if(mids!=null){
			SocketManager.RegistListener(CmdServer.Cmd_Back_Player_Online_Status, CmdBackEvent);
			SocketManager.Instance.Sender.sendRequestFriendStatus(mids);
		}
	}
	
	void CmdBackEvent(IEventData<CmdServer> data) {
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Player_Online_Status, CmdBackEvent);
		EventData<CmdServer, Dictionary<int,int>> ed = (EventData<CmdServer, Dictionary<int,int>>) data;
		AppController.Instance.Player.getMyFriendData.setStatusArr(ed.Data);
		// The stored status is always updated, but the list is rebuilt only if the list tab is
		// still open when the reply comes.
		if(current==1){
			friendView.SetContext();
		}
	}
	
	void onClickFriendList(bool selected){
		if(selected){
			setBoxView(1);
		}
	}
	
	void onClickAddFriend(bool selected){
		if(selected){
			setBoxView(2);
		}
	}
	
	void onClickMsg(bool selected){
		if(selected){
			setBoxView(3);
			msgTag.SetActive(false);
			AppController.Instance.Player.getMyFriendData.ShowMsgTag = false;
		}
	}
	
	void onClickBlack(bool selected){
		if(selected){
			setBoxView(4);
		}
	}
	
	void showSelectedView(){
		friendView.gameObject.SetActive(current==1);
		addView.gameObject.SetActive(current==2);
		msgView.gameObject.SetActive(current==3);
		blackView.gameObject.SetActive(current==4);
	}
	
	public void setBoxView(int index){
		// Returning early keeps a repeat selection from replaying the click sound.
		if(current==index){
			return;
		}
		SoundEffect.PlayBtnEffect();
		current = index;
		
		friendBtn.Selected = current==1;
		addBtn.Selected = current==2;
		msgBtn.Selected = current==3;
		blackBtn.Selected = current==4;
		
		// Activating a panel runs its OnEnable, which for the list and message views rebuilds
		// their rows.
		showSelectedView();
		
	}
	
	void CloseView(){
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(this.gameObject ,"friend/FriendView");
	}
}
