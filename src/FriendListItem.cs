/*
 * Shows one friend with level, id, photo and a challenge button that depends on online status.
 * Pressing the button sends a rival check over the socket. Every row listens for the check result,
 * but the handler acts only in the row whose friend id matches the returned rival id: on success
 * it opens HallChallengeView, otherwise it updates the status and shows a tip. refreshStatus
 * derives the offline marker and the button state from onlineStatus.
 */
using UnityEngine;
using data;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;

public class FriendListItem : MonoBehaviour {
	
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel idTxt;
	public UISprite btnBg;
	public UILabel btnLabel;
	public GameObject offlineItem;
	public GameObject challengeBtn;
	public UIPhoto photo;
	
	private FriendData _data;
	private bool _isCalling;
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
		// Each row registers this listener for its own lifetime and removes it in OnDestroy.
		SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy()
	{
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Challenge_Rival_Check, onCheckHandler);
	}
	
	public void SetContext(FriendData obj)
	{
		_data = obj;
		
		if(_data != null)
		{
			nameTxt.text = _data.name;
			levelTxt.text = string.Format("[4DED45]Lv.{0}[-] [F6E731]{1}[-]", AppController.Instance.XConfig.LevelSets.GetLevelByExp(_data.exp).Level, AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(_data.exp, 0));
		 	idTxt.text = string.Format("(游戏ID: {0})", _data.mid);
		 	photo.SetPlayer(getPlayer());
			refreshStatus();
		}
	}
	
	private void onClickChallenge()
	{
		SoundEffect.PlayBtnEffect();
		//onlineStatus   2：大厅中 3 : 包间中
		if(!_isCalling)
		{
			// Stays set until a check result arrives, so each row has at most one pending check.
			_isCalling = true;
			SocketManager.Instance.Sender.sendRequestChallengeRivalCheck(_data.mid, _data.name);
		}
	}
	
	
	private void onCheckHandler(IEventData<CmdServer> data)
	{
		// Cleared in every row on any result, not only in the matching row.
		_isCalling = false;
		EventData<CmdServer, HallChallengeCheckData>  e = data as EventData<CmdServer, HallChallengeCheckData>;
			
		HallChallengeCheckData cdata = e.Data;
		// A successful check opens the challenge view only in the row whose friend was challenged.
		if(cdata.succ && _data.mid == cdata.rivalMid)
		{
			HallChallengeView view = UIManager.Instance.CreateUI<HallChallengeView>("hallChallenge/challengeRoomView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
			view.SetContexts(cdata);
		}
		else
		{
			if(_data.mid == cdata.rivalMid)
			{
				//1. 不在线 2. 在大厅 3. 在房间待准备阶段 4. 在房间对战阶段 
				//对战需要玩家的状态是2 和3， 如果服务器返回的不是这样的状态，都需要提示对方状态， 同时刷新界面
				_data.onlineStatus = cdata.status;
				// The button is redrawn from the status the server just returned.
				refreshStatus();
				// Example: status 1 gives "{0}离线", which is formatted with "对方".
				UIManager.ShowSystemTips(string.Format(getStatusStr(cdata), "对方"), UIManager.SystemTipType.ErrorType, 2);
			}
		}
	}
	
	/**删除好友
	*/
	private void onClickDelete()
	{
		FriendDeleteComfirmDlg view = UIManager.Instance.CreateUI<FriendDeleteComfirmDlg>("friend/FriendDeleteConfirmDlg", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
		view.SetContext(_data);
	}
	
	private PlayerData getPlayer()
	{
		PlayerData p = new PlayerData();
		p.Mid = _data.mid;
		p.Sex = _data.sex;
		p.Icon = _data.icon;
		return p;
	}
	
	private string getStatusStr(HallChallengeCheckData cdata)
	{
		// An unknown status with no matching error code returns an empty string, so the tip is
		// empty.
		string msg = string.Empty;
		switch(cdata.status)
		{
		case 1:
			msg = "{0}离线";
			break;
		
		case 2:
			msg = "{0}在大厅";	
			break;
		
		case 3:
			msg = "{0}在房间等待中";	
			break;
		
		case 4:
			msg = "{0}在房间对战中";	
			break;
		case 5:
			msg = "{0}在比赛场";	
			break;
		}
		
		// Error codes 772 and 773 override the status text. Their messages have no {0}, so the
		// later Format leaves them unchanged.
		switch(cdata.errorCode)
		{
			case 772:
				msg = "对方版本与您不一致，无法约战";
				break;
			case 773:
			    msg = "对方版本过低，无法约战";
				break;
		}	
		return msg;
	}
	
	
	public void refreshStatus()
	{
		// The offline marker appears only for status 1.
		offlineItem.SetActive(_data.onlineStatus == 1);
		
		if(_data.onlineStatus == 2 || _data.onlineStatus == 3)
		{
	 		btnBg.color = Helper.getColor(97, 223, 56);
	 		btnLabel.text = "约战";
		}
		else
		{
	 		btnBg.color = Color.gray;
			btnLabel.text = "[332E28]约战";
		}
		
		// The button is clickable only in status 2 or 3. Any other value greys the button and
		// disables its collider.
		challengeBtn.GetComponent<BoxCollider>().enabled = (_data.onlineStatus == 2 || _data.onlineStatus == 3);
	}
	
	private void onPlayerView()
	{
		SoundEffect.PlayBtnEffect();
		PlayerView playerView = UIManager.Instance.CreateUI<PlayerView>("playerInfo/PlayerView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
		playerView.SetContext(_data.mid);
	}
	
}
