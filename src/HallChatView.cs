/*
 * Shows public hall chat as a one-line preview label plus a dialog whose rows stack downward
 * inside a draggable container. Socket chat messages pass a shield filter and then update both
 * views. Menu events from rows add local system notices. Rows are kept in a queue capped at
 * Max_Chats. scrollY, topY and bomY bound how far the container can be dragged. Start must run
 * before messages arrive, since it creates the queue and reads the scroll bounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;

public class HallChatView : MonoBehaviour
{
	/// <summary>
	/// Row cap: once it is reached, the oldest row is recycled to the bottom instead of
	/// instantiating a new one.
	/// </summary>
	public const int Max_Chats = 100;
	public GameObject ObjChatSimple;
	public GameObject ObjChatDialog;
	public UILabel LbChatSimpleText;
	public GameObject ChatContainer;
	public HallChatViewItem ChatItem;
	public HallChatViewMenu ChatMenu;
	public Tabbox TbChat;
	public UIInput InputChat;

	private AppController app;
	private CmdSender sender;

	/// <summary>
	/// Time.time of the last accepted send. It is only updated on success, so refused attempts
	/// don't extend the throttle.
	/// </summary>
	private float lastTime;
	/// <summary>
	/// Sum of the heights of every row placed so far; the next row goes at y = -scrollY. It only
	/// grows, including when rows are recycled.
	/// </summary>
	private float scrollY;
	/// <summary>
	/// Replaced in Start by the container's starting y. topY is the lowest y the container may
	/// take, and bomY + scrollY is the highest.
	/// </summary>
	private float topY = 173;//scroll view area
	private float bomY = -173;//scroll view area
	private Queue<HallChatViewItem> lstChatItem;

	// Use this for initialization
	void Start ()
	{
		app = AppController.Instance;
		sender = SocketManager.Instance.Sender;

		SocketManager.RegistListener (CmdServer.Cmd_Chat_Public_Message, onServerHandler);
		UIManager.RegistListener ("chat_click_item", onUIManagerHandler);
		UIManager.RegistListener ("chat_click_shield", onUIManagerHandler);
		UIManager.RegistListener ("chat_click_report", onUIManagerHandler);

		lstChatItem = new Queue<HallChatViewItem> ();

		ObjChatDialog.SetActive (false);

		LbChatSimpleText.text = string.Format("[963636][{0}]: [-]{1}", "系统消息", "请文明聊天，发表不当言论可能会被封号");

		TbChat.IsTab = true;

		topY = ChatContainer.transform.localPosition.y;
		bomY = -topY;
		// Drags on the container's parent and on each row all feed onScrollChat.
		UIEventListener chatListener = UIEventListener.Get(ChatContainer.transform.parent.gameObject);
		chatListener.onDrag += onScrollChat;
	}
	
	void OnDestroy ()
	{
		SocketManager.RemoveListener (CmdServer.Cmd_Chat_Public_Message, onServerHandler);
		UIManager.RemoveListener ("chat_click_item", onUIManagerHandler);
		UIManager.RemoveListener ("chat_click_shield", onUIManagerHandler);
		UIManager.RemoveListener ("chat_click_report", onUIManagerHandler);
	}

	private void onServerHandler (IEventData<CmdServer> e)
	{
		switch (e.EventKey)
		{
		case CmdServer.Cmd_Chat_Public_Message:
			EventData<CmdServer, ChatPublicData> ed = e as EventData<CmdServer,ChatPublicData>;
			ChatPublicData data = ed.Data;
			// A null shield list means nobody is shielded. A shielded sender's message updates
			// neither the preview nor the dialog.
			if(app.XData.LstShield == null || !(app.XData.LstShield.Contains(data.Mid)))
			{
				updateSimpleChatText(data);
				updateChatDialog(data);
			}
			break;
		}
	}

	private void onUIManagerHandler (IEventData<string> e)
	{
		switch (e.EventKey)
		{
		case "chat_click_item":
			EventData<string,ChatPublicData> ep = e as EventData<string,ChatPublicData>;
			ChatMenu.SetContext(ep.Data);
			break;
		case "chat_click_shield":
			EventData<string,ChatPublicData> eds = e as EventData<string,ChatPublicData>;
			showSysMessage(string.Format("您已屏蔽玩家 [364797][{0}][-]",eds.Data.Name));
			break;
		case "chat_click_report":
			EventData<string,ChatPublicData> eda = e as EventData<string,ChatPublicData>;
			showSysMessage(string.Format("您已举报玩家 [364797][{0}][-]",eda.Data.Name));
			break;
		}
	}

	private void updateSimpleChatText (ChatPublicData chatData)
	{
		switch (chatData.MsgType)
		{
		case SenderType.PlayerMessage:
			string fmt = chatData.Mid != app.Player.Mid ? "[364797][{0}]: [-]{1}" : "[52DB64][{0}]: [-]{1}";
			LbChatSimpleText.text = string.Format(fmt, chatData.Name, chatData.Message);
			break;
		case SenderType.SystemMessage:
			LbChatSimpleText.text = string.Format("[963636][{0}]: [-]{1}", chatData.Name, chatData.Message);
			break;
		}
	}

	private void updateChatDialog (ChatPublicData chatData)
	{
		//chat content full
		HallChatViewItem item;
		// The oldest row leaves the top, so topY rises by its height. This keeps clamped drags
		// from scrolling into the space it left.
		if (lstChatItem.Count >= Max_Chats)
		{
			item = lstChatItem.Dequeue();
			float size = item.GetVerticalSize();
			topY += size;
		}
		else
		{
			GameObject go = Instantiate(ChatItem.gameObject) as GameObject;
			go.transform.parent = ChatContainer.transform;
			go.transform.localScale = Vector3.one;
			item = go.GetComponent<HallChatViewItem>();
			UIEventListener chatListener = UIEventListener.Get(go);
			chatListener.onDrag += onScrollChat;
		}

		item.SetContext(chatData);
		item.transform.localPosition = new Vector3(0, -scrollY, 0);
		lstChatItem.Enqueue(item);
		scrollY += item.GetVerticalSize();

		// Past 300 of content, the container is tweened so the newest row is in view. With topY
		// 173, bomY is -173, and scrollY 320 gives a target y of 147.
		if(scrollY > 300)
		{
			TweenPosition.Begin(ChatContainer,0.1f,new Vector3(0,bomY + scrollY,0));
		}
	}

	private void onScrollChat (GameObject go, Vector2 delta)
	{
		NGUITools.DontSendClickEvent();
        ChatContainer.transform.localPosition += new Vector3(0, delta.y, 0);
        fixedScrollPosition(delta);
	}

	private void onClickChat()
	{
		ObjChatDialog.SetActive(true);
		TweenAlpha.Begin(ObjChatDialog,0,0);
		TweenAlpha.Begin(ObjChatDialog,0.3f,1);
	}

	private void onClickSend()
	{
		// Checks run in order: chat disabled, empty input, then a throttle refusing sends within 2
		// seconds of the last one. For example, after a send at 10.0, a try at 11.5 is refused and
		// one at 12.1 goes through. Each refusal only adds a local system row.
		if(!TbChat.IsTab)
		{
			showSysMessage("您已关闭世界聊天功能，无法发送聊天消息");
			return;
		}

		if(string.IsNullOrEmpty(InputChat.text))
		{
			showSysMessage("请输入聊天内容！");
			return;
		}

		if(Time.time - lastTime <= 2)
		{
			showSysMessage("请文明聊天，禁止刷屏");
			return;
		}

		ChatPublicData data;
		data = new ChatPublicData();
		data.Mid = app.Player.Mid;
		data.Name = app.Player.Name;
		data.UserType = 0;
		data.MsgType = SenderType.PlayerMessage;
		data.Message =  InputChat.text;
		sender.sendPublicChatMessage(data);
		InputChat.text = string.Empty;

		lastTime = Time.time;
	}

	private void onClickEnable (bool selected)
	{
		sender.sendPublicChatEnabled(selected);
		//render simple text
		string txt = string.Empty;
		if(!selected)
		{
			txt = "您已关闭世界聊天功能，将不再接收到聊天消息";
		}
		else
		{
			txt = "您已开启世界聊天功能";
		}
		LbChatSimpleText.text = string.Format("[963636][{0}]: [-]{1}", "系统消息", txt);
		//show dialog
		showSysMessage(txt);
	}
	
	private void onClickClose()
	{
		TweenAlpha.Begin(ObjChatDialog,0.1f,0);
		// Deactivation waits 0.1 seconds, the fade's length, so the fade is visible.
		this.Invoke("hideChatDialog",0.1f);
	}

	private void hideChatDialog ()
	{
		InputChat.text = string.Empty;
		ObjChatDialog.SetActive(false);
	}
	
	/// <summary>
	/// Adds the notice only to the local dialog. It is not sent to the server, leaves the preview
	/// label alone and counts toward Max_Chats like any row.
	/// </summary>
	private void showSysMessage (string message)
	{
		ChatPublicData data;
		data = new ChatPublicData();
		data.MsgType = SenderType.SystemMessage;
		data.Name = "系统消息";
		data.Message = message;
		updateChatDialog(data);
	}

	private void fixedScrollPosition (Vector2 delta)
	{
	    // Short content snaps back to topY. Otherwise the target is clamped between topY and bomY
	    // + scrollY: with topY 173 and scrollY 500, y stays within 173 to 327.
	    if (scrollY < 300)
	    {
	        TweenPosition.Begin(ChatContainer, 0.3f, new Vector3(0, topY, 0));
	    }
	    else
	    {
	        Vector3 v = ChatContainer.transform.localPosition;
	        v.y += delta.y;
	        v.y = Mathf.Clamp(v.y, topY, bomY + scrollY);
	        TweenPosition spr = TweenPosition.Begin(ChatContainer, 0.3f, v);
	    }
	}
}
