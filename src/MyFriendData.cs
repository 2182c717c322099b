/*
 * Client-side store of the friend list, the black list and friend messages, each keyed by id.
 * SetData replaces all three from a server dictionary. The insert and delete methods then apply
 * single changes, and each insert moves a mid out of the opposite list. Online status arrives
 * separately through setStatusArr and drives the friend list's sort order via
 * FriendData.CompareTo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MyFriendData {

	private Dictionary<int,FriendData> _friendDict;
	private Dictionary<int,FriendData> _blackDict;
	private Dictionary<int,FriendMessageData> _msgDict;
	/// <summary>
	/// SetData changes this only when the payload carries msgTag.
	/// </summary>
	private bool _showMsgTag = false;

	public MyFriendData()
	{
		_friendDict = new Dictionary<int, FriendData>();
		_blackDict = new Dictionary<int, FriendData>();
		_msgDict = new Dictionary<int, FriendMessageData>();
	}

	public void SetData (Dictionary<string,object> obj)
	{
		// A null obj leaves everything as it was. Otherwise all three tables are cleared, even
		// when their keys are missing from obj.
		if (obj!=null)
		{
			_friendDict.Clear();
			_blackDict.Clear();
			_msgDict.Clear();
			if (obj.ContainsKey("friends"))
			{
				object[] friends = obj["friends"] as object[];
				if (friends!=null)
				{
					foreach (object user in friends)
					{
						FriendData toUserData = new FriendData();
						toUserData.SetData(user as Dictionary<string,object>);
						// Indexer assignment, so a repeated mid keeps the last entry instead of
						// throwing.
						_friendDict[toUserData.mid] = toUserData;
					}
				}
			}

			if (obj.ContainsKey("blacks"))
			{
				object[] blacks = obj["blacks"] as object[];
				if (blacks!=null)
				{
					foreach (object user in blacks)
					{
						FriendData toUserData = new FriendData();
						toUserData.SetData(user as Dictionary<string,object>);
						_blackDict[toUserData.mid] = toUserData;
					}
				}
			}

			if (obj.ContainsKey("msg"))
			{
				object[] msgs = obj["msg"] as object[];
				if (msgs!=null)
				{
					foreach (object user in msgs)
					{
						FriendMessageData msd = new FriendMessageData();
						msd.SetData(user as Dictionary<string,object>);
						_msgDict[msd.id] = msd;
					}
				}
			}

			if (obj.ContainsKey("msgTag"))
			{
				// Only a value of 1 turns the marker on; any other number turns it off.
				_showMsgTag = (Convert.ToInt32(obj["msgTag"]) == 1);
			}
		}
	}


	/// <summary>
	/// Adding to the black list drops the same mid from friends, and insertFriend does the reverse,
	/// so these two methods leave a mid in only one list.
	/// </summary>
	public FriendData insertBlack(Dictionary<string,object> obj)
	{
		FriendData data = new FriendData();
		data.SetData(obj);
		_blackDict[data.mid] = data;
		if (_friendDict.ContainsKey(data.mid))
		{
			_friendDict.Remove(data.mid);
		}
		return data;
	}

	public void deleteBlack(int mid)
	{
		if (_blackDict.ContainsKey(mid))
		{
			_blackDict.Remove(mid);
		}
	}

	public FriendData insertFriend(Dictionary<string,object> obj)
	{
		FriendData data = new FriendData();
		data.SetData(obj);
		_friendDict[data.mid] = data;
		if (_blackDict.ContainsKey(data.mid))
		{
			_blackDict.Remove(data.mid);
		}
		return data;
	}

	public void deleteFriend(int mid)
	{
		if (_friendDict.ContainsKey(mid))
		{
			_friendDict.Remove(mid);
		}
	}

	public FriendData[] getFriendList()
	{
		// Builds a new array on each call and sorts it in place with FriendData.CompareTo.
		FriendData[] arr = new FriendData[_friendDict.Count];
		_friendDict.Values.CopyTo(arr,0);
		//arr越大排序越靠前，1在线，2离线
		Array.Sort(arr);
		return arr;
	}

	public int[] getFriendMidList()
	{
		int[] arr = new int[_friendDict.Count];
		_friendDict.Keys.CopyTo(arr,0);
		return arr;
	}

	/// <summary>
	/// Mids not in the friend list are ignored, and their statuses are not kept for later.
	/// </summary>
	public void setStatusArr (Dictionary<int , int> dict)
	{
		if (dict==null || dict.Count==0)
		{
			return;
		}
		foreach (int fmid in dict.Keys)
		{
			if (_friendDict.ContainsKey(fmid))
			{
				_friendDict[fmid].onlineStatus = dict[fmid];
			}
		}
	}

	public FriendData[] getBlackList()
	{
		FriendData[] arr = new FriendData[_blackDict.Count];
		_blackDict.Values.CopyTo(arr,0);
		return arr;
	}

	public int[] getBlackMidList()
	{
		int[] arr = new int[_blackDict.Count];
		_blackDict.Keys.CopyTo(arr,0);
		return arr;
	}

	public FriendMessageData[] getMsgList()
	{
		FriendMessageData[] arr = new FriendMessageData[_msgDict.Count];
		_msgDict.Values.CopyTo(arr,0);
		return arr;
	}

	public void deleteMsg(int id)
	{
		if (_msgDict.ContainsKey(id))
		{
			_msgDict.Remove(id);
		}
	}

	public bool isMyFriend(int mid)
	{
		return _friendDict.ContainsKey(mid);
	}

	public bool isBlack(int mid)
	{
		return _blackDict.ContainsKey(mid);
	}

	public bool ShowMsgTag 
	{
		get
		{
			return _showMsgTag;
		}
		set
		{
			_showMsgTag = value;
		}
	}
}

/// <summary>
/// Ordered by onlineStatus with the higher value first.
/// </summary>
public class FriendData:IComparable
{
	/// <summary>
	/// The key every table in MyFriendData uses for this user.
	/// </summary>
	public int mid;
	public string name;
	public string icon;
	public int exp;
	public int sex;
	//1:真正好友，2:随机好友;
	public int friendType;
	//1 - 在线; 2 - 离线
	public int onlineStatus = 1;

	public FriendData(){}

	public void SetData(Dictionary<string,object> dict)
	{
		if (dict!=null)
		{
			if (dict.ContainsKey("mid"))
			{
				mid = Convert.ToInt32(dict["mid"]);
			}
			if (dict.ContainsKey("name"))
			{
				name = Convert.ToString(dict["name"]);
			}
			if (dict.ContainsKey("icon"))
			{
				icon = Convert.ToString(dict["icon"]);
			}
			if (dict.ContainsKey("exp"))
			{
				exp = Convert.ToInt32(dict["exp"]);
			}
			if (dict.ContainsKey("sex"))
			{
				sex = Convert.ToInt32(dict["sex"]);
			}
			if (dict.ContainsKey("isfriend"))
			{
				friendType = Convert.ToInt32(dict["isfriend"]);
			}
		}
	}

	/// <summary>
	/// Returns -1 when this status is higher and 1 otherwise, including for equal statuses and for
	/// objects that are not FriendData; it never returns 0.
	/// </summary>
	public int CompareTo(object obj)
	{
		if (obj is FriendData)
		{
			FriendData friend2 = obj as FriendData;
			return this.onlineStatus > friend2.onlineStatus ? -1 : 1;
		}
		return 1;
	}
}

public class FriendMessageData
{
	/// <summary>
	/// Key of the message table; deleteMsg takes this value.
	/// </summary>
	public int id;
	public int fromMid;
	public string ctime;
	public int mtype;
	public string msg;

	public FriendMessageData(){}

	/// <summary>
	/// Each field is set only when its key exists; a null dict leaves the object unchanged.
	/// </summary>
	public void SetData(Dictionary<string,object> dict)
	{
		if (dict!=null)
		{
			if (dict.ContainsKey("id"))
			{
				id = Convert.ToInt32(dict["id"]);
			}
			if (dict.ContainsKey("frommid"))
			{
				fromMid = Convert.ToInt32(dict["frommid"]);
			}
			if (dict.ContainsKey("ctime"))
			{
				ctime = Convert.ToString(dict["ctime"]);
			}
			if (dict.ContainsKey("mtype"))
			{
				mtype = Convert.ToInt32(dict["mtype"]);
			}
			if (dict.ContainsKey("msg"))
			{
				msg = Convert.ToString(dict["msg"]);
			}
		}
	}
}
