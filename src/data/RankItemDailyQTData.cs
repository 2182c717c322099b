/*
 * Holds one row of the daily clear-times ranking, which ClearTTimesCompare orders. The row is
 * filled either from separate values or from a server dictionary.
 */
using System;
using System.Collections.Generic;
namespace data{
    public class RankItemDailyQTData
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
        /// photoUrl comes before clearTimes here, unlike the field order.
        /// </summary>
        public void setQTTimesData(int rank, int mid, int cmoney, string name,string nick, int isvip, int level, string levelTitle, string photoUrl,int clearTimes)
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
        /// The parameter named clearTimes is the source dictionary; the field of that name is read
        /// from key "cnum". Each listed key must exist. Numbers are parsed through ToString, so a
        /// non-numeric value throws, and the string casts throw on non-string values. isvip is
        /// always set to 1, and levelTitle is looked up by the parsed level.
        /// </summary>
        public void setQTTimesDictData(int rank, Dictionary<string, object> clearTimes, GlobalConfig globalConfig)
        {
            this.rank = rank;
            this.mid = Convert.ToInt32(clearTimes["mid"].ToString());
            this.cmoney = Convert.ToInt32(clearTimes["cmoney"].ToString());
            this.name = (string)clearTimes["name"];
            this.nick = (string)clearTimes["nick"];
            isvip = 1;
            this.level = Convert.ToInt32(clearTimes["level"].ToString());
            this.levelTitle = globalConfig.xmlconfig.getTitleByID(Convert.ToInt32(clearTimes["level"].ToString())).TITLE;
            this.photoUrl = (string)clearTimes["photoUrl"];
            this.clearTimes = Convert.ToInt32(clearTimes["cnum"].ToString());
        }
    }
}
