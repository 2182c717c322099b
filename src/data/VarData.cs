/*
 * Reads the server task value into taskVar, accepting a number or a numeric string and defaulting
 * to 0 when the key is missing.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace data
{
	public class VarData
	{
		
		public int taskVar;//任务（1有任务，0无任务）
		
		public VarData ()
		{
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public void setData(Dictionary<string,object> data)
		{

			dataTask(data);
		}
		
		
		private void dataTask( Dictionary<string,object> data)
		{
			if( data.ContainsKey( "task" ))
			{
				taskVar = Convert.ToInt32( data[ "task" ].ToString() );
			}
			else
			{
				taskVar = 0;
			}
		}
		
	}
}
