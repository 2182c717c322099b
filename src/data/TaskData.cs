/*
 * Describes one task and turns its JSON question text into typed objectives. setSelfData must run
 * after the fields are filled. It builds the sign, parses qContents and aContents, creates one
 * objective per question entry and sets the first state from isAccept. currentState reports a task
 * that is in progress and has any complete objective as ready for its award.
 */
using System.Collections;

namespace data{
	public class TaskData {
		// kind values, one task table each in TaskManager
		public const int SYSTEM = 1;//系统
		public const int DAILY = 2;//每日
		public const int ACCEPT = 3;//悬赏
		public const int ACTIVITY = 4;//活动
		public int id;
		public int kind;
		public string picId;
		public string goalTitle;
		public int field;
		public int playTimes;
		public int winOrLose;
		public string dateBegin;
		public string dateEnd;
		public string timeBegin;
		public string timeEnd;
		public int limitTime;
		public int isAccept;
		public int downLimitLevel;
		public int upLimitLevel;
		public int level;
		public int relevanceKind;
		public int relevanceId;
		public int awardKind;
		public string awardTitle;
		public int award;
		public string qContents;
		public string aContents;


		/// <summary>
		/// Built as "kind_id", for example kind 2 and id 15 give "2_15".
		/// </summary>
		public string sign = string.Empty;
		public float completeness;

		public int dataType;

		public int currentPlayTimes;
		public ArrayList qContentList;
		public ArrayList aContentList;

		public TaskQDataBase[] qDataLis; 
		private int cState;

		public TaskData(){
		}

		public void setSelfData(){
			this.sign = kind+"_"+id;
			this.currentPlayTimes = 0;
			this.qContentList = TaskConfig.analysisArr(qContents);
			this.aContentList = TaskConfig.analysisArr(aContents);

			ArrayList aList;
			int i = 0;
			int len = 0;
			
			len = qContentList.Count;

			TaskQDataBase taskQDB = null;
			qDataLis = new TaskQDataBase[len];
			for(i=0;i<len;i++){
				aList = (ArrayList)qContentList[i];
				taskQDB = TaskConfig.analysisTaskType(aList);
				qDataLis[i] = taskQDB;
			}

			// isAccept 0 starts the task in progress. Any other value starts it in the receive
			// state.
			if(isAccept==0){
				currentState = TaskConfig.STATE_DOING;
			}else{
				currentState = TaskConfig.STATE_RECEIVE;
			}
		}


		public int currentState{
			get{
				// The stored state stays STATE_DOING, and only the reported value changes to
				// STATE_GETAWARD once any objective is complete.
				if(cState == TaskConfig.STATE_DOING){
					TaskQDataBase td;
					int i=0;
					int len = this.qDataLis.Length;
					for(i=0;i<len;i++){
						td = qDataLis[i];
						if(td.isComplete){
							return TaskConfig.STATE_GETAWARD;
						}
					}
				}
				return cState;
			}
			set {
				cState = value; 
			}
		}
	}
}
