/*
 * Play-count condition at a place with defineTaskId 6, taking its target from arr[1] and its place
 * from arr[2]. The count is clamped to playTimes, reaching it sets isComplete, and perComplete is
 * count over target, so 2 of 8 gives 0.25.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataTodayPlaceF : TaskQDataBase
	{
		public int playTimes;
		private int cPlayTimes = 0;//当前玩牌次数
		public int place;
		public TaskQDataTodayPlaceF()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			playTimes = Convert.ToInt32(arr[1].ToString());
			cPlayTimes = 0;
			defineTaskId = 6;
			place = System.Convert.ToInt32(arr[2].ToString());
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
