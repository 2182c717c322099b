/*
 * Shows the player's feedback history and sends new feedback through the loader's PHP caller.
 * Start registers one handler for both the send and receive loader events before asking the server
 * for past replies, and OnDestroy removes both. A receive event rebuilds the whole history label
 * from the returned list. Clicking send adds a pending entry locally, and a send reply with flag 1
 * clears the input box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FeedbackView : MonoBehaviour
{
	public UIInput InputContent;
	public UILabel TextContent;
	
	const string Event_Sended = "Feedback.sendFeedback";
	const string Event_Received = "Feedback.mGetFeedback";
	
	// Use this for initialization
	void Start () {
		LoaderManager.RegistListener (Event_Sended, onFeebackHandler);
		LoaderManager.RegistListener (Event_Received, onFeebackHandler);
		
		//请求反馈回复
		LoaderManager.Instance.PhpCaller.CallFeedBack (AppController.Instance.Player.Mid);
	}
	
	/// <summary>
	/// Both events arrive here and are told apart by EventKey; each case reads the payload as a
	/// string-keyed dictionary.
	/// </summary>
	void onFeebackHandler (Elvevex.Events.IEventData<string> data)
	{
		switch (data.EventKey) {
		case Event_Sended:
			Elvevex.Events.EventData<string, Dictionary<string, object>> d = (Elvevex.Events.EventData<string, Dictionary<string, object>>)data;
			if (d.Data != null && Convert.ToInt32 (d.Data ["flag"]) == 1) {
				InputContent.text = string.Empty;
			}
			break;
		case Event_Received:
			d = (Elvevex.Events.EventData<string, Dictionary<string, object>>)data;
			if (d.Data.ContainsKey ("ret")) {
				object[] obj_array = d.Data ["ret"] as object[];
				//反向排序
				Array.Reverse (obj_array);
				
				StringBuilder sb = new StringBuilder ();
				string format = "[000000]问题：{0}[-] \n[FFFFFF]答案：{1}[-] \n";
				for (int i = 0, imax = obj_array.Length; i < imax; i++) {
					Dictionary<string, object> item = obj_array [i] as Dictionary<string, object>;
					// An empty reply title shows the waiting text, so questions with no answer
					// still appear in the list.
					sb.AppendFormat (format, item ["msgtitle"], (String.IsNullOrEmpty (item ["rptitle"].ToString ()) ? "等待回复..." : item ["rptitle"]));
				}
				
				TextContent.text = sb.ToString ();
			}
			break;
		}
	}
	
	void onClickFeedback ()
	{
		SoundEffect.PlayBtnEffect ();
		string msgtitle = InputContent.text;
		// Empty input, or input still equal to the box's placeholder text, counts as nothing
		// typed, so no request is sent.
		if (String.IsNullOrEmpty (msgtitle) || msgtitle == InputContent.defaultText) {
			return;
		}
		
		PlayerData myData = AppController.Instance.Player;
		//发送反馈
		LoaderManager.Instance.PhpCaller.SendFeedBack (myData.Mid, myData.Name, InputContent.text);
		
		// Prepending puts the new question above the current history without waiting for the
		// server; a later receive event rebuilds the label and replaces this line.
		TextContent.text = string.Format ("[000000]问题：{0}[-] \n[FFFFFF]答案：{1}[-] \n", msgtitle, "等待回复...") + TextContent.text;
	}
	
	void OnDestroy ()
	{
		LoaderManager.RemoveListener (Event_Sended, onFeebackHandler);
		LoaderManager.RemoveListener (Event_Received, onFeebackHandler);
	}
}
