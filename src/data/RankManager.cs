/*
 * Builds six leaderboards from one server reply dictionary and stores the player's own rank on
 * each. setPhpData runs all six builders and then reads the player's own daily stats. Each builder
 * clears its table and list, turns the array under its key into records with temporary ranks,
 * sorts them with a comparer, and then gives them final ranks 1..n. The list keeps every record,
 * while the table keeps only ranks 1 to 20, keyed by rank. selfMid must be set before setPhpData,
 * because each sort finds the player by comparing each record's mid with it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using data;

namespace data
{
	public class RankManager
    {
		
		//-----------------------------------------
		//PHP相关
		//-----------------------------------------

		//是否请求Php
		public bool isCallRankPhp = false;
		/// <summary>
		/// Compared with each record's mid while sorting to find the player's own rank; if no
		/// record matches, every rankSelf field stays 0.
		/// </summary>
		public int selfMid = 0;
		//-----------------------------------------
		//本地相关
		//-----------------------------------------
		
		//----------
		//Money
		//----------	
		//排序后[rank, 数据]
		public System.Collections.NoSortHashTable hashtableMoney = new System.Collections.NoSortHashTable();
		/// <summary>
		/// All money records in sorted order; the table above keeps only the first 20 by rank.
		/// </summary>
		public ArrayList rankListMoney = new ArrayList();
		//自己
		public int rankSelfMoney = 0;
		//----------
		//Level
		//----------
		public System.Collections.NoSortHashTable hashtableLevel = new System.Collections.NoSortHashTable();
		public ArrayList rankListLevel = new ArrayList();
		public int rankSelfLevel = 0;
		
		//----------
		//WinRate
		//----------
		public System.Collections.NoSortHashTable hashtableWinRate = new System.Collections.NoSortHashTable();
		public ArrayList rankListWinRate = new ArrayList();
		public int rankSelfWinRate = 0;
		
		//----------
		//QT
		//----------	
		
		//关卡
		public System.Collections.NoSortHashTable hashtableQTLevel = new System.Collections.NoSortHashTable();
		public ArrayList rankListQTLevel = new ArrayList();
		public int rankSelfQTLevel = 0;
		//通关次数
		public System.Collections.NoSortHashTable hashtableQTTimes = new System.Collections.NoSortHashTable();
		public ArrayList rankListQTTimes = new ArrayList();
		public int rankSelfQTTimes = 0;
		//QT WinMoney
		public System.Collections.NoSortHashTable hashtableQTWMoney = new System.Collections.NoSortHashTable();
		public ArrayList rankListQTWMoney = new ArrayList();
		public int rankSelfQTWMoney = 0;
		//QTself
		public int selfClearTableTimes = 0;
		public int selfClearTableWMoney = 0;
		
		
		
		
		//---------------------------------------------
		// 	PHP
		//---------------------------------------------		
		//总长设置
		public void setPhpData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{
			// The builders don't depend on each other, but each one fully replaces its own table,
			// list and self rank.
			setPhpMoneyData(data, globalConfig);
			
			setPhpLevelData(data, globalConfig);

			setPhpWinRateData(data, globalConfig);

			setPhpQTLevelData(data, globalConfig);
			
			setPhpQTTimesData(data, globalConfig);
			
			setPhpQTWinMoneyData(data, globalConfig);
			
			// Runs last and resets both daily self values even when the reply has no entry for
			// them.
			setPhpQTSelf(data, globalConfig);
		}
		
		//-----------------
		//Money
		//-----------------
		private void setPhpMoneyData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{
			// Clearing both first means a reply without "richmen" leaves an empty board, not stale
			// data.
			hashtableMoney.Clear();
			rankListMoney.Clear();
			
			Dictionary<string, object>[] moneyList = new Dictionary<string, object>[0];
			// A missing key or empty array leaves the zero-length array, so the loop and sort
			// below run on nothing.
			if (data.ContainsKey("richmen") && ((object[])(data["richmen"])).Length > 0)
			{
				moneyList = (Dictionary<string, object>[])data["richmen"];
			}
			
			int rank = 0;
			RankItemMoneyData rankMoneyData;
			
			foreach (Dictionary<string, object> moneyItem in moneyList)
			{
				rankMoneyData = new RankItemMoneyData();
				// The temporary rank is the array position plus one; sortMoney overwrites it.
				rankMoneyData.setMoneyDictData(rank + 1, moneyItem, globalConfig);
				rank++;
				
				setMoneyData(rankMoneyData);
			}			
			sortMoney();
		}
		
		//添加金币数据
		private void setMoneyData(RankItemMoneyData rankMoneyData)
		{
			// Temporary ranks are unique positions, so every record passes this check during a
			// rebuild.
			if (!hashtableMoney.ContainsKey(rankMoneyData.rank))
			{
				hashtableMoney.Add(rankMoneyData.rank, rankMoneyData);
				rankListMoney.Add(rankMoneyData);
			}
		}
		
		//排序
		private void sortMoney()
		{
			// Reset first so a player missing from this reply does not keep an old rank.
			rankSelfMoney = 0;
			
			// Emptied because the loop below refills it by final rank, not by temporary rank.
			hashtableMoney.Clear();
			rankListMoney.Sort(new MoneyCompare());
			RankItemMoneyData rankMoneyData;
			for (int i = 0; i < rankListMoney.Count; i++)
			{
				rankMoneyData = (RankItemMoneyData)rankListMoney[i];
				// Overwrites the record's own rank field, so the view sees the sorted position.
				rankMoneyData.rank = i + 1;
				
				// Only the first 20 ranks go into the table; with 25 records, the list keeps 25
				// and the table keeps ranks 1 to 20.
				if (!hashtableMoney.ContainsKey(i + 1) && hashtableMoney.Count < 20)
				{
					hashtableMoney.Add(i + 1, rankMoneyData);
				}
				// Still checked past rank 20, so a player at position 23 gets rankSelfMoney = 23
				// but has no entry in the table.
				if (rankMoneyData.mid == selfMid)
				{
					rankSelfMoney = rankMoneyData.rank;
				}
			}
		}
		
		//-----------------
		//level
		//-----------------	
		//添加等级数据 Php
		private void setPhpLevelData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{	
			hashtableLevel.Clear();
			rankListLevel.Clear();
			
			Dictionary<string, object>[] levelList = new Dictionary<string, object>[0];
			// Same empty-or-missing handling as the money board, under the "toplevel" key.
			if (data.ContainsKey("toplevel") && ((object[])(data["toplevel"])).Length > 0)
			{
				levelList = (Dictionary<string, object>[])data["toplevel"];
			}
			
			int rank = 0;
			RankItemLevelData rankLevelData;
			
			foreach (Dictionary<string, object> levelItem in levelList)
			{
				rankLevelData = new RankItemLevelData();
				rankLevelData.setLevelDictData(rank + 1, levelItem, globalConfig);
				rank++;
				
				setLevelData(rankLevelData);
			}			
			// Final ranks and rankSelfLevel are set only here, after all records are added.
			sortLevel();
		}
		
		//添加等级数据
		private void setLevelData(RankItemLevelData rankLevelData)
		{
			if (!hashtableLevel.ContainsKey(rankLevelData.rank))
			{
				hashtableLevel.Add(rankLevelData.rank, rankLevelData);
				rankListLevel.Add(rankLevelData);
			}
		}
		
		//排序
		private void sortLevel()
		{
			rankSelfLevel = 0;
			
			hashtableLevel.Clear();
			// LevelCompare decides the order; rank 1 is whichever record it puts first.
			rankListLevel.Sort(new LevelCompare());
			RankItemLevelData rankLevelData;
			for (int i = 0; i < rankListLevel.Count; i++)
			{
				rankLevelData = (RankItemLevelData)rankListLevel[i];
				rankLevelData.rank = i + 1;
				
				// Same cap of 20 table entries as the money board.
				if (!hashtableLevel.ContainsKey(i + 1) && hashtableLevel.Count < 20)
				{
					hashtableLevel.Add(i + 1, rankLevelData);
				}
				if (rankLevelData.mid == selfMid)
				{
					rankSelfLevel = rankLevelData.rank;
				}
			}
		}
		
		//-----------------
		//WinRate
		//-----------------	
		//添加胜率数据 Php
		private void setPhpWinRateData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{	
			hashtableWinRate.Clear();
			rankListWinRate.Clear();
			
			Dictionary<string, object>[] winRateList = new Dictionary<string, object>[0];
			// Win-rate records come from the "wintimes" key.
			if (data.ContainsKey("wintimes") && ((object[])(data["wintimes"])).Length > 0)
			{
				winRateList = (Dictionary<string, object>[])data["wintimes"];
			}
			
			int rank = 0;
			RankItemWinRateData rankWinRateData;
			
			foreach (Dictionary<string, object> winRateItem in winRateList)
			{
				rankWinRateData = new RankItemWinRateData();
				rankWinRateData.setWinRateDictData(rank + 1, winRateItem, globalConfig);
				rank++;
				
				setWinRate(rankWinRateData);
			}			
			sortWinRate();
		}
		//添加胜率数据
		private void setWinRate(RankItemWinRateData rankWinRateData)
		{
			if (!hashtableWinRate.ContainsKey(rankWinRateData.rank))
			{
				hashtableWinRate.Add(rankWinRateData.rank, rankWinRateData);
				rankListWinRate.Add(rankWinRateData);
			}			
		}
		
		//排序
		private void sortWinRate()
		{
			rankSelfWinRate = 0;
			
			hashtableWinRate.Clear();
			// WinRateCompare decides the order; the records keep their raw counts, and the view
			// works out the percentage.
			rankListWinRate.Sort(new WinRateCompare());
			RankItemWinRateData rankWinRateData;
			for (int i = 0; i < rankListWinRate.Count; i++)
			{
				rankWinRateData = (RankItemWinRateData)rankListWinRate[i];
				rankWinRateData.rank = i + 1;
				
				if (!hashtableWinRate.ContainsKey(i + 1) && hashtableWinRate.Count < 20)
				{
					hashtableWinRate.Add(i + 1, rankWinRateData);
				}
				if (rankWinRateData.mid == selfMid)
				{
					rankSelfWinRate = rankWinRateData.rank;
				}
			}
		}
		//-----------------
		//QT  //每日清场关卡
		//-----------------	
		private void setPhpQTLevelData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{
			hashtableQTLevel.Clear();
			rankListQTLevel.Clear();
			
			Dictionary<string, object>[] qtLevelList = new Dictionary<string, object>[0];
			// Daily clear-level records come from the "clearlevel" key.
			if (data.ContainsKey("clearlevel") && ((object[])(data["clearlevel"])).Length > 0)
			{
				qtLevelList = (Dictionary<string, object>[])data["clearlevel"];
			}
			
			int rank = 0;
			RankItemDailyQTlData rankItemDailyQTlData;
			
			foreach (Dictionary<string, object> qtLevelItem in qtLevelList)
			{
				rankItemDailyQTlData = new RankItemDailyQTlData();
				rankItemDailyQTlData.setQTLevelDictData(rank + 1, qtLevelItem, globalConfig);
				rank++;
				
				setQTLevel(rankItemDailyQTlData);
			}			
			sortQTLverl();
		}
		//添加数据
		private void setQTLevel(RankItemDailyQTlData rankItemDailyQTlData)
		{
			if (!hashtableQTLevel.ContainsKey(rankItemDailyQTlData.rank))
			{
				hashtableQTLevel.Add(rankItemDailyQTlData.rank, rankItemDailyQTlData);
				rankListQTLevel.Add(rankItemDailyQTlData);
			}			
		}
		
		//排序
		private void sortQTLverl()
		{
			rankSelfQTLevel = 0;
			hashtableQTLevel.Clear();
			// ClearTLevelCompare decides the order; rankSelfQTLevel stays 0 if the player is
			// absent.
			rankListQTLevel.Sort(new ClearTLevelCompare());
			RankItemDailyQTlData rankItemDailyQTlData;
			for (int i = 0; i < rankListQTLevel.Count; i++)
			{
				rankItemDailyQTlData = (RankItemDailyQTlData)rankListQTLevel[i];
				rankItemDailyQTlData.rank = i + 1;
				
				// Same cap of 20 table entries as the money board.
				if (!hashtableQTLevel.ContainsKey(i + 1) && hashtableQTLevel.Count < 20)
				{
					hashtableQTLevel.Add(i + 1, rankItemDailyQTlData);
				}
				if (rankItemDailyQTlData.mid == selfMid)
				{
					rankSelfQTLevel = rankItemDailyQTlData.rank;
				}
			}			
		}
		//-----------------
		//QT 通关次数
		//-----------------		
		private void setPhpQTTimesData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{
			hashtableQTTimes.Clear();
			rankListQTTimes.Clear();
			
			Dictionary<string, object>[] qtTimesList = new Dictionary<string, object>[0];
			// Daily clear-count records come from the "clearnum" key.
			if (data.ContainsKey("clearnum") && ((object[])(data["clearnum"])).Length > 0)
			{
				qtTimesList = (Dictionary<string, object>[])data["clearnum"];
			}
			
			int rank = 0;
			RankItemDailyQTData rankItemDailyQTData;
			
			foreach (Dictionary<string, object> qtTimesItem in qtTimesList)
			{
				rankItemDailyQTData = new RankItemDailyQTData();
				rankItemDailyQTData.setQTTimesDictData(rank + 1, qtTimesItem, globalConfig);
				rank++;
				
				setQTTimes(rankItemDailyQTData);
			}			
			sortQTTimes();
		}
		//添加数据
		private void setQTTimes(RankItemDailyQTData rankItemDailyQTData)
		{
			if (!hashtableQTTimes.ContainsKey(rankItemDailyQTData.rank))
			{
				hashtableQTTimes.Add(rankItemDailyQTData.rank, rankItemDailyQTData);
				rankListQTTimes.Add(rankItemDailyQTData);
			}			
		}
		
		//排序
		private void sortQTTimes()
		{
			rankSelfQTTimes = 0;
			hashtableQTTimes.Clear();
			// ClearTTimesCompare decides the order of the daily clear-count board.
			rankListQTTimes.Sort(new ClearTTimesCompare());
			RankItemDailyQTData rankItemDailyQTData;
			for (int i = 0; i < rankListQTTimes.Count; i++)
			{
				rankItemDailyQTData = (RankItemDailyQTData)rankListQTTimes[i];
				rankItemDailyQTData.rank = i + 1;
				
				if (!hashtableQTTimes.ContainsKey(i + 1) && hashtableQTTimes.Count < 20)
				{
					hashtableQTTimes.Add(i + 1, rankItemDailyQTData);
				}
				if (rankItemDailyQTData.mid == selfMid)
				{
					rankSelfQTTimes = rankItemDailyQTData.rank;
				}
			}				
		}
		//-----------------
		//每日清场  金币排行
		//-----------------	
		private void setPhpQTWinMoneyData(Dictionary<string, object>data, GlobalConfig globalConfig)
		{
			hashtableQTWMoney.Clear();
			rankListQTWMoney.Clear();
			
			Dictionary<string, object>[] qtWMoneyList = new Dictionary<string, object>[0];
			// Daily winnings records come from the "clearmoney" key.
			if (data.ContainsKey("clearmoney") && ((object[])(data["clearmoney"])).Length > 0)
			{
				qtWMoneyList = (Dictionary<string, object>[])data["clearmoney"];
			}
			
			int rank = 0;
			RankItemDailyQTWData rankItemDailyQTWData;
			
			foreach (Dictionary<string, object> qtWMoneyItem in qtWMoneyList)
			{
				rankItemDailyQTWData = new RankItemDailyQTWData();
				rankItemDailyQTWData.setQTWMoneyDictData(rank + 1, qtWMoneyItem, globalConfig);
				rank++;
				
				setQTWinMoney(rankItemDailyQTWData);
			}			
			sortQTWinMoney();
		}
		//添加数据
		private void setQTWinMoney(RankItemDailyQTWData rankItemDailyQTWData)
		{
			if (!hashtableQTWMoney.ContainsKey(rankItemDailyQTWData.rank))
			{
				hashtableQTWMoney.Add(rankItemDailyQTWData.rank, rankItemDailyQTWData);
				rankListQTWMoney.Add(rankItemDailyQTWData);
			}
		}
		
		//排序
		private void sortQTWinMoney()
		{
			rankSelfQTWMoney = 0;
			
			hashtableQTWMoney.Clear();
			// ClearTWinMoneyCompare decides the order; final ranks 1..n replace the temporary
			// ones.
			rankListQTWMoney.Sort(new ClearTWinMoneyCompare());
			RankItemDailyQTWData rankItemDailyQTWData;
			for (int i = 0; i < rankListQTWMoney.Count; i++)
			{
				rankItemDailyQTWData = (RankItemDailyQTWData)rankListQTWMoney[i];
				rankItemDailyQTWData.rank = i + 1;
				
				// Same cap of 20 table entries as the money board.
				if (!hashtableQTWMoney.ContainsKey(i + 1) && hashtableQTWMoney.Count < 20)
				{
					hashtableQTWMoney.Add(i + 1, rankItemDailyQTWData);
				}
				if (rankItemDailyQTWData.mid == selfMid)
				{
					rankSelfQTWMoney = rankItemDailyQTWData.rank;
				}
			}
		}
		//-----------------
		//自己的QT数据
		//-----------------	
		private void setPhpQTSelf(Dictionary<string, object>data, GlobalConfig globalConfig)
		{
			// Reset so an earlier reply's values don't survive a reply without "clearmember".
			selfClearTableTimes = 0;
			selfClearTableWMoney = 0;
			
			if (data.ContainsKey("clearmember"))
			{
				Dictionary<string, object>QTSelf = (Dictionary<string, object>)data["clearmember"];
				// Both fields go through ToString and then Convert.ToInt32, so a non-numeric value
				// throws FormatException, and a missing "cnum" or "cmoney" key throws
				// KeyNotFoundException.
				selfClearTableTimes = Convert.ToInt32(QTSelf["cnum"].ToString());
				selfClearTableWMoney = Convert.ToInt32(QTSelf["cmoney"].ToString());
			}
		}
	}
}
