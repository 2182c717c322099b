/*
 * Holds one row of the daily cleared-level ranking, sorted by ClearTLevelCompare on level, then
 * cmoney, then clearTimes. It is filled from separate values or from a dictionary.
 */
using System;
using System.Collections.Generic;
namespace data{
    public class RankItemDailyQTlData
    {

        public int rank;
        public int mid;
        public int cmoney;
        public string name;
        public string nick;
        public int isvip;
        public int level;
        public string levelTitle; // 阁衔
        public int clearTimes;
        public string photoUrl;
        /// <summary>
        /// photoUrl precedes clearTimes in the arguments.
        /// </summary>
        public void setQTLevelData(int rank, int mid, int cmoney, string name,string nick, int isvip, int level, string levelTitle, string photoUrl, int clearTimes)
        {
            this.rank = rank;
            this.mid=mid;
            this.cmoney=cmoney;
            this.name = name;
            this.nick = nick;
            this.isvip = isvip;
            this.level = level;
            this.levelTitle = levelTitle;
            this.photoUrl = photoUrl;
            this.clearTimes = clearTimes;
        }

        /// <summary>
        /// Keys mid, cmoney, name, nick, level, photoUrl and cnum must all be present; cnum becomes
        /// clearTimes. Numbers are parsed from ToString, so "12" gives 12 but "x" throws. isvip is
        /// always 1, and the level title is looked up from the parsed level.
        /// </summary>
        public void setQTLevelDictData( int rank, Dictionary<string, object> clearLevel, GlobalConfig globalConfig)
        {
            this.rank = rank;
            this.mid = Convert.ToInt32(clearLevel["mid"].ToString());
            this.cmoney = Convert.ToInt32(clearLevel["cmoney"].ToString());
            this.name = (string)clearLevel["name"];
            this.nick = (string)clearLevel["nick"];
            isvip = 1;
            this.level = Convert.ToInt32(clearLevel["level"].ToString());
            this.levelTitle = globalConfig.xmlconfig.getTitleByID(Convert.ToInt32(clearLevel["level"].ToString())).TITLE;
            this.photoUrl = (string)clearLevel["photoUrl"];
            this.clearTimes = Convert.ToInt32(clearLevel["cnum"].ToString());
        }
    }
}
