/*
 * Play-count condition with defineTaskId 4 taking its target from arr[1]; the count is clamped to
 * playTimes, completes at that target, and perComplete is count over target.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataTodayFight : TaskQDataBase
	{
		public int playTimes;
		private int cPlayTimes = 0;//当前玩牌次数
		
		public TaskQDataTodayFight()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			playTimes = Convert.ToInt32(arr[1].ToString());
			cPlayTimes = 0;
			defineTaskId = 4;
		}
		
		public int currentPlayTimes{
			get{
				return cPlayTimes;
			}
			set{
				cPlayTimes = value;
				if(cPlayTimes >= playTimes){
					cPlayTimes = playTimes;
					isComplete = true;
				}
				perComplete = (float)cPlayTimes/playTimes;
			}
		}
	}
}
