/*
 * Chat phrase panel: show builds or reuses seven ChatItem rows for phrase ids 501 to 507, each row
 * reports its clicks back here, and onClickChatItem plays the phrase through a lazily created
 * ChatUpdataPlay bubble. The object that opened the panel is kept in msgSender until the panel
 * hides. init must run before the first show, because new rows copy its config, sound manager and
 * socket.
 */
using System.Collections;
using UnityEngine;
using GameNet.NetWork;


public  class ChatView:MonoBehaviour{
	

	
	public GameObject ChatContainer;
	public UIGrid ChatGrid;

	public UILabel chatInputLabel;

	public GameObject chatPlayContainer;
	public bool isShow;
	private GlobalConfig globalConfig;
	private GameRoomSocket gameRoomSocket;
	public ChatUpdataPlay chatPlay;

	private Hashtable itemHash = new Hashtable();
	
	GameObject msgSender;
	
	void Start () {
		
	
	}
	void Update () {
		
	
	}
	
	public void init(GlobalConfig globalConfig, GameRoomSocket gameRoomSocket){
		this.globalConfig = globalConfig;
		this.gameRoomSocket = gameRoomSocket;

	}
	
	/// <summary>
	/// While the panel is shown, any hit not tagged "ChatTag" closes it and returns false, and only
	/// a ChatTag hit returns true. While hidden it always returns false.
	/// </summary>
	public bool judgeHit(string hitTag){
		if (isShow) {

			if (hitTag != "ChatTag") {
				hide ();
				return false;
			}
			return true;
		}
		return false;
	}
    
    public void show(GameObject msgSender)
    {
        this.msgSender = msgSender;
        gameObject.SetActiveRecursively(true);
        isShow = true;

        chatInputLabel.text = LangConfig.getString(44);

        ChatItem chatItem = null;
		for(int i = 1;i<=7;i++){
		if(itemHash.ContainsKey("ChatItem_" + (i+500))){
		chatItem = (ChatItem)itemHash["ChatItem_" + (i+500)];
        chatItem.showChatItem(LangConfig.getString(500+i),500+i);
		}else{
			GameObject item = GameObjectHand.creatGameObject(ChatContainer.transform, "room/ChatItem", "ChatItem_" + (i+500));       
			chatItem = item.GetComponent<ChatItem>();
        chatItem.showChatItem(LangConfig.getString(500+i),500+i);

		chatItem.chatPlayContainer = chatPlayContainer;
		chatItem.globalConfig = globalConfig;
		chatItem.soundManager = globalConfig.soundManager;
		chatItem.gameRoomSocket = gameRoomSocket;
        chatItem.msgSender = this.gameObject;

        // Rows are cached under their object name so the next show finds them by the same
        // ChatItem_5xx key and does not create them again.
        itemHash.Add(chatItem.name, chatItem);
		}
		
        }
		
        ChatGrid.repositionNow = true;
		
		
		
    }

	public void onClickChatItem(int id){
		if (chatPlay == null) {
			GameObject go = GameObjectHand.creatGameObject (chatPlayContainer.transform, "room/ChatPlay", "ChatPlay", new Vector3 (200, -96, -100), new Vector3 (1, 1, 1));
			chatPlay = go.GetComponent<ChatUpdataPlay> ();
			go = null;
			Resources.UnloadUnusedAssets ();
		}
		chatPlay.showChatPlay (globalConfig, gameRoomSocket, id);

        // The opener is told "chat" before hide runs, because hide clears msgSender.
        if (msgSender)
        {
            msgSender.SendMessage("choiseChatOrExpress", "chat");
        }
		hide ();
	}
	
	public void hide(){
		isShow = false;
		gameObject.SetActiveRecursively(false);
        msgSender = null;
	}
}
