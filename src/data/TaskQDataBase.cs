/*
 * Base for task conditions: setData reads the condition id from arr[0], and subclasses read their
 * targets from later entries and set defineTaskId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace data
{
	public class TaskQDataBase
	{
		public int id;
		public Dictionary<string, object> data;
		public float perComplete = 0.0f;//完成所有任务的百分比
		public bool isComplete = false;
		
		public int defineTaskId = 0;//预定义id
		public TaskQDataBase()
		{}
		
		public virtual void setData(ArrayList arr)
		{
			id = System.Convert.ToInt32(arr[0].ToString());
		}
	}
}
