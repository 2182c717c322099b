/*
 * Condition holding a minute value read from arr[1]; it sets no defineTaskId, so that stays 0.
 */
using System;
using System.Collections;

namespace data
{
	public class TaskQDataAtTheSetTime : TaskQDataBase
	{
		public int minute;
		
		public TaskQDataAtTheSetTime()
		{}
		
		public override void setData(ArrayList arr)
		{
			base.setData(arr);
			minute = Convert.ToInt32(arr[1].ToString());
		}
	}
}
