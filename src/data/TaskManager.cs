/*
 * Keeps the player's task definitions and progress. resert clears or creates the six tables and
 * the completed set, and it must run before setTaskXml. setTaskXml reads task nodes from XML and
 * files each into the system, daily, accept or activity table when level falls in the task's
 * range. setCompleteTask then drops finished ids from the first three tables and applies progress
 * strings, and tasks with a complete condition go into completeTask under their sign. getFromHash,
 * deleteTaskData and storeGetAwardTaskData later read or trim these tables.
 */
using UnityEngine;
using System.Collections;

namespace data
{
	public class TaskManager
	{
		public UserData userdata;
		/// <summary>
		/// completeTask is keyed by TaskData.sign, while the kind tables are keyed by TaskData.id.
		/// </summary>
		public Hashtable completeTask = new Hashtable();
		public NoSortHashTable systemHash;//系统
		public NoSortHashTable dailyHash;//每日
		public NoSortHashTable acceptHash;//悬赏
		public NoSortHashTable activityHash;//活动
		public NoSortHashTable receivedTaskHash;//用已做过，存储任务数据
		public NoSortHashTable getAwardHash;//存储已经领取过奖励的任务，用于存储排序
		
		/// <summary>
		/// isXmlComplete is set by setTaskXml and isPhpComplete by setCompleteTask; resert clears
		/// both.
		/// </summary>
		public bool isXmlComplete = false;
		public bool isPhpComplete = false;
		public bool isAccountCall = false;

		
		public int selfMid = 0;
		
		/// <summary>
		/// Player level that setIntoHash uses to filter tasks; set it before setTaskXml, since
		/// resert leaves it unchanged.
		/// </summary>
		public int level = 0;
		
		public TaskManager()
		{}
		
		
		/// <summary>
		/// Leaves level and isAccountCall as they are; every table exists afterwards, and the
		/// methods below index into them directly.
		/// </summary>
		public void resert()
		{
			if(systemHash != null){
				systemHash.Clear();
			}else{
				systemHash = new NoSortHashTable();
			}
			if(dailyHash != null){
				dailyHash.Clear();
			}else{
				dailyHash = new NoSortHashTable();
			}
			if(acceptHash != null){
				acceptHash.Clear();
			}else{
				acceptHash = new NoSortHashTable();
			}
			if(activityHash != null){
				activityHash.Clear();
			}else{
				activityHash = new NoSortHashTable();
			}
			if(receivedTaskHash != null){
				receivedTaskHash.Clear();
			}else{
				receivedTaskHash = new NoSortHashTable();
			}
			if(getAwardHash != null){
				getAwardHash.Clear();
			}else{
				getAwardHash = new NoSortHashTable();
			}
			if(completeTask != null){
				completeTask.Clear();
			}else{
				completeTask = new Hashtable();
			}
			isPhpComplete = false;
			isXmlComplete = false;
			selfMid = 0;
			
		}
		
		public void setTaskXml(XMLNode xml)
		{
			XMLNodeList xmlLis = xml.GetNodeList("contents>0>tasks>0>task");
			// When the path yields no list, nothing is added and isXmlComplete stays false.
			if(xmlLis != null){
				int i = xmlLis.Count;
				XMLNode tempXmlNode = null;
				TaskData taskData = null;
				TaskQDataBase qData = null;
				for(int j=0; j<i; j++){	
					tempXmlNode = xmlLis[j] as XMLNode;
					// A fresh TaskData per node; a task whose id is already in its table replaces
					// the old entry through addToHash.
					taskData = new TaskData();
					taskData.id = System.Convert.ToInt32(tempXmlNode["@id"]);
					taskData.kind = System.Convert.ToInt32(tempXmlNode["@kind"]);
					taskData.picId = (string)tempXmlNode["@picId"];
					taskData.goalTitle = (string)tempXmlNode["@goalTitle"];
					taskData.isAccept = System.Convert.ToInt32(tempXmlNode["@isAccept"]);
					taskData.downLimitLevel = System.Convert.ToInt32(tempXmlNode["@dLevel"]);
					taskData.upLimitLevel = System.Convert.ToInt32(tempXmlNode["@uLevel"]);
					taskData.awardTitle = (string)tempXmlNode["@awardTitle"];
					taskData.qContents = (string)tempXmlNode["@tcontents"];
					taskData.aContents = (string)tempXmlNode["@award"];
					taskData.setSelfData();
					setIntoHash(taskData);
				}
				isXmlComplete = true;
			}
		}
		
