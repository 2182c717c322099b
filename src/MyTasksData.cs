/*
 * Keeps the player's task state: TaskData objects looked up in the tasks config are stored by id,
 * marked claimed or given progress from server data, then advanced by game events through
 * updateStatus. init must run first, since it creates the dictionary and captures the player.
 * SetTaskProgressData and updateStatus both end in setTaskCanGetNum, which counts finished but
 * unclaimed tasks and broadcasts that count. The stored objects are the config's own instances, so
 * changes made here show wherever those objects are held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Elvevex.Events;
using data;
using error;

public class MyTasksData
{
	private Dictionary<int, TaskData> _dictionary;
 	private int _curProTaskGroupId = 1;
	private PlayerData self;
	
	
  	public MyTasksData()
	{
	}
	
	public void init()
	{
		self = AppController.Instance.Player;
		_dictionary = new Dictionary<int, TaskData>();
		// From here on, every player-info update re-evaluates the money and level conditions.
		UIManager.RegistListener("update_player_info", new EventMessage<string>.MessageHandler(onRefreshTaskInfo));
		
	}
	
	//接收等级改变消息
	private void onRefreshTaskInfo(IEventData<string> e)
	{
		updateStatus(new int[]{TaskType.TYPE_12,TaskType.TYPE_14});
	}

	/// <summary>
	/// Each key is optional. Completed lists hold bare task ids and progress lists hold arrays;
	/// each completed list is applied before its matching progress list, and the count is broadcast
	/// once at the end.
	/// </summary>
	public void SetTaskProgressData(Dictionary<string,object> dict)
	{
		if(dict!=null)
		{
			if(dict.ContainsKey("ctaskGroupId"))
			{
				_curProTaskGroupId = Convert.ToInt32(dict["ctaskGroupId"]);
			}
			
			if(dict.ContainsKey("ctaskMedal"))
			{
				AppController.Instance.Player.CurTaskMedal = Convert.ToInt32(dict["ctaskMedal"]);
			}
			
			//成就已完成
			if(dict.ContainsKey("ctaskComplete"))
			{
				completeTask(dict["ctaskComplete"] as object[]);
			}
			//成就未完成->进度奖励
			if(dict.ContainsKey("ctaskProgress"))
			{
				progressTask(dict["ctaskProgress"] as object[]);
			}
			
			//每日通告-已完成
			if(dict.ContainsKey("dtaskComplete"))
			{
				completeTask(dict["dtaskComplete"] as object[]);
			}
			
			//每日通告-未完成
			if(dict.ContainsKey("dtaskProgress"))
			{
				progressTask(dict["dtaskProgress"] as object[]);
			}
			
			if(dict.ContainsKey("titleComplete"))
			{
				completeTask(dict["titleComplete"] as object[]);
			}
			
			if(dict.ContainsKey("titleProgress"))
			{				
				progressTask(dict["titleProgress"] as object[]);
			}
			
			setTaskCanGetNum();
			
		}
	}
	
	/// <summary>
	/// Ids the config doesn't know are skipped, and a null or empty list does nothing. Setting
	/// Has_get also fills each condition to its target.
	/// </summary>
	private void completeTask(object[] tcomplete)
	{
		if(tcomplete!=null && tcomplete.Length > 0)
		{
			foreach(object tid in tcomplete)
			{
				TaskData t = AppController.Instance.XConfig.tasksConfig.getTaskById(Convert.ToInt32(tid));
				if(t!=null)
				{
					t.Has_get = true;
					_dictionary[t.id] = t;
				}
			}	
		}
	}
	
	private void progressTask(object[] tprogress)
	{
		// Each array entry is read as [id, type, amount, limitId, other]; for example, [7, 1, 3,
		// 0, 0] sets task 7's type-1 conditions that have limitId 0 to 3. Entries that aren't
		// arrays are skipped.
		foreach(object job in tprogress)
		{
			object[] arr = job as object[];
			if(arr != null)
			{
				int id = Convert.ToInt32(arr[0]);
				int type = Convert.ToInt32(arr[1]);
				float curAmount = Convert.ToSingle(arr[2]);
				int limitId = Convert.ToInt32(arr[3]);
				int other = Convert.ToInt32(arr[4]);
				
				TaskData t = AppController.Instance.XConfig.tasksConfig.getTaskById(id);
				if(t != null)
				{
					t.SetAmount(type,curAmount,limitId,other);
					_dictionary[t.id] = t;
				}
			}
		}
	}
	
	/// <summary>
	/// True when some stored task whose type field is TYPE_3 has that minlevel.
	/// </summary>
	private bool hasProgressTitleTask(int level)
	{
		bool has = false;
		TaskData[] arr = getTaskByType(TaskType.TYPE_3);
		foreach(TaskData td in arr)
		{
			if(td.minlevel == level)
			{
				has = true;
				break;
			}
		}
		return has;
	}

	public int CurProTaskGroupId {
		get {
			return _curProTaskGroupId;
		}
		set {
			_curProTaskGroupId = value;
		}
	}
	
	public TaskData[] getTaskByType(int type)
	{
		List<TaskData> list = new List<TaskData>();
		foreach(TaskData td in _dictionary.Values)
		{
			if(td.type == type)
			{
				list.Add(td);
			}
		}
		return list.ToArray();
	}
	
	public TaskData[] getTaskDataByGroupId(int groupId)
	{
		List<TaskData> list = new List<TaskData>();
		
		foreach(TaskData td in _dictionary.Values)
		{
			if(td.groupId == groupId)
			{
				list.Add(td);
			}
		}
		
		return list.ToArray();
	}
	

	
	/// <summary>
	/// For each type, every unclaimed stored task with a condition of that kind is advanced. Kinds
	/// 1, 2, 4-6, 9-11 and 13 add one; TYPE_3 and TYPE_7 add one on a win and reset to zero on a
	/// loss; TYPE_12 and TYPE_14 copy the player's money and level. data[0] holds the win flag, or
	/// the limit id for TYPE_13.
	/// </summary>
	public int updateStatus(int[] typeArr,object[] data = null){
		if(typeArr!=null && typeArr.Length > 0) 
		{
			GamePlace gp = GameConfig.gamePlace;

			//遍历传进来的类型
			foreach(int type in typeArr)
			{
				// A fresh copy is made per type, because the TYPE_14 branch adds to _dictionary
				// and a Dictionary can't be changed while it is being enumerated.
				List<TaskData> list = new List<TaskData>(_dictionary.Values);
				
				foreach(TaskData td in list)
				{
					//已领取的不再计算
					if(td.Has_get)
					{
						continue;
					}
					
					if(td.hasThisType(type))
					{
						switch(type)
						{
						//对战类型
						case TaskType.TYPE_1:
						case TaskType.TYPE_2:
						case TaskType.TYPE_4:
						case TaskType.TYPE_5:
						case TaskType.TYPE_6:
							// The place id is passed as limitId, so conditions tied to another
							// place keep their amount.
							td.SetAmount(type,td.GetAmountByType(type)+1,gp.PlaceId);	
							break;
						//类型3：比赛，有限场
						case TaskType.TYPE_3:
						case TaskType.TYPE_7:	
							bool isWin = Convert.ToBoolean(data[0]);
							if(isWin)
							{
								td.SetAmount(type,td.GetAmountByType(type)+1,gp.PlaceId);
							}
							else
							{
								//失败
								td.SetAmount(type,0,gp.PlaceId);
							}
							break;
						//单机
						case TaskType.TYPE_8:
							Dictionary<int,StandAloneGroupData> dict = AppController.Instance.XConfig.standAloneConfig.standAloneStandardDict;
							if(dict.ContainsKey(GameConfig.curSAloneLevelData.groupID))
							{
								StandAloneGroupData ld = dict[GameConfig.curSAloneLevelData.groupID];
								// The amount is half the group's total stars, so 7 stars gives
								// 3.5; it is zero when the group has no star data.
								td.SetAmount(type,(ld.standAlonePhpData == null ? 0 : ld.standAlonePhpData.totalStar/2f),GameConfig.curSAloneLevelData.groupID);
							}
							break;
						//对战
						case TaskType.TYPE_9:
						case TaskType.TYPE_10:
						case TaskType.TYPE_11:
							td.SetAmount(type,td.GetAmountByType(type)+1);		
							break;
						//金币
						case TaskType.TYPE_12:
							td.SetAmount(type,Convert.ToSingle(self.Money));
							break;
						//处理进入比赛场
						case TaskType.TYPE_13:
							td.SetAmount(type,td.GetAmountByType(type)+1,Convert.ToInt32(data[0]));
							break;
						//处理等级
						case TaskType.TYPE_14:
							//当前等级的任务
							td.SetAmount(type,self.Level);
							
							//后三种等级的任务，并未存在进度中的，需要判断存储
							int level = self.Level;
							// With level 5 this looks at levels 6, 7 and 8, storing each level's
							// title task if none is stored yet and giving it the current level as
							// its amount.
							for(int i=level+1;i<=level+3;i++)
							{
								if(!hasProgressTitleTask(i))	//还没有存储当前级别的任务
								{
									//存储
									TaskData t = AppController.Instance.XConfig.tasksConfig.getTitleTaskByLevel(i);
									if(t != null)
									{
										_dictionary[t.id] = t;
										t.SetAmount(type,self.Level);
									}	
								}
							}		
							break;
						case TaskType.TYPE_15:
							break;
						default:
							break;
						}
					}
				}
			}
		}
		
		// This is reached even when typeArr is null or empty, so callers always get a fresh count.
		return setTaskCanGetNum();
		
	}
	
	public int setTaskCanGetNum()
	{
		int canGetNum = 0;
		
		foreach(TaskData td in _dictionary.Values)
		{
			if(!td.Has_get && td.finish)
			{
				canGetNum++;
			}
		}
		
		UIManager.Instance.Message.Boardcast<int>("task can get num",canGetNum);
		
		return canGetNum;
	}
	
	public int CanGetNumByType(int type)
	{
		TaskData[] arr = getTaskByType(type);
		int canGetNum = 0;
		
		foreach(TaskData td in arr)
		{
			if(!td.Has_get && td.finish)
			{
				canGetNum++;
			}
		}
		
		return canGetNum;
	}
	
	public void SetTaskHasGetById(int tid)
	{
		if(_dictionary.ContainsKey(tid))
		{
			_dictionary[tid].Has_get = true;
		}
	}
	
}
