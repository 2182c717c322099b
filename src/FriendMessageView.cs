/*
 * Lists the player's friend messages in an NGUI grid. It rebuilds the rows from the stored message
 * list each time it is enabled and after a message-delete reply, using the same reuse-or-clone row
 * pooling as the friend list but with no empty-list placeholder.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;

public class FriendMessageView : MonoBehaviour {

	public UIGrid Container;
	public List<FriendMessageItem> Items;
	
	
	private AppController app;
	private LoaderManager loader;

	// Use this for initialization
	void Awake () {
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		// Items[0] is the clone template, so the list needs at least one entry.
		Items[0].gameObject.SetActive(false);
	}
	
	void Start () {
		LoaderManager.RegistListener ("?m=friend&p=action&cmd=delMsg", onDeleteHandler);
	}
	
	void OnEnable() {
		SetContext();
	}
	
	void OnDestroy() {
		CancelInvoke("setReposition");
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delMsg", onDeleteHandler);
	}
	
	void onDeleteHandler(IEventData<string> e){
		SetContext();
		UIManager.ShowSystemTips("删除成功", UIManager.SystemTipType.CommonType, 2f);
	}
	
	public void SetContext () {
		FriendMessageData[] msgList = app.Player.getMyFriendData.getMsgList();
		int needLen = msgList.Length;
		int itemLen = Items.Count;
		
		FriendMessageItem item;
		GameObject itemObj;
		int i=0;
		for(i=0;i<needLen;i++){
			if(itemLen > i){
				Items[i].gameObject.SetActive(true);
				Items[i].SetContext(msgList[i]);
			}else{
				// Clones copy Items[0]; rows past the message count are only hidden, so later
				// rebuilds can reuse them.
				itemObj = (GameObject)Object.Instantiate(Items[0].gameObject);
				itemObj.name = "item" + i;
				itemObj.transform.parent = this.Container.transform;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;
				item = itemObj.GetComponent<FriendMessageItem>();
				item.SetContext(msgList[i]);
				Items.Add(item);
			}
		}
		
		for(;itemLen>i;i++){
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		// A second Reposition runs half a second later, and OnDestroy cancels it.
		Invoke("setReposition",0.5f);
	}
	
	void setReposition(){
		Container.Reposition();
	}
}
