/*
 * In-memory store for activity data keyed by activity id, plus a list of small sign entries kept
 * unique by id. ActivityView reads the small list when an activity message says small items exist.
 * deleData empties both collections.
 */
using System;
using System.Collections;
using UnityEngine;
namespace data
{

	public class ActivityManager
	{
		private Hashtable activityList = new Hashtable ();
		
		private ArrayList smallSignList = new ArrayList();

		public ActivityManager ()
		{

		}

		/**
     * 删除所有数据项
     */
		public void deleData(){
			if (activityList != null) {
				activityList.Clear ();
			}
			if (smallSignList != null) {
				smallSignList.Clear();
			}
		}

		public ActivityData getActivityByID(int id){
			if(activityList.Contains(id)){
				return (ActivityData)activityList[id];
			}
			return null;
		}

		public void setActivity(ActivityData activityData){
			// An existing id is overwritten with the newer data.
			if (!activityList.Contains (activityData.id)) {
				activityList.Add (activityData.id, activityData);
			} else {
				activityList[activityData.id] = activityData;
			}
		}

		public bool haveActivityDataByID(int id){
			if(activityList.Contains(id)){
				return true;
			}
			return false;
		}

		public void setSmallSignItem(SmallSignItemData smallSignItemData){
			// Duplicates are found by id with a linear scan. The first entry for an id is kept and
			// later ones are ignored, unlike setActivity.
			if(!besureHave(smallSignList, smallSignItemData)){
				smallSignList.Add(smallSignItemData);
			}
		}

		/**
		 * 确定是否已经保存过了这个small signitem
		 * */
		private bool besureHave(ArrayList smallSignList, SmallSignItemData smallSignItemData){
			foreach(SmallSignItemData ssItemData in smallSignList){
				if(ssItemData.id == smallSignItemData.id){
					return true;
				}
			}
			return false;
		}


		public ArrayList getSmallItemList(){
			// Returns the stored list itself, so callers see later additions, and deleData empties
			// what they hold.
			return smallSignList;
		}
	}

	public class ActivityData{
		public int id;
		public int tid;
		public string title;
		public string date;
		public string contentUp;
		public string contentDown;
		public int bigId;
		public int smallId;
	}

	public class SmallSignItemData{
		public int id;
		public int smallId;

		public SmallSignItemData(){

		}

		public void setData(int id, int smallId){
			this.id = id;
			this.smallId = smallId;
		}
	}
}
