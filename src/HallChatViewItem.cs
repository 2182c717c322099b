/*
 * Renders one chat row: fills the name and message labels, places the message after the name,
 * colours both by message type and sender, and sizes the click collider to the row.
 * GetVerticalSize is the height HallChatView uses to stack rows.
 */
using UnityEngine;
using Elvevex.Net;

public class HallChatViewItem : MonoBehaviour
{
	public UILabel LbChatName;
	public UILabel LbChatText;
	private ChatPublicData chatData;

	public void SetContext (ChatPublicData data)
	{
		chatData = data;
		gameObject.SetActive(true);
		LbChatName.text = string.Format("[{0}]: ", chatData.Name);
		LbChatText.text = chatData.Message;
		//adjust
		Vector3 v = LbChatText.transform.localPosition;
		// The message starts where the name ends and wraps within the rest of 980. A name 120 wide
		// gives a line width of 860.
		float offset = LbChatName.relativeSize.x * LbChatName.transform.localScale.x;
		v.x = offset + LbChatName.transform.localPosition.x * 1;
		LbChatText.transform.localPosition = v;
		LbChatText.lineWidth = 980 - (int)offset;
		//set color
		switch (chatData.MsgType)
		{
		case SenderType.PlayerMessage:
			if(chatData.Mid != AppController.Instance.Player.Mid)
			{
				LbChatName.color = new Color(0.212f, 0.278f, 0.592f);
			}
			else
			{
				LbChatName.color = new Color(0.322f, 0.859f, 0.392f);
			}
			LbChatText.color = new Color(0.769f, 0.812f, 1f);
			break;
		case SenderType.SystemMessage:
			LbChatName.color = new Color(0.588f, 0.212f, 0.212f);
			LbChatText.color = new Color(0.588f, 0.212f, 0.212f);
			break;
		}
		//sizeFix
		BoxCollider coll = gameObject.GetComponent<BoxCollider>();
		// The collider spans the row's height and is centred half that height down. Its top edge
		// therefore sits at the row's origin, matching rows that grow downward.
		coll.size = new Vector3(1000, GetVerticalSize(), 1);
		coll.center = new Vector3(0, -0.5f * GetVerticalSize(), 0);
	}

	private void OnClick ()
	{
		// System rows and the player's own rows open no menu.
		if(chatData.MsgType == SenderType.SystemMessage)
			return;
		if(chatData.Mid == AppController.Instance.Player.Mid)
			return;
		UIManager.Instance.Message.Boardcast<ChatPublicData>("chat_click_item",chatData);
	}

	public float GetVerticalSize ()
	{
		// Inactive rows count as zero height. Otherwise the height is the message height plus 20
		// spacing.
		if(!gameObject.activeSelf)
			return 0;
		return LbChatText.relativeSize.y * LbChatText.transform.localScale.y + 20;
	}
}
