/*
 * Play-count condition at a place read from arr[2], with defineTaskId 8. The count is clamped to
 * playTimes, reaching it sets isComplete, and perComplete is count over target, so 7 of 10 gives
 * 0.7.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataPlaceFight : TaskQDataBase
	{
		public int playTimes;//玩牌次数
		public int place;
		private int cPlayTimes = 0;//当前玩牌次数
		
		
		public TaskQDataPlaceFight()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			playTimes = Convert.ToInt32(arr[1].ToString());
			place = Convert.ToInt32(arr[2].ToString());
			cPlayTimes = 0;
			defineTaskId = 8;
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
