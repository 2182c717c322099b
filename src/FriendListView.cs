/*
 * Shows the player's friends in an NGUI grid, reusing a pool of row items whose first entry is the
 * clone template. Each time the panel is enabled it rebuilds the rows from the stored friend list,
 * then polls online status over the socket at once and every 8 seconds until disabled, skipping
 * polls while the list is empty. Each status reply is stored on the friend data and refreshes the
 * visible rows, and a friend-delete reply from the loader also triggers a rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;
using Elvevex.Net;

public class FriendListView : MonoBehaviour {

	
	public UIGrid Container;
	public List<FriendListItem> Items;
	public GameObject noFriendItem;
	
	private AppController app;
	private LoaderManager loader;
	
	public FriendListView ()
	{
	}
	
	void Awake() {
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		// Items[0] is the template for clones, so the list must hold at least one item; it stays
		// hidden until a friend fills it.
		Items[0].gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start ()
	{
		LoaderManager.RegistListener ("?m=friend&p=action&cmd=delFriend", onDeleteHandler);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnDestroy() {
		CancelInvoke("setReposition");
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delFriend", onDeleteHandler);
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Player_Online_Status, CmdBackEvent);
	}
	
	void OnDisable(){
		CancelInvoke("timerEvent");
	}
	
	void OnEnable() {
		SetContext();
		timerEvent();
		// The first poll runs at once, repeats start 8 seconds later, and OnDisable stops them.
		InvokeRepeating("timerEvent",8,8);
	}
	
	void timerEvent(){
		int[] mids = app.Player.getMyFriendData.getFriendMidList();
		if(mids.Length!=0){
			// The listener is added before sending, and CmdBackEvent removes it, so each
			// registration serves one reply.
			SocketManager.RegistListener(CmdServer.Cmd_Back_Player_Online_Status, CmdBackEvent);
			SocketManager.Instance.Sender.sendRequestFriendStatus(mids);
		}
	}
	
	void CmdBackEvent(IEventData<CmdServer> data) {
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Player_Online_Status, CmdBackEvent);
		EventData<CmdServer, Dictionary<int,int>> ed = (EventData<CmdServer, Dictionary<int,int>>) data;
		AppController.Instance.Player.getMyFriendData.setStatusArr(ed.Data);
		RefreshStatus();
	}
	
	void showFriendList(bool hasFriend){
		Container.gameObject.SetActive(hasFriend);
		noFriendItem.SetActive(!hasFriend);
	}
	
	void onDeleteHandler(IEventData<string> e){
		SetContext();
	}
	
	public void SetContext () {
		FriendData[] friendList = app.Player.getMyFriendData.getFriendList();
		showFriendList(friendList.Length!=0);
		int needLen = friendList.Length;
		int itemLen = Items.Count;
		
		FriendListItem item;
		GameObject itemObj;
		int i=0;
		// Row i reuses Items[i] when it exists and otherwise clones Items[0]; e.g. with 3 items
		// and 5 friends, items 0-2 are reused and clones item3 and item4 are appended. Items[0] is
		// reactivated at i=0 before any clone is made, so clones start active.
		for(i=0;i<needLen;i++){
			if(itemLen > i){
				Items[i].gameObject.SetActive(true);
				Items[i].SetContext(friendList[i]);
			}else{
				itemObj = (GameObject)Object.Instantiate(Items[0].gameObject);
				itemObj.name = "item" + i;
				itemObj.transform.parent = this.Container.transform;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.transform.localScale = Vector3.one;
				item = itemObj.GetComponent<FriendListItem>();
				UIPanel panel = item.GetComponent<UIPanel>();
				// Any UIPanel copied onto the clone is removed, so rows do not carry their own
				// panel.
				if(panel!=null){
					Destroy(panel);
				}
				item.SetContext(friendList[i]);
				Items.Add(item);
			}
		}
		
		// Leftover rows are hidden, not destroyed; with 5 items and 2 friends, items 2-4 are
		// hidden for later reuse.
		for(;itemLen>i;i++){
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		// The grid is laid out now and once more half a second later; OnDestroy cancels the
		// pending call.
		Invoke("setReposition",0.5f);
	}
	
	void setReposition(){
		Container.Reposition();
	}

	public void RefreshStatus(){
		int count = Items.Count;
		foreach(FriendListItem item in Items){
			if(NGUITools.GetActive(item.gameObject)){
				item.refreshStatus();
			}
		}
	}
}
