/*
 * Win-count condition with defineTaskId 5 taking its target from arr[1]; wins are clamped to
 * winTimes, reaching it sets isComplete, and perComplete is wins over target.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataTodayWinTs : TaskQDataBase
	{
		public int winTimes;
		private int cTimes = 0;
		
		public TaskQDataTodayWinTs()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			winTimes = Convert.ToInt32(arr[1].ToString());
			cTimes = 0;
			defineTaskId = 5;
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
