/*
 * A confirmation dialog for deleting one friend, opened from FriendListItem with that friend's
 * data. Confirming sends a single delete request guarded by _isCalling. The result event, whatever
 * it carries, removes the listener, closes the dialog and shows a success tip. OnDestroy removes
 * the listener if the dialog closes first.
 */
using UnityEngine;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;

public class FriendDeleteComfirmDlg : MonoBehaviour {
	
	public UILabel nameTxt;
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
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delFriend", onDeleteHandler);
		_isCalling = false;
	}
	
	public void SetContext(FriendData data)
	{
		_data = data;
		// A null friend leaves the prompt label as it was.
		if(_data != null)
		{
			nameTxt.text = string.Format("确认将[FCEA27]{0}[-]从我的好友列表中删除?", _data.name);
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
	
	private void onClickDelete()
	{
		SoundEffect.PlayBtnEffect();
		if(!_isCalling)
		{
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=delFriend", onDeleteHandler);
			LoaderManager.Instance.PhpCaller.CallDeleteFriendByMid(_data.mid);
		}
	}
	
	
	private void onDeleteHandler(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delFriend", onDeleteHandler);
		_isCalling = false;
		
		closeView();
		UIManager.ShowSystemTips("删除好友成功", UIManager.SystemTipType.CommonType,2);
	}
	
	
	private void closeView()
	{
		SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
        // This is the same resource path FriendListItem uses when it creates the dialog.
        UIManager.Instance.CloseAndDispose(this.gameObject, "friend/FriendDeleteConfirmDlg");
	}
}
