/*
 * Level condition with defineTaskId 3: the reported level is clamped to reachLevel, reaching it
 * sets isComplete, and perComplete is level over target, so level 4 of 8 gives 0.5.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataReachLevel : TaskQDataBase
	{
		public int reachLevel;//需要达到的等级
		private int cLevel = 0;//当前等级
		
		public TaskQDataReachLevel()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			reachLevel = Convert.ToInt32(arr[1].ToString());
			cLevel = 0;
			defineTaskId = 3;
		}
		
		public int currentLevel{
			get{
				return cLevel;
			}
			set{
				cLevel = value;
				if(cLevel >= reachLevel){
					cLevel = reachLevel;
					isComplete = true;
				}
				perComplete = (float)cLevel/reachLevel;
			}
		}
	}
}
