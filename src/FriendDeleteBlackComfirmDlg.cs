/*
 * A confirmation dialog for taking one player off the blacklist, opened by FriendBlackItem. The
 * confirm handler sends one delete request. Any result event closes the dialog with a success tip,
 * without inspecting the response.
 */
using UnityEngine;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;

public class FriendDeleteBlackComfirmDlg : MonoBehaviour {
	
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
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delBlack", onDeleteHandler);
		_isCalling = false;
	}
	
	public void SetContext(FriendData data)
	{
		_data = data;
		if(_data != null)
		{
			nameTxt.text = string.Format("确认将[FCEA27]{0}[-]移除黑名单?", _data.name);
		}
	}
	
	private void onClickDelete()
	{
		SoundEffect.PlayBtnEffect();
		// _isCalling blocks repeat taps until the result arrives, and OnDestroy removes the
		// listener if no result comes.
		if(!_isCalling)
		{
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=delBlack", onDeleteHandler);
			LoaderManager.Instance.PhpCaller.CallDeleteBlackByMid(_data.mid);
		}
	}
	
	
	private void onDeleteHandler(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delBlack", onDeleteHandler);
		_isCalling = false;
		
		closeView();
		UIManager.ShowSystemTips("删除成功", UIManager.SystemTipType.CommonType,2);
	}
	
	
	private void closeView()
	{
		SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
        // This is the same resource path FriendBlackItem uses when it creates the dialog.
        UIManager.Instance.CloseAndDispose(this.gameObject, "friend/FriendDeleteBlackComfirmDlg");
	}
}
