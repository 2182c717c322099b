/*
 * One row of the preset chat list: ChatView sets its text, id and references, and a click plays
 * the menu sound and sends the id back to msgSender through SendMessage.
 */
using UnityEngine;
using GameNet.NetWork;

public class ChatItem : MonoBehaviour
{
	

	
	public UILabel msgLabel;

	public GameObject chatPlayContainer;

	public GlobalConfig globalConfig;
	public SoundManager soundManager;
	public GameRoomSocket gameRoomSocket;

	public GameObject msgSender;

	public UISlicedSprite go;
	
	// Use this for initialization
	void Start ()
	{
		
	
	}
	
	// Update is called once per frame
	void Update ()
	{		
	
	}

	int id;
	public void showChatItem (string msg,int id)
	{
		this.id=id;
		gameObject.SetActiveRecursively (true);
		msgLabel.text = msg;
		go.color = new Color (1, 1, 1, 0);
		// Even ids get a faint background so rows alternate, e.g. 502 shows at alpha 0.1 while 501
		// stays transparent.
		if (id % 2 == 0) {
						go.color = new Color (1, 1, 1, 0.1f);
				}
	}
	public void hideChatItem ()
	{
		gameObject.SetActiveRecursively (false);
		msgLabel.text = string.Empty;
	}

    public void onClickChatItem()
    {
        soundManager.PlaySound(soundManager.menu.clip, 0.6f);
        
		msgSender.SendMessage("onClickChatItem",id);
    }
}
