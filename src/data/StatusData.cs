/*
 * Turns a server status dictionary into flags and per-room-level limits, with setData running the
 * parsers in a fixed order and each parser reading its own key. task and everyAward fall back to 0
 * when their key is missing, while showNoviceTask, hallLimitHash and the marquee speed keep their
 * previous values. The single-mode flag is compared against a value kept in PlayerPrefs, and the
 * marquee speed is written into HorseRaceLampConfig.SPEED.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace data
{
	public class StatusData
	{
		
		public int task;//任务（1有任务，0无任务）
		public int everyAward;//领取奖励（1有，0无）
		public int showNoviceTask = 1;//显示新手任务（0不显示，1显示）
		public int singleVersions;//显示新关卡（0不显示，1显示）
		public NoSortHashTable hallLimitHash;//限制登入房间列表
		
		public StatusData ()
		{
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public void setData(Dictionary<string,object> data)
		{

			dataTask(data);
			dataEveryAward(data);
			dataNoviceTask(data);
			dataSingle(data);
			dataHallLimit(data);
			dataMarqueeSpeed(data);
		}
		
		
		/// <summary>
		/// Returns null when no limit list has been parsed or the level has no entry, so callers
		/// must handle null.
		/// </summary>
		public HallLimitData getHallLimitData(int roomLevel)
		{
			HallLimitData result = null;
			
			if(hallLimitHash!=null && hallLimitHash.ContainsKey(roomLevel))
			{
				result = (HallLimitData)hallLimitHash[roomLevel];
			}
			
			return result;
		}
		
		
		private void dataTask( Dictionary<string,object> data)
		{
			if( data.ContainsKey( "task" ))
			{
				task = Convert.ToInt32( data[ "task" ].ToString() );
			}
			else
			{
				task = 0;
			}
		}
		
		private void dataEveryAward( Dictionary<string,object> data)
		{
			if( data.ContainsKey( "showLogin" ))
			{
				everyAward = Convert.ToInt32( data[ "showLogin" ].ToString() );
			}
			else
			{
				everyAward = 0;
			}
		}
		private void dataNoviceTask( Dictionary<string,object> data )
		{
			if(data.ContainsKey("showNoviceTask"))
			{
				showNoviceTask = Convert.ToInt32( data ["showNoviceTask"].ToString() );
			}
		}
		private void dataSingle( Dictionary<string,object> data )
		{
			int lastSingleVersions = 0;
			if(data.ContainsKey("singleVersions"))
			{
				lastSingleVersions = singleVersions = Convert.ToInt32( data ["singleVersions"].ToString() );
			}
			// The flag becomes 0 when the server value equals what is stored under singleVersions
			// and 1 otherwise, and the flag itself is then stored. A missing server key compares
			// against 0.
			int singleVj = UnityEngine.PlayerPrefs.GetInt("singleVersions");
			singleVersions = singleVj == lastSingleVersions ? 0 : 1;
			UnityEngine.PlayerPrefs.SetInt("singleVersions",singleVersions);
		}
		
		private void dataHallLimit(Dictionary<string,object> data)
		{
			if(data.ContainsKey("limitRoom"))
			{
				// Each entry is an underscore-separated string of five integers in the order
				// roomLevel, downLimit, upLimit, downLevelLimit, upLevelLimit, e.g. 2_500_0_3_10.
				// Fewer parts throw IndexOutOfRangeException, and the cast throws
				// InvalidCastException if the value is not a string array.
				string[] limitStrArr = (string[])data["limitRoom"];
				// Each call that carries limitRoom builds a new table, replacing the old one
				// entirely.
				hallLimitHash = new NoSortHashTable();
				
				foreach(string limitStr in limitStrArr)
				{
					string[] limitIntArr = limitStr.Split('_');
					HallLimitData hallLimitObj = new HallLimitData();
					hallLimitObj.roomLevel = Convert.ToInt32(limitIntArr[0]);
					hallLimitObj.downLimit = Convert.ToInt32(limitIntArr[1]);
					hallLimitObj.upLimit = Convert.ToInt32(limitIntArr[2]);
					hallLimitObj.downLevelLimit = Convert.ToInt32(limitIntArr[3]);
					hallLimitObj.upLevelLimit = Convert.ToInt32(limitIntArr[4]);
					
					// A later entry for the same room level replaces an earlier one instead of
					// throwing.
					if(hallLimitHash.ContainsKey(hallLimitObj.roomLevel))
					{
						hallLimitHash[hallLimitObj.roomLevel] = hallLimitObj;
					}
					else
					{
						hallLimitHash.Add(hallLimitObj.roomLevel,hallLimitObj);
					}
				}
			}
		}
		
		public void dataMarqueeSpeed (Dictionary<string,object> data)
		{
			if(data.ContainsKey("MarqueeSpeed"))
			{
				int time =  System.Convert.ToInt32(data["MarqueeSpeed"]);
				
				HorseRaceLampConfig.SPEED = time;
			}
		}
		
	}
	
	
	/// <summary>
	/// Plain holder for one room level's limits as parsed by dataHallLimit.
	/// </summary>
	public class HallLimitData
	{
		public int roomLevel;
		public int downLimit;
		public int upLimit;
		public int downLevelLimit;
		public int upLevelLimit;
	}
}
