/*
 * Payment-amount condition: setData reads the required amount from arr[1] and sets defineTaskId
 * 12. The setter marks completion only when the reported value equals that amount exactly.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataActPayMount : TaskQDataBase
	{
		public int curPayMount;
		public int needPayMount;//需要充值的金额
		
		public TaskQDataActPayMount()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			needPayMount = Convert.ToInt32(arr[1].ToString());
			defineTaskId = 12;
		}
		
		public int currentPayMoneyMount{
			get{
				return curPayMount;
			}
			set{
				if(value == needPayMount){
					curPayMount = needPayMount;
					isComplete = true;
					perComplete = 1f;
				}else{
					perComplete = 0f;
				}
			}
		}
	}
}
