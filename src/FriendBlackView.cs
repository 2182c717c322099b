/*
 * A blacklist panel that lists blacklisted players from the local friend data and lets the player
 * blacklist someone by ID. An entered ID goes through local checks, then a server search; the
 * first match opens FriendAddBlackComfirmDlg. The add-blacklist and remove-blacklist result
 * events, listened to for the panel's lifetime, both trigger a rebuild. SetContext keeps a pool of
 * row objects, using Items[0] as the clone template, and reuses, adds and hides rows to fit the
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Elvevex;
using Elvevex.Net;
using Elvevex.Events;
public class FriendBlackView : MonoBehaviour {
	
	public UIGrid Container;
	/// <summary>
	/// The row pool. Items[0] must be set in the scene, because every new row is cloned from it.
	/// </summary>
	public List<FriendBlackItem> Items;
	public UIInput NameInput;
	public UILabel NameLabel;

	AppController app;
	LoaderManager loader;
	
	private bool _isCalling;
	
	void Awake()
	{
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		// The template stays hidden until SetContext shows it for the first entry.
		Items[0].gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {
		// Registered here and removed in OnDestroy, so the list rebuilds on these results for as
		// long as the panel exists.
		LoaderManager.RegistListener("?m=friend&p=action&cmd=addBlack", onBlackResult);
		LoaderManager.RegistListener("?m=friend&p=action&cmd=delBlack", onDeleteHandler);
		SetContext();
	}
	
	private void onDeleteHandler(IEventData<string> e)
	{
		SetContext();
		UIManager.ShowSystemTips("删除成功", UIManager.SystemTipType.CommonType,2);
	}
	
	void OnEnable()
	{
		NameInput.text = string.Empty;
		NameLabel.text = "请输入要加入黑名单的玩家ID";
		SetMdfContext(false);
		// Awake runs before OnEnable, so app is already set when SetContext reads it.
		SetContext();
	}
	
	void OnDestroy()
	{
		CancelInvoke("setReposition");
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addBlack", onBlackResult);
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=delBlack", onDeleteHandler);
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=searchFriend", onSearchResult);
	}
	
	private void onInputMidClick()
	{
		NameInput.text = string.Empty;
		SetMdfContext(true);
	}
	
	private void onInputEnd()
	{
		SetMdfContext(false);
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
				NameLabel.text = "请输入要加入黑名单的玩家ID";
			}
			else
			{
				NameLabel.text =  "[000000]" + NameInput.text;
			}
		}
	}
	
	private void onBlackResult(IEventData<string> e)
	{
		NameInput.text = string.Empty;
		NameLabel.text = "请输入要加入黑名单的玩家ID";
		SetMdfContext(false);
		SetContext();
	}
	
	private void addToBlackList()
	{
		// Compares the raw text with the player's own id as a string.
		if(NameInput.text ==  AppController.Instance.Player.Mid.ToString())
		{
			UIManager.ShowSystemTips("不能添加自己进黑名单",UIManager.SystemTipType.ErrorType,2);
			NameInput.text = string.Empty;
			NameLabel.text = "请输入要加入黑名单的玩家ID";
			SetMdfContext(false);
			return;
		}

		// isNumberic guards int.Parse. Text that is not numeric skips this check and goes straight
		// to the server search.
		if(Helper.isNumberic(NameInput.text) && AppController.Instance.Player.getMyFriendData.isBlack(int.Parse(NameInput.text)))
		{
			UIManager.ShowSystemTips("该玩家已经在您的黑名单里",UIManager.SystemTipType.ErrorType,2);
			NameInput.text = string.Empty;
			NameLabel.text = "请输入要加入黑名单的玩家ID";
			SetMdfContext(false);
			return;
		}
		
		// If a search is already pending or the field is empty, nothing is sent.
		if(!_isCalling)
		{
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
			if(data.Data.ContainsKey("data"))
			{
				object[] objs = data.Data["data"] as object[];
				// Only the first match is offered. An empty array shows a tip, and a response
				// without "data" does nothing.
				if(objs.Length > 0)
				{
					FriendData result = new FriendData();
					result.SetData(objs[0] as Dictionary<string, object>);
					FriendAddBlackComfirmDlg view = UIManager.Instance.CreateUI<FriendAddBlackComfirmDlg>("friend/FriendAddBlackConfirmDlg", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
					view.SetContext(result);
				}
				else
				{
					UIManager.ShowSystemTips("该用户不存在", UIManager.SystemTipType.ErrorType, 2);
				}
			}
		}
	}
	
	
	public void SetContext()
	{
		FriendData[] friends = app.Player.getMyFriendData.getBlackList();
		
		int total = friends.Length;
		int count = Items.Count;
		FriendBlackItem item;
		GameObject ite;
		int i = 0;
		
		// Example: 5 entries with 3 rows reuse rows 0–2 and clone rows 3 and 4. With 2 entries and
		// 4 rows, rows 0–1 are filled and the second loop hides rows 2–3.
		for(;i<total;i++)
		{
			if( count > i)
			{
				Items[i].gameObject.SetActive(true);
				Items[i].SetContext(friends[i]);
			}
			else
			{
				// The clone is placed under the grid with zero position and unit scale.
				ite = (GameObject)UnityEngine.Object.Instantiate(Items[0].gameObject);
				ite.name = "item" + i;
				ite.transform.parent = Container.transform;
				ite.transform.localPosition = Vector3.zero;
				ite.transform.localScale = Vector3.one;
				
				item = ite.GetComponent<FriendBlackItem>();
				
				//删除自动生成的panel
               UIPanel src = item.GetComponent<UIPanel>();
               if(src != null)
               {
                     UnityEngine.Object.Destroy(src);
               }
               
				item.SetContext(friends[i]);
				// Added to the pool so later calls reuse this row instead of cloning again.
				Items.Add(item);
			}
		}
		
		// i continues from total, hiding every pooled row beyond the list length.
		for(;count>i;i++)
		{
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		
		// Runs a second Reposition half a second later; OnDestroy cancels it if the panel is
		// destroyed first.
		Invoke("setReposition", 0.5f);
	}
	
	
	
	
	/**
	*重置grid位置
	*/
	private void setReposition()
	{
		Container.Reposition();
	}
	
	 
}
