/*
 * Shows one player found by ID search, with a button for sending a friend request. SetContext
 * renders name, level, title, id and photo, and puts the button in one of three states. After the
 * add request returns, the row is rendered again with the server's data. FriendAddView reuses the
 * same row object for each search.
 */
using UnityEngine;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;
public class FriendAddItem : MonoBehaviour {
	
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel idTxt;
	public UILabel relationTxt;
	public UISprite btnBg;
	public GameObject addBtn;
	public UIPhoto photo;
	
	private FriendData _data;
	
	private bool _isCalling;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addFriend", onAddHandler);
	}
	
	public void SetContext(FriendData obj)
	{
		_data = obj;
		
		if(_data != null)
		{
			nameTxt.text = _data.name;
		 	// The level comes from experience; the title comes from experience with a point value
		 	// of 0.
		 	levelTxt.text = string.Format("[4DED45]Lv.{0}[-] [F6E731]{1}[-]", AppController.Instance.XConfig.LevelSets.GetLevelByExp(_data.exp).Level, AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(_data.exp, 0));
		 	idTxt.text = string.Format("(游戏ID: {0})", _data.mid);
		 	photo.SetPlayer(getPlayer());
		 	
		 	// The button is reset to the enabled green state first, because a reused row may still
		 	// show the grey state of an earlier player.
		 	relationTxt.text = "添加好友";
		 	btnBg.color = Helper.getColor(97, 223, 56);
		 	addBtn.GetComponent<BoxCollider>().enabled = true;
		 	// The own-id check is tested before friendType. Both cases grey the button and disable
		 	// its collider so it cannot be clicked.
		 	if(_data.mid == AppController.Instance.Player.Mid)
		 	{
		 		relationTxt.text = "[332E28]自己";
		 		btnBg.color = Color.gray;
				addBtn.GetComponent<BoxCollider>().enabled = false;
		 	}
		 	else if(_data.friendType == 1)
		 	{
		 		relationTxt.text = "[332E28]已添加";
		 		btnBg.color = Color.gray;
		 		addBtn.GetComponent<BoxCollider>().enabled = false;
		 	}
		 	
		}
	}
	
	
	/** 添加好友
	*/
	private void onClickAdd()
	{
		// Repeats the two SetContext checks, each with an error tip.
		if(_data.mid == AppController.Instance.Player.Mid)
		{
			UIManager.ShowSystemTips("不能添加自己为好友", UIManager.SystemTipType.ErrorType, 2);
			return;
		}
		
		if(_data.friendType == 1)
		{
			UIManager.ShowSystemTips("对方已经是您的好友了", UIManager.SystemTipType.ErrorType, 2);
			return;
		}
		
		 // _isCalling blocks a second request until onAddHandler runs; the listener is registered
		 // for that one response only.
		 if(!_isCalling)
		{
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=addFriend", onAddHandler);
			LoaderManager.Instance.PhpCaller.CallAddFriendByMid(_data.mid);
		}
		
	}

	private void onAddHandler(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addFriend", onAddHandler);
		_isCalling = false;
		
		EventData<string, FriendData> data = e as EventData<string, FriendData>;
		if(data.Data != null)
		{
			// On success, the returned FriendData replaces the row's data, so the re-render below
			// shows the server's state. Without data, the old data is rendered again.
			_data = data.Data as FriendData;
			
			UIManager.ShowSystemTips("添加好友成功", UIManager.SystemTipType.CommonType, 2);
		}
		SetContext(_data);
	}
	
	private PlayerData getPlayer()
	{
		// Builds a PlayerData holding only id, sex and icon, which is passed to the photo widget.
		PlayerData p = new PlayerData();
		p.Mid = _data.mid;
		p.Sex = _data.sex;
		p.Icon = _data.icon;
		return p;
	}
	
	
	private void onPlayerView()
	{
		SoundEffect.PlayBtnEffect();
		PlayerView playerView = UIManager.Instance.CreateUI<PlayerView>("playerInfo/PlayerView", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
		playerView.SetContext(_data.mid);
	}
	
}