		public void setCompleteTask(string doneSystem, string doneDaily, string doneChallenge, string scheduleSys, string scheduleDaily, string scheduleChallenge)
		{
			// Each done list is a comma-separated id string such as "3,7", applied to systemHash,
			// dailyHash and acceptHash in that order; activityHash is not touched here.
			string[] completeSys = doneSystem.Split(',');
			string[] completeDai = doneDaily.Split(',');
			string[] completeCha = doneChallenge.Split(',');
			deleteDoneTask(systemHash, completeSys);
			deleteDoneTask(dailyHash, completeDai);
			deleteDoneTask(acceptHash, completeCha);

            // Removal runs first, so progress entries for tasks just removed find no table entry
            // and are skipped.
            scheduleTask(systemHash, scheduleSys);
			scheduleTask(dailyHash, scheduleDaily);
			scheduleTask(acceptHash, scheduleChallenge);
			
			isPhpComplete = true;
		}
		
		
		
		
		private void setIntoHash(TaskData taskData)
		{
			// A task is kept only when downLimitLevel <= level <= upLimitLevel; for example,
			// dLevel 5 and uLevel 10 keep levels 5 through 10 and drop level 3. A kind matching
			// none of the four constants is dropped too.
			if(taskData.upLimitLevel < level || taskData.downLimitLevel > level){
				return;
			}
			switch(taskData.kind){
				case TaskData.SYSTEM:
					addToHash(taskData, systemHash);
					break;
				case TaskData.DAILY:
					addToHash(taskData, dailyHash);
					break;
				case TaskData.ACCEPT:
					addToHash(taskData, acceptHash);
					break;
				case TaskData.ACTIVITY:
					addToHash(taskData, activityHash);
					break;
			}
		}
		
		private void addToHash(TaskData taskData, NoSortHashTable hash)
		{
			if(hash == null){
				hash = new NoSortHashTable();
			}
			//如果存在指定的键，则修改，否则存入
			if(hash.ContainsKey(taskData.id)){
				hash[taskData.id] = taskData;
			}else{
				hash.Add(taskData.id, taskData);
			}
		}
		
		public TaskData getFromHash(int kind, int id)
		{
			TaskData taskData = null;
			NoSortHashTable tempHash = null;
			switch(kind){
				case TaskData.SYSTEM:
					tempHash = systemHash;
					break;
				case TaskData.DAILY:
					tempHash = dailyHash;
					break;
				case TaskData.ACCEPT:
					tempHash = acceptHash;
					break;
				case TaskData.ACTIVITY:
					tempHash = activityHash;
					break;
			}
			// Returns null when the id is absent from the table for that kind.
			if(tempHash.ContainsKey(id)){
				taskData = ((TaskData)tempHash[id]);
			}
			return taskData;
		}
		
		
		private void deleteDoneTask(NoSortHashTable hash, string[] strS)
		{
			int id = 0;
			foreach(string s in strS){
				// Empty pieces from doubled or trailing commas are skipped, so "3,,7," removes ids
				// 3 and 7; ids not in the table are ignored.
				if(s.Length <= 0 || s == null){
					continue;
				}
				id = System.Convert.ToInt32(s);
				if(hash.ContainsKey(id)){
					hash.Remove(id); 
				}
			}
		}
		
