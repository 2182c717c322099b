/*
 * Win-count condition with defineTaskId 2 taking its target from arr[1]; wins are clamped to
 * winTimes, reaching it sets isComplete, and perComplete is wins over target, so 9 of 10 gives
 * 0.9.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataWinTimes : TaskQDataBase
	{
		public int winTimes;
		private int cTimes = 0;
		
		public TaskQDataWinTimes()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			winTimes = Convert.ToInt32(arr[1].ToString());
			cTimes = 0;
			defineTaskId = 2;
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
