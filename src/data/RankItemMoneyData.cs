using System;
using System.Collections.Generic;

namespace data{
	/// <summary>
	/// Holds one row of the wealth ranking, which MoneyCompare sorts descending by money, then
	/// level, then wintimes. The row is filled from separate values or from a server dictionary.
	/// </summary>
	public class RankItemMoneyData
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
        /// Argument order matches the fields, with photoUrl last.
        /// </summary>
        public void setMoneyData(int rank, int mid, int money, string name,string nick, int isvip, int level, string levelTitle, int wintimes, int losetimes, int fleetimes, string photoUrl)
            {
			this.rank = rank;
            this.mid = mid;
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
        /// Reads mid, money, name, nick, level, wintimes, losetimes, fleetimes and photoUrl. A
        /// missing key throws, and so does a number that does not parse from its string form or a
        /// text field that is not a string. isvip is set to 1 whatever the data says, and
        /// levelTitle comes from the title table by level.
        /// </summary>
        public void setMoneyDictData(int rank, Dictionary<string, object> richmen ,GlobalConfig globalConfig)
		{
        this.rank = rank;
        this.mid = Convert.ToInt32(richmen["mid"].ToString());

        this.money = Convert.ToInt32(richmen["money"].ToString());
			this.name = (string)richmen["name"];
			this.nick = (string)richmen["nick"];

			isvip = 1;
			this.level = Convert.ToInt32(richmen["level"].ToString());
            this.levelTitle = globalConfig.xmlconfig.getTitleByID(Convert.ToInt32(richmen["level"].ToString())).TITLE;
			this.wintimes = Convert.ToInt32(richmen["wintimes"].ToString());
			this.losetimes = Convert.ToInt32(richmen["losetimes"].ToString());
			this.fleetimes = Convert.ToInt32(richmen["fleetimes"].ToString());
            this.photoUrl = (string)richmen["photoUrl"];
		}
    }
}
