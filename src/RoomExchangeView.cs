/*
 * Slide-in chat panel with three tabs (preset chat lines, chat history and expression pages), each
 * filled from RoomManager data into item views that are loaded once and kept in per-tab
 * dictionaries keyed by name. show slides the panel in, and when the tween ends showContent resets
 * every tab and builds the one held in the static state, so the next panel reopens the last chosen
 * tab. A typed line is recorded locally through setChatHisData and, when online, sent over the
 * socket. disappear slides the panel out and ends in gameDestroy, which drops the references,
 * clears isClickUI and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomExchangeView : MonoBehaviour
{
	public enum EXCHANGE_STATE
	{
		CHAT = 0,
		CHAT_HIS = 1,
		EXPRESS = 2
	}

	public GameObject 		item;
	public UIButton 		button;
	public UIButton 		chatButton;
	public UIButton			expressButton;
	public UIButton			chatHisButton;
	public UILabel			chatBtnLabel;
	public UILabel			expressBtnLabel;
	public UILabel			chatHisBtnLabel;
	public UISprite			chatButtonOtherBg;
	public UISprite			expressButtonOtherBg;
	public UISprite			chatHisButtonOtherBg;
	public UIGrid   		uiGrid;
	public UIGrid   		uiHisGrid;
	public UIGrid   		uiExpressGrid;
	public UIScrollBar      uiScrollBar;
	public GameObject		contentChat;
	public Transform		contentChatTrans;
	public GameObject		contentExpression;
	public Transform		contentExpressionTrans;
	public GameObject		contentChatHis;
	public Transform		contentChatHisTrans;
	public UIInput uiInput;

	/// <summary>
	/// Static, so the chosen tab outlives each panel instance; it starts as CHAT (0) until a tab is
	/// clicked.
	/// </summary>
	private static EXCHANGE_STATE 				state;
	private Dictionary<string, RoomChatItemView>			dictChatItemView;
	private Dictionary<string, RoomChatItemView>			dictChatHisItemView;
	private Dictionary<string, RoomExpressItemView> 		dictExpressItemView;

	private Color brownColor = Color.black;
	private Color whiteColor = Color.white;
	
	/// <summary>
	/// isClickUI stays set until gameDestroy clears it; button stays hidden until showContent
	/// reveals it.
	/// </summary>
	public void showFace ()
	{
		GameConfig.isClickUI = true;
		NGUITools.SetActive (button.gameObject, false);
	}

	public void show ()
	{
		// Starts 600 units to the right and tweens to the origin in 0.2 s; the tween then calls
		// showContent by name, so that method must keep its name.
		item.transform.localPosition = new Vector3 (600, 0, 0);
		TweenPosition pos = TweenPosition.Begin (item, 0.2f, Vector3.zero);
		pos.eventReceiver = this.gameObject;
		pos.callWhenFinished = "showContent";
	}

	public void disappear ()
	{
		DebugUtils.Log ("RoomExchangeView disappear");
		NGUITools.SetActive (button.gameObject, false);
		// Slides back to x 600 in 0.1 s, then the tween calls gameDestroy by name.
		TweenPosition pos = TweenPosition.Begin (item, 0.1f, new Vector3 (600, 0, 0));
		pos.eventReceiver = this.gameObject;
		pos.callWhenFinished = "gameDestroy";
	}

	public void gameDestroy()
	{
		if (dictChatItemView != null) {
			dictChatItemView.Clear ();
		}
		if (dictExpressItemView != null) {
			dictExpressItemView.Clear ();
		}
		if (dictChatHisItemView != null) {
			dictChatHisItemView.Clear ();
		}
		dictChatItemView = null;
		dictExpressItemView = null;
		dictChatHisItemView = null;
		chatButton = null;
		chatHisButton = null;
		expressButton = null;
		chatButtonOtherBg = null;
		expressButtonOtherBg = null;
		chatHisButtonOtherBg = null;
		uiGrid = null;
		uiHisGrid = null;
		uiExpressGrid = null;
		contentChat = null;
		contentChatTrans = null;
		contentExpression = null;
		contentExpressionTrans = null;
		contentChatHis = null;
		contentChatHisTrans = null;

		GameConfig.isClickUI = false;
		NGUITools.SetActive (gameObject, false);
		NGUITools.Destroy (gameObject);
	}

	//------------------------------------------------------------//

	private void onChatEvent ()
	{
		SoundEffect.PlayBtnEffect ();
		DebugUtils.Log ("RoomExchangeView", "onChatEvent");
		state = EXCHANGE_STATE.CHAT;
		showContent ();
	}

	private void onChatHisEvent ()
	{
		SoundEffect.PlayBtnEffect ();
		DebugUtils.Log ("RoomExchangeView", "onChatHisEvent");
		state = EXCHANGE_STATE.CHAT_HIS;
		showContent ();
	}

	private void onExpressionEvent ()
	{
		SoundEffect.PlayBtnEffect ();
		DebugUtils.Log ("RoomExchangeView", "onExpressEvent");
		state = EXCHANGE_STATE.EXPRESS;
		showContent ();
	}

	private void onWriteChatEvent (string content)
	{
		SoundEffect.PlayBtnEffect ();
		// Skips an empty line or one still equal to the placeholder that needToShowChat writes
		// into the input label.
		if (string.Equals (content, "请输入内容...") || string.IsNullOrEmpty (content)) {
			return;
		}
		// The line is stored as SELF_TALK history first; online games also send "2_" plus the
		// text, e.g. "hi" becomes "2_hi".
		data.RoomManager.ShareInstance.setChatHisData (GameConfig.EXCHANGE_TYPE.SELF_TALK, GameConfig.selfPlayerData.Mid, content);
		if (GameConfig.isOnLineGame) {
			// 发送，聊天，表情
			SocketManager.Instance.Sender.sendChatExp (2 + "_" + content);
		}
	}

	//-------------------------------------//

	private void showContent ()
	{
		// Each tab switch first re-enables all three tab buttons, hides their highlights and
		// whitens their labels; the chosen tab then disables its own button, shows its highlight
		// and sets its label to brownColor.
		needToShowDefault ();
		if (state == EXCHANGE_STATE.CHAT) {
			needToShowChat ();
		} else if (state == EXCHANGE_STATE.CHAT_HIS) {
			needToShowChatHis ();
		} else {
			needToShowExpress ();
		}
		NGUITools.SetActive (button.gameObject, true);
	}

	private void needToShowDefault ()
	{
		UIButton.setIsEnabled (chatButton.gameObject, true);
		UIButton.setIsEnabled (expressButton.gameObject, true);
		UIButton.setIsEnabled (chatHisButton.gameObject, true);
		NGUITools.SetActive (chatButtonOtherBg.gameObject, false);
		chatBtnLabel.color = whiteColor;
		NGUITools.SetActive (expressButtonOtherBg.gameObject, false);
		expressBtnLabel.color = whiteColor;
		NGUITools.SetActive (chatHisButtonOtherBg.gameObject, false);
		chatHisBtnLabel.color = whiteColor;
		if (dictChatItemView != null) {
			foreach (KeyValuePair<string, RoomChatItemView> pair in dictChatItemView) {
				pair.Value.showDefault();
			}
		}
	}

	private void needToShowChat ()
	{
		uiInput.label.text = "请输入内容...";
		UIButton.setIsEnabled (chatButton.gameObject, false);
		NGUITools.SetActive (chatButtonOtherBg.gameObject, true);
		NGUITools.SetActive (contentChat, true);
		NGUITools.SetActive (contentExpression, false);
		NGUITools.SetActive (contentChatHis, false);
		chatBtnLabel.color = brownColor;
		
		Dictionary<int, data.ChatExpressData> dict = data.RoomManager.ShareInstance.getChatDict;
		int count = dict.Count;
		createChatItem (count);		
		int i = 0;
		RoomChatItemView item;
		foreach (KeyValuePair<int, data.ChatExpressData> pair in dict) {
			// Keys are zero-padded to two digits, e.g. 3 gives ChatItem_03 and 12 gives
			// ChatItem_12; createChatItem builds the same format, and the dictionary lookup throws
			// if the two ever differ.
			string key = "ChatItem_" + (i >= 10 ? i.ToString () : "0" + i);
			item = dictChatItemView [key];
			item.showChat (pair.Value);
			i++;
		}

		uiGrid.repositionNow = true;
		uiScrollBar.scrollValue = 0f;
	}

	private void needToShowChatHis ()
	{
		UIButton.setIsEnabled (chatHisButton.gameObject, false);
		NGUITools.SetActive (chatHisButtonOtherBg.gameObject, true);
		NGUITools.SetActive (contentChat, false);
		NGUITools.SetActive (contentExpression, false);
		NGUITools.SetActive (contentChatHis, true);
		chatHisBtnLabel.color = brownColor;
		
		List<data.ChatHisData> dict = data.RoomManager.ShareInstance.getChatHisList;
		int count = dict.Count;
		createChatHisItem (count);		
		int i = 0;
		RoomChatItemView item;
		foreach (data.ChatHisData chatHisData in dict) {
			// History keys are unpadded (ChatItem_3) and live in their own dictionary, so they
			// never clash with the chat tab's keys.
			string key = "ChatItem_" + i;
			item = dictChatHisItemView [key];
			item.showChatHis (chatHisData.useMid == GameConfig.selfPlayerData.Mid, chatHisData);
			i++;
		}
		
		// Up to five entries are laid out at once with the scroll at the top; longer histories are
		// laid out after 0.1 s by delayShowHis, which sets the scroll to its far end instead.
		if (count <= 5) {
			uiHisGrid.sorted = false;
			uiHisGrid.repositionNow = true;
			uiScrollBar.scrollValue = 0f;
		} else {
			//延时一点，刷新不及时
			Invoke("delayShowHis", 0.1f);
		}
	}

	private void delayShowHis ()
	{
		uiHisGrid.sorted = false;
		uiHisGrid.repositionNow = true;
		// scrollValue 1 puts the bar at its far end, unlike the 0 used for short histories.
		uiScrollBar.scrollValue = 1f;
	}

	private void needToShowExpress ()
	{
		UIButton.setIsEnabled (expressButton.gameObject, false);
		NGUITools.SetActive (expressButtonOtherBg.gameObject, true);
		NGUITools.SetActive (contentChat, false);
		NGUITools.SetActive (contentExpression, true);
		NGUITools.SetActive (contentChatHis, false);
		expressBtnLabel.color = brownColor;

		List<List<string>> dict = data.RoomManager.ShareInstance.getExpressList;
		int count = dict.Count;
		createExpressItem (count);		
		int i = 0;
		RoomExpressItemView item;
		// One item per inner list; the item shows at most the first three names of its list.
		foreach (List<string> list in dict) {
			string key = "Expression_" + i;
			item = dictExpressItemView [key];
			item.show (list);
			i ++;
		}
		uiExpressGrid.repositionNow = true;
		uiScrollBar.scrollValue = 0f;
	}

	//------------------------------------------------//

	private bool createChatItem (int count)
	{
		if (dictChatItemView == null) {
			dictChatItemView = new Dictionary<string, RoomChatItemView> ();
		}
		// Only missing keys are loaded, so reopening the tab reuses existing items and adds only
		// new ones; the first failed load stops the loop and returns false.
		for (int i = 0; i < count; i++) {
			string key = "ChatItem_" + (i >= 10 ? i.ToString () : "0" + i);
			if (dictChatItemView.ContainsKey (key)) {
				continue;
			}
			GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object> (GameConfig.ROOMEXCHANGE_CHATITEM_UI_URL, false);
			if (go != null) {
				go.transform.parent = contentChatTrans;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.name = key;
				RoomChatItemView chatItem = go.GetComponent<RoomChatItemView> ();
				chatItem.showDefault ();
				dictChatItemView.Add (key, chatItem);
				DebugUtils.Log ("RoomExchangeView", "name=" + key);
			} else {
				return false;
			}
		}
		return true;
	}

	private bool createChatHisItem (int count)
	{
		if (dictChatHisItemView == null) {
			dictChatHisItemView = new Dictionary<string, RoomChatItemView> ();
		}
		// Built from the highest index down, so on an empty dictionary ChatItem_{count-1} becomes
		// the first child; with sorted set false the grid keeps that child order.
		for (int i = count - 1; i >= 0; i--) {
			string key = "ChatItem_"+i;
			if (dictChatHisItemView.ContainsKey (key)) {
				continue;
			}
			GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object> (GameConfig.ROOMEXCHANGE_CHATITEM_UI_URL, false);
			if (go != null) {
				go.transform.parent = contentChatHisTrans;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.name = key;
				RoomChatItemView chatItem = go.GetComponent<RoomChatItemView> ();
				chatItem.showDefault ();
				dictChatHisItemView.Add (key, chatItem);
			} else {
				return false;
			}
		}
		return true;
	}

	private bool createExpressItem (int count)
	{
		if (dictExpressItemView == null) {
			dictExpressItemView = new Dictionary<string, RoomExpressItemView> ();
		}
		// Same reuse rule as createChatItem, with unpadded Expression_ keys that match
		// needToShowExpress.
		for (int i = 0; i < count; i++) {
			string key = "Expression_" + i;
			if (dictExpressItemView.ContainsKey (key)) {
				continue;
			}
			GameObject go = (GameObject)LoaderManager.Instance.GetResourse<UnityEngine.Object> (GameConfig.ROOMEXCHANGE_EXPRESSITEM_UI_URL, false);
			if (go != null) {
				go.transform.parent = contentExpressionTrans;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.name = key;
				RoomExpressItemView expressItem = go.GetComponent<RoomExpressItemView> ();
				expressItem.showDefault ();
				dictExpressItemView.Add (key, expressItem);
				DebugUtils.Log ("RoomExchangeView", "name=" + key);
			} else {
				return false;
			}
		}
		return true;
	}
}
