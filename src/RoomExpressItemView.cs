/*
 * A row of up to three expression sprites in the scrolling expression list; tapping one records
 * the expression and, when online, sends it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomExpressItemView : MonoBehaviour
{
	public UISprite expSpr_1;
	public UISprite expSpr_2;
	public UISprite expSpr_3;

	private Vector3 sprScale = new Vector3(80, 80, 1);

	void Start ()
	{
		// Each sprite gets a drag forwarder pointing at the root's draggable panel, so dragging
		// from a sprite still scrolls the list; the root must already carry UIDragPanelContents.
		UIDragPanelContents panel = GetComponent<UIDragPanelContents>();
		UIDragPanelContents panel1 = expSpr_1.gameObject.AddComponent<UIDragPanelContents> ();
		panel1.draggablePanel = panel.draggablePanel;
		UIDragPanelContents panel2 = expSpr_2.gameObject.AddComponent<UIDragPanelContents> ();
		panel2.draggablePanel = panel.draggablePanel;
		UIDragPanelContents panel3 = expSpr_3.gameObject.AddComponent<UIDragPanelContents> ();
		panel3.draggablePanel = panel.draggablePanel;
	}

	void Update ()
	{
	}

	public void showDefault ()
	{
		NGUITools.SetActive (gameObject, false);
	}

	public void show (List<string> strList)
	{
		NGUITools.SetActive (gameObject, true);
		int count = strList.Count;
		// Slots past the list length are hidden, e.g. a two-name list fills sprites 1 and 2 and
		// hides sprite 3.
		if (count >= 1) {
			expSpr_1.spriteName = strList [0];
		} else {
			NGUITools.SetActive (expSpr_1.gameObject, false);
		}
		if (count >= 2) {
			expSpr_2.spriteName = strList [1];
		} else {
			NGUITools.SetActive (expSpr_2.gameObject, false);
		}
		if (count >= 3) {
			expSpr_3.spriteName = strList [2];
		} else {
			NGUITools.SetActive (expSpr_3.gameObject, false);
		}
		//修正大小
		expSpr_3.transform.localScale = expSpr_2.transform.localScale = expSpr_1.transform.localScale = sprScale;
	}

	//------------------------------------------------//

	/// <summary>
	/// Raises the express event.
	/// </summary>
	/// <param name="go">the widget which was selected.</param>
	private void onExpressionEvent (GameObject go)
	{
		SoundEffect.PlayBtnEffect ();
		string spriteName = go.GetComponent<UISprite> ().spriteName;
		// Only the part of the sprite name before the first space is used, e.g. "a b" gives "a";
		// online the message is "1_" + that + "_0".
		string content = spriteName.Split(new char[]{' '})[0];
		data.RoomManager.ShareInstance.setChatHisData (GameConfig.EXCHANGE_TYPE.EXPRESS, GameConfig.selfPlayerData.Mid, content);
		if (GameConfig.isOnLineGame) {
			// 发送，聊天，表情
			SocketManager.Instance.Sender.sendChatExp (1 + "_" + content + "_0");
		}
	}
}
