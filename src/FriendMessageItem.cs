/*
 * Renders one friend message with its text and, depending on the message type, an add-friend
 * button. It sends add or delete requests through the loader, and a flag keeps at most one request
 * open per row.
 */
using UnityEngine;
using Elvevex.Events;

public class FriendMessageItem : MonoBehaviour {

	public UILabel msgContent;
	public UILabel btnLabel;
	public GameObject btnObj;
	public UISprite btnBg;
	
	private FriendMessageData _data;
	/// <summary>
	/// Set on click and cleared in the matching reply handler, so taps while a request is pending
	/// send nothing.
	/// </summary>
	private bool _isCalling = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy() {
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delMsg", onDeleteHandler);
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addFriend", onAddHandler);
		_isCalling = false;
	}
	
	void onClickAdd(){
		if(!_isCalling){
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=addFriend", onAddHandler);
			LoaderManager.Instance.PhpCaller.CallAddFriendByMid(_data.fromMid);
		}
	}
	
	void onAddHandler(IEventData<string> e){
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addFriend", onAddHandler);
		_isCalling = false;
		EventData<string,FriendData> ed = (EventData<string,FriendData>)e;
		if(ed.Data!=null){
			UIManager.ShowSystemTips("添加好友成功",UIManager.SystemTipType.CommonType, 2f);
		}
		// Re-running SetContext with the same data re-checks isMyFriend, so after a successful add
		// the button turns grey and stops taking clicks.
		SetContext(_data);
	}
	
	void onClickDelete(){
		SoundEffect.PlayBtnEffect();
		if(!_isCalling){
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=delMsg", onDeleteHandler);
			LoaderManager.Instance.PhpCaller.CallDeleteFriendMsg(_data.id);
		}
	}
	
	void onDeleteHandler(IEventData<string> e){
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delMsg", onDeleteHandler);
		_isCalling = false;
		UIManager.ShowSystemTips("删除成功", UIManager.SystemTipType.CommonType, 2f);
	}
	
	public void SetContext(FriendMessageData obj){
		_data = obj;
		if(_data!=null){
			msgContent.text = _data.msg;
			btnObj.SetActive(true);
			// Type 1 offers add-friend unless the sender already is a friend, and type 2 hides the
			// button. Any other type leaves the button shown with its previous label and colour.
			switch(_data.mtype){
			case 1:
				if(AppController.Instance.Player.getMyFriendData.isMyFriend(_data.fromMid)){
					btnLabel.text = "[332E28]已添加";
					btnObj.GetComponent<BoxCollider>().enabled = false;
					btnBg.color = Color.gray;
				}else{
					btnLabel.text = "添加好友";
					btnObj.GetComponent<BoxCollider>().enabled = true;
					btnBg.color = Helper.getColor(97,223,56);
				}
				break;
			case 2:
				btnObj.SetActive(false);
				break;
			}
			
		}
	}
}
