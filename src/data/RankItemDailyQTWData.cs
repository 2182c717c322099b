/*
 * Holds one row of the daily challenge winnings ranking, sorted by ClearTWinMoneyCompare mainly on
 * cmoney. The row is filled from separate values or from a server dictionary.
 */
using System;
using System.Collections.Generic;
namespace data{
    public class RankItemDailyQTWData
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
        /// Argument order puts photoUrl before clearTimes.
        /// </summary>
        public void setQTWMoneyData(int rank, int mid, int cmoney, string name, string nick, int isvip, int level, string levelTitle, string photoUrl, int clearTimes)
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
        /// Reads keys mid, cmoney, name, nick, level, photoUrl and cnum, storing cnum as
        /// clearTimes. A missing key, a non-numeric number or a non-string text value throws. isvip
        /// is fixed at 1, and levelTitle is the title looked up by the parsed level.
        /// </summary>
        public void setQTWMoneyDictData(int rank, Dictionary<string, object> clearWinMoney, GlobalConfig globalConfig)
        {
            this.rank = rank;
            this.mid = Convert.ToInt32(clearWinMoney["mid"].ToString());
            this.cmoney = Convert.ToInt32(clearWinMoney["cmoney"].ToString());
            this.name = (string)clearWinMoney["name"];
            this.nick = (string)clearWinMoney["nick"];
            isvip = 1;
            this.level = Convert.ToInt32(clearWinMoney["level"].ToString());
            this.levelTitle = globalConfig.xmlconfig.getTitleByID(Convert.ToInt32(clearWinMoney["level"].ToString())).TITLE;
            this.photoUrl = (string)clearWinMoney["photoUrl"];
            this.clearTimes = Convert.ToInt32(clearWinMoney["cnum"].ToString());
        }
    }
}
