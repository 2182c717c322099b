using System;
using System.Collections.Generic;
namespace data{
	/// <summary>
	/// Holds one row of the level ranking, sorted by LevelCompare on level, money and wintimes. It
	/// is filled from separate values or from a dictionary.
	/// </summary>
	public class RankItemLevelData
	{
		
		public int rank;
		public int mid;
		public int money;
		public string name;
		public string nick;
		public int isvip;
		public int level;
		public string levelTitle; // 阁衔
		public int wintimes;
		public int losetimes;
		public int fleetimes;
		public string photoUrl;
		
		/// <summary>
		/// Win, lose and flee counts come before photoUrl in the arguments.
		/// </summary>
		public void setLevelData(int rank,int mid ,int money ,string name ,string nick ,int isvip ,int level ,string levelTitle ,int wintimes ,int losetimes ,int fleetimes,string photoUrl)
		{
			this.rank = rank;
			this.mid=mid;

			this.money=money;
			this.name = name;
			this.nick = nick;
			this.isvip = isvip;
			this.level = level;
			this.levelTitle = levelTitle;
			this.wintimes = wintimes;
			this.losetimes = losetimes;
			this.fleetimes = fleetimes;
			this.photoUrl = photoUrl;

		}

		/// <summary>
		/// Uses key "money", not "cmoney". Every read key must exist; numeric values are parsed
		/// from their string form, and name, nick and photoUrl must already be strings. isvip is
		/// forced to 1, and levelTitle is resolved from the level.
		/// </summary>
		public void setLevelDictData(int rank ,Dictionary<string, object> richmen, GlobalConfig globalConfig)
		{
			this.rank = rank;
			this.mid=Convert.ToInt32(richmen["mid"].ToString());
			this.money=Convert.ToInt32(richmen["money"].ToString());
			this.name = (string)richmen["name"];
			this.nick = (string)richmen["nick"];

			isvip = 1;
			this.level = Convert.ToInt32(richmen["level"].ToString());
			this.levelTitle = globalConfig.xmlconfig.getTitleByID(Convert.ToInt32(richmen["level"].ToString())).TITLE;;
			this.wintimes = Convert.ToInt32(richmen["wintimes"].ToString());
			this.losetimes = Convert.ToInt32(richmen["losetimes"].ToString());
			this.fleetimes = Convert.ToInt32(richmen["fleetimes"].ToString());
			this.photoUrl = (string)richmen["photoUrl"];
		}
	}
}
