/*
 * Win-count condition at a place read from arr[2], with defineTaskId 9. Wins are clamped to
 * winTimes, reaching it sets isComplete, and perComplete is wins over target, so 3 of 5 gives 0.6.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataPWF : TaskQDataBase
	{
		public int winTimes;
		public int place;
		private int cTimes = 0;
		
		public TaskQDataPWF()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			winTimes = Convert.ToInt32(arr[1].ToString());
			place = Convert.ToInt32(arr[2].ToString());
			cTimes = 0;
			defineTaskId = 9;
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
