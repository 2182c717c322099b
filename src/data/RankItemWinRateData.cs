using System;
using System.Collections.Generic;
namespace data{
    /// <summary>
    /// Holds one row of the win-rate ranking. The fields can be set directly or read from a
    /// dictionary, and WinRateCompare orders rows by wintimes, level and money.
    /// </summary>
    public class RankItemWinRateData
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
        /// Same argument order as the fields, photoUrl last.
        /// </summary>
        public void setWinRateData(int rank, int mid, int money, string name, string nick, int isvip, int level, string levelTitle, int wintimes, int losetimes, int fleetimes, string photoUrl)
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
        /// 从字典拿数据
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="richmen"></param>
        /// <param name="globalConfig"></param>
        public void setWinRateDictData(int rank, Dictionary<string, object> richmen, GlobalConfig globalConfig)
        {
            // rank is supplied by the caller, not read from the dictionary.
            this.rank = rank;
            this.mid = Convert.ToInt32(richmen["mid"].ToString());
            this.money = Convert.ToInt32(richmen["money"].ToString());
            this.name = (string)richmen["name"];
            this.nick = (string)richmen["nick"];

            // Always 1 here, whatever the source holds.
            isvip = 1;
            this.level = Convert.ToInt32(richmen["level"].ToString());
            // The level string is parsed again for the title lookup.
            this.levelTitle = globalConfig.xmlconfig.getTitleByID(Convert.ToInt32(richmen["level"].ToString())).TITLE;
            // All counts must parse as Int32 from their string form, or Convert throws.
            this.wintimes = Convert.ToInt32(richmen["wintimes"].ToString());
            this.losetimes = Convert.ToInt32(richmen["losetimes"].ToString());
            this.fleetimes = Convert.ToInt32(richmen["fleetimes"].ToString());
            this.photoUrl = (string)richmen["photoUrl"];
        }
    }
}
