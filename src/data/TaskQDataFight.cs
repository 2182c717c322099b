/*
 * Two play-count conditions sharing one rule: the stored count is clamped to playTimes, reaching
 * it sets isComplete, and perComplete is count over target. TaskQDataFight sets defineTaskId 1,
 * while TaskQDataOne keeps 0.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataFight : TaskQDataBase
	{
		public int playTimes;//玩牌次数
		private int cPlayTimes = 0;//当前玩牌次数
		
		public TaskQDataFight()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			playTimes = Convert.ToInt32(arr[1].ToString());
			cPlayTimes = 0;
			defineTaskId = 1;
		}
		
		public int currentPlayTimes{
			get{
				return cPlayTimes;
			}
			set{
				cPlayTimes = value;
				// Example: with target 10, a value of 12 stores 10 and ratio 1, and a value of 4
				// gives 0.4. isComplete is only ever set true here, never cleared. A target of 0
				// completes at once with ratio 0/0, which is NaN.
				if(cPlayTimes >= playTimes){
					cPlayTimes = playTimes;
					isComplete = true;
				}
				perComplete = (float)cPlayTimes/playTimes;
			}
		}
	}
}

namespace data
{
	public class TaskQDataOne : TaskQDataBase
	{
		public int playTimes;//玩牌次数
		private int cPlayTimes = 0;//当前玩牌次数
		
		public TaskQDataOne()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			playTimes = System.Convert.ToInt32(arr[1].ToString());
			cPlayTimes = 0;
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
