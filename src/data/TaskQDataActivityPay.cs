/*
 * Cumulative payment condition: the reported total is clamped to needTotalPay and completes the
 * task once reached, and perComplete is total over target, so 30 of 100 gives 0.3.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataActivityPay : TaskQDataBase
	{
		public int curTotalPay;//当前充值总额
		public int needTotalPay;//需要充值总额
		
		public TaskQDataActivityPay()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			needTotalPay = Convert.ToInt32(arr[1].ToString());
			defineTaskId = 11;
		}
		
		public int currentPayMoney{
			get{
				return curTotalPay;
			}
			set{
				curTotalPay = value;
				if(curTotalPay >= needTotalPay){
					curTotalPay = needTotalPay;
					isComplete = true;
				}
				perComplete = (float)curTotalPay/needTotalPay;
			}
		}
	}
}
