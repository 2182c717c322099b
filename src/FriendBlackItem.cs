/*
 * Renders one blacklisted player as a row showing name, level and title, id and photo. The row can
 * open the remove-from-blacklist dialog or the player's profile. FriendBlackView clones these rows
 * and fills them.
 */
using UnityEngine;

using Elvevex;
using Elvevex.Net;
using Elvevex.Events;


public class FriendBlackItem : MonoBehaviour {
	
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel idTxt;
	public UILabel offlineTxt;
	public UIPhoto photo;
	
	private FriendData _data;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy()
	{
		
	}
	
	/**
	*移除黑名单
	*/
	private void onRomveBlack()
	{
		// The dialog receives this row's FriendData. The list refresh after removal comes from
		// FriendBlackView's delBlack listener.
		FriendDeleteBlackComfirmDlg view = UIManager.Instance.CreateUI<FriendDeleteBlackComfirmDlg>("friend/FriendDeleteBlackComfirmDlg", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
		view.SetContext(_data);
	}
	
	public void SetContext(FriendData obj)
	{
		_data = obj;
		
		// A null entry leaves the labels from the row's previous use unchanged.
		if(_data != null)
		{
			nameTxt.text = _data.name;
			// The level comes from experience; the title uses experience with a point value of 0.
			levelTxt.text = string.Format("[4DED45]Lv.{0}[-] [F6E731]{1}[-]", AppController.Instance.XConfig.LevelSets.GetLevelByExp(_data.exp).Level, AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(_data.exp, 0));
			idTxt.text = string.Format("(游戏ID: {0})", _data.mid);
			photo.SetPlayer(getPlayer());
		}
	}
	
	private PlayerData getPlayer()
	{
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
