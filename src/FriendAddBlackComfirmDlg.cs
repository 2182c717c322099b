/*
 * A confirmation dialog for blacklisting one player. SetContext writes the prompt, and the confirm
 * handler sends the add-blacklist request once. The result closes the dialog only when it carries
 * data. FriendBlackView opens this dialog with its search result.
 */
using UnityEngine;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;

public class FriendAddBlackComfirmDlg : MonoBehaviour {
	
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
		// Drops the listener in case the dialog is destroyed while a request is still pending.
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addBlack", onBlackResult);
		_isCalling = false;
	}
	
	public void SetContext(FriendData data)
	{
		_data = data;
		if(_data != null)
		{
			nameTxt.text = string.Format("确认将[FCEA27]{0}[-]加入黑名单？加入黑名单后，ta将无法对你发起约战请求、围观。", _data.name);
		}
		else
		{
			nameTxt.text = string.Empty;
		}
	}
	
	private void onClickDelete()
	{
		SoundEffect.PlayBtnEffect();
		
		if(!_isCalling)
		{
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=addBlack", onBlackResult);
			LoaderManager.Instance.PhpCaller.CallAddBlackByMid(_data.mid.ToString());
		}
	}
	
	private void onBlackResult(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addBlack", onBlackResult);
		_isCalling = false;
		
		EventData<string, FriendData> data = e as EventData<string, FriendData>;
		// With no data, the dialog stays open; because _isCalling was cleared, the request can be
		// sent again.
		if(data.Data != null)
		{
			UIManager.ShowSystemTips("添加成功", UIManager.SystemTipType.CommonType,2);
			closeView();
		}
	}
	
	private void closeView()
	{
		SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
        // This is the same resource path FriendBlackView uses to create the dialog.
        UIManager.Instance.CloseAndDispose(this.gameObject, "friend/FriendAddBlackConfirmDlg");
	}
}
