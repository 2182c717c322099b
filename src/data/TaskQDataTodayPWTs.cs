/*
 * Win-count condition at a place with defineTaskId 7, taking its target from arr[1] and its place
 * from arr[2]. Wins are clamped to the target, reaching it completes the condition, and
 * perComplete is their ratio.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataTodayPWTs : TaskQDataBase
	{
		public int winTimes;
		public int place;
		
		private int cTimes = 0;
		
		public TaskQDataTodayPWTs()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			winTimes = Convert.ToInt32(arr[1].ToString());
			place = Convert.ToInt32(arr[2].ToString());
			cTimes = 0;
			defineTaskId = 7;
		}
		
		public int currentWinTimes{
			get{
				return cTimes;
			}
			set{
				cTimes = value;
				if(cTimes >= winTimes){
					cTimes = winTimes;
					isComplete = true;
				}
				perComplete = (float)currentWinTimes/winTimes;
			}
		}
	}
}
