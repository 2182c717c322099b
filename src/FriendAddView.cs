/*
 * A search panel for finding a player by ID. A label doubles as the input prompt: tapping it swaps
 * in the text field, and finishing input swaps back and sends a search. The first match from the
 * server fills the single FriendAddItem; an empty match list hides the item and shows an error
 * tip. OnEnable resets the field, the label and the item each time the panel is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;


public class FriendAddView : MonoBehaviour {
	
	public UILabel NameLabel;
	public UIInput NameInput;
	public FriendAddItem item;
	
	private bool _isCalling;
	// Use this for initialization
	void Start () {
		ClearItem();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable()
	{
		NameInput.text = string.Empty;
		NameLabel.text = "请输入您要查找的ID";
		SetMdfContext(false);
		ClearItem();
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=searchFriend", onSearchResult);
	}
	
	public void SetContext()
	{

	}
	
	private void SetItem(object obj)
	{
		item.gameObject.SetActive(true);
		FriendData d = new FriendData();
		d.SetData(obj as Dictionary<string, object>);
		item.SetContext(d);
	}
	
	private void ClearItem()
	{
		item.gameObject.SetActive(false);
	}
	
	/**搜索用户
	*/
	private void onSearchByMid()
	{
		if(!_isCalling)
		{
			// Empty input sends nothing, and _isCalling holds off a second search until the result
			// handler clears it.
			if(!string.IsNullOrEmpty(NameInput.text))
			{
				_isCalling = true;
				LoaderManager.RegistListener("?m=friend&p=action&cmd=searchFriend", onSearchResult);
				LoaderManager.Instance.PhpCaller.CallSearchFriendByMid(NameInput.text);
			}
		}
	}
	
	private void onSearchResult(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=searchFriend", onSearchResult);
		_isCalling = false;
		
		EventData<string, Dictionary<string, object>> data = e as EventData<string, Dictionary<string, object>>;
		if(data.Data != null)
		{
			// A response without a "data" key leaves the screen unchanged.
			if(data.Data.ContainsKey("data"))
			{
				object[] objs = data.Data["data"] as object[];
				// Only the first element is shown, so two matches display just objs[0].
				if(objs.Length > 0)
				{
					SetItem(objs[0] as object);
				}
				else
				{
					ClearItem();
					UIManager.ShowSystemTips("该用户不存在", UIManager.SystemTipType.ErrorType, 2);
				}
			}
		}
	}
	
	
	private void onInputEnd()
	{
		SetMdfContext(false);
		// The label is updated from the field before the search runs with the same text.
		onSearchByMid();
	}
	
	private void onInputMidClick()
	{
		NameInput.text = string.Empty;
		SetMdfContext(true);
	}
	
	//设置输入状态
	private void SetMdfContext(bool startInput)
	{
		if(startInput)
		{
			NameInput.gameObject.SetActive(true);
			NameLabel.gameObject.SetActive(false);
			NameInput.selected = true;
		}
		else
		{
			NameInput.gameObject.SetActive(false);
			NameLabel.gameObject.SetActive(true);
			if(string.IsNullOrEmpty(NameInput.text))
			{
				NameLabel.text = "请输入您要查找的ID";
			}
			else
			{
				// The prefix is an NGUI color tag that shows the typed id in black.
				NameLabel.text =  "[000000]" + NameInput.text;
			}
		}
	}
}