		public void scheduleTask(NoSortHashTable hash, string str)
		{
			// The literal text "null" is treated like an empty string and changes nothing.
			if(str == null || str.Length <= 0 || str == "null"){
				return;
			}
			// Each element is an ArrayList whose first three items are read as task id, condition
			// id and progress value.
			ArrayList arrArr = TaskConfig.analysisArr(str);
			ArrayList arr = null;
			int taskID = 0;
			int qDefineID = 0;
			int qDefineNum = 0;
			TaskData taskData = null;
			TaskQDataBase[] qTbase = null;
			for(int i=0, b = arrArr.Count; i<b; i++){
				arr = (ArrayList)arrArr[i];
				taskID = System.Convert.ToInt32(arr[0]);
				qDefineID = System.Convert.ToInt32(arr[1]);
				qDefineNum = System.Convert.ToInt32(arr[2]);
				// Progress for a task id absent from this table is ignored.
				if(hash.ContainsKey(taskID)){
					taskData = (TaskData)hash[taskID];
					qTbase = taskData.qDataLis;
					foreach(TaskQDataBase q in qTbase){
						if(q.defineTaskId == qDefineID){
							// The matching condition subclass gets the value through its setter,
							// which clamps it and updates isComplete and perComplete.
							switch(qDefineID){
								case TaskQDataDefine.FIGHT://一共玩牌的局数
									TaskQDataFight qF1 = q as TaskQDataFight;
									qF1.currentPlayTimes = qDefineNum;
									break;
								case TaskQDataDefine.WIN_TIMES://一共赢的局数
									TaskQDataWinTimes qW2 = q as TaskQDataWinTimes;
									qW2.currentWinTimes = qDefineNum;
									break;
								case TaskQDataDefine.REACH_LEVEL://到达
									TaskQDataReachLevel q3 = q as TaskQDataReachLevel;
									q3.currentLevel = qDefineNum;
									break;
								case TaskQDataDefine.TODAY_FIGHT://今天玩牌的局数
									TaskQDataTodayFight q4 = q as TaskQDataTodayFight;
									q4.currentPlayTimes = qDefineNum;
									break;
								case TaskQDataDefine.TODAY_WIN_TIMES://今天赢的局数
									TaskQDataTodayWinTs q5 = q as TaskQDataTodayWinTs;
									q5.currentWinTimes = qDefineNum;
									break;
								case TaskQDataDefine.TODAY_PLACE_F://一共玩在某场
									TaskQDataTodayPlaceF q6 = q as TaskQDataTodayPlaceF;
									q6.currentPlayTimes = qDefineNum;
									break;
								case TaskQDataDefine.TODAY_PWTS://今天赢在某场
									TaskQDataTodayPWTs q7 = q as TaskQDataTodayPWTs;
									q7.currentWinTimes = qDefineNum;
									break;
								case TaskQDataDefine.PLACE_FIGHT://一共玩在某场
									TaskQDataPlaceFight q8 = q as TaskQDataPlaceFight;
									q8.currentPlayTimes = qDefineNum;
									break;
								case TaskQDataDefine.PLACE_WIN_TIMES://一共赢在某场
									TaskQDataPWF q9 = q as TaskQDataPWF;
									q9.currentWinTimes = qDefineNum;
									break;
								case TaskQDataDefine.ACTIVITY_PAY://完成活动充值
									TaskQDataActivityPay q11 = q as TaskQDataActivityPay;
									q11.currentPayMoney = qDefineNum;
									break;
								case TaskQDataDefine.ACT_PAY_MOUNT://充值达到一定金额
									TaskQDataActPayMount q12 = q as TaskQDataActPayMount;
									q12.currentPayMoneyMount = qDefineNum;
									break;
							}
						}
						// This is checked for every condition of the task, not only the one just
						// updated, so any complete condition files the task once under its sign.
						// Example: a play-count condition with target 10 that receives 12 is
						// clamped to 10, becomes complete, and its task is added.
						if(q.isComplete && !completeTask.ContainsKey(taskData.sign)){
							completeTask.Add(taskData.sign, taskData);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Drops the task from the completed set and from the table of its kind; entries that are
		/// absent are skipped.
		/// </summary>
		public void deleteTaskData(TaskData taskData)
		{
			if(completeTask.ContainsKey(taskData.sign)){
				completeTask.Remove(taskData.sign);
			}
			NoSortHashTable tempHash = null;
			switch(taskData.kind){
				case TaskData.SYSTEM:
					tempHash = systemHash;
					break;
				case TaskData.DAILY:
					tempHash = dailyHash;
					break;
				case TaskData.ACCEPT:
					tempHash = acceptHash;
					break;
				case TaskData.ACTIVITY:
					tempHash = activityHash;
					break;
			}
			if(tempHash.ContainsKey(taskData.id)){
				tempHash.Remove(taskData.id);
			}
		}
		
		public void storeGetAwardTaskData(TaskData taskData)
		{
			// The first TaskData stored for an id stays; later calls with the same id change
			// nothing.
			if(!getAwardHash.ContainsKey(taskData.id)){
				getAwardHash.Add(taskData.id, taskData);
			}
		}
		
	}
}
