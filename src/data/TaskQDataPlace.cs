/*
 * Condition that only stores a place value read from arr[1], leaving defineTaskId at 0.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataPlace : TaskQDataBase
	{
		public int place;
		public TaskQDataPlace()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			place = Convert.ToInt32(arr[1].ToString());
		}
	}
}
