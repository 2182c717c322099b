/*
 * Holds the data types for single-player mode. Level definitions and group unlock rules are parsed
 * from XML attributes, per-group star records are read from and written back to an
 * underscore-separated string, and a snapshot keeps the state of one step. Win, punish and unlock
 * rules share a nested grammar in which "||n" separates alternatives and "@@n" separates pieces at
 * depth n. The three parsers expand this grammar into a list of alternatives, each a flat list of
 * conditions. Star and ball rules use a flat "@@" list of parenthesised, comma-separated fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace data
{
    /// <summary>
    /// Star count for one level of a group.
    /// </summary>
    public class StandAloneLPhpData
    {
        public int levelID = 0;
        public int star = 0;
        public StandAloneLPhpData()
        {           

        }

        /// <summary>
        /// id is the zero-based position in the record string, so position 0 becomes levelID 1.
        /// starStr must be an integer string, or Convert throws FormatException.
        /// </summary>
        public void SetData(int id,string starStr)
        {
            levelID = id+1;
            star = Convert.ToInt32(starStr);


        }
    }


    /// <summary>
    /// One group's record: the stars for each level, their total, and the values read from rlevel
    /// and rstar.
    /// </summary>
    public class StandAlonePhpData
    {       
        public int groupID = 0;
        public Dictionary<int, StandAloneLPhpData> levelPhpDict;
        public int unlockLevel = 0;
        public int unlockStar = 0;
        public int totalStar = 0;
       
        public StandAlonePhpData()
        {
            
           
        }

        /// <summary>
        /// Absent keys leave their fields unchanged. levelPhpDict stays null if no record key has
        /// ever been read.
        /// </summary>
        public void SetData(Dictionary<string, object> dict)
        {
            

            object tempobj;
            if( dict.TryGetValue("lid",out tempobj))
            {
                groupID = Convert.ToInt32(tempobj);
            }
            if(dict.TryGetValue("record",out tempobj))
            {
                // Example: record "3_2_0" gives levels 1, 2 and 3 with 3, 2 and 0 stars, and
                // totalStar 5. totalStar is reset before summing, so a second call does not add
                // onto the first.
                string str = tempobj.ToString();
                levelPhpDict = new Dictionary<int, StandAloneLPhpData>();
                totalStar = 0;
                string[] splitLevels = str.Split('_');
                StandAloneLPhpData standAloneLPhpData;
                for(int i=0,length=splitLevels.Length;i<length;i++)
                {
                    standAloneLPhpData = new StandAloneLPhpData();
                    standAloneLPhpData.SetData(i,splitLevels[i]);
                    totalStar += standAloneLPhpData.star;
                    
                    if(!levelPhpDict.ContainsKey(standAloneLPhpData.levelID) )
                    {
                        levelPhpDict.Add(standAloneLPhpData.levelID,standAloneLPhpData);
                    }
                }
            }
            if (dict.TryGetValue("rlevel", out tempobj))
            {
                unlockLevel = Convert.ToInt32(tempobj);
            }

            if (dict.TryGetValue("rstar", out tempobj))
            {
                unlockStar = Convert.ToInt32(tempobj);
            }
        }





    }

    /// <summary>
    /// Turns a group's per-level stars back into the record string that StandAlonePhpData.SetData
    /// reads.
    /// </summary>
    public struct StandAloneSubData
    {
        public int lid;
        public string record;
        /// <summary>
        /// Appends each star followed by an underscore, then trims the trailing underscore. Stars
        /// 3, 2 and 0 give "3_2_0", and an empty dictionary gives an empty string.
        /// </summary>
        public void setData(int groupid, Dictionary<int, StandAloneLPhpData> dict)
        {
            lid = groupid;
            StandAloneLPhpData tempdata;
            int curstar = 0;
            record = string.Empty;
            foreach(KeyValuePair<int,StandAloneLPhpData> kvp in dict)
            {
                tempdata = kvp.Value;
                curstar = tempdata.star;
                record = record + curstar + "_";
            }

            record = record.TrimEnd('_');
        }
    }



    /// <summary>
    /// One level's definition from a levelitem node, with its rule strings expanded into lists.
    /// </summary>
    public struct StandAloneLevelData
    {
        public int groupID;
        public int levelID;
        public string aimDes;
        public string detailDes;
        /// <summary>
        /// The outer list holds the alternatives split on "||", and each inner list holds the
        /// conditions split on "@@".
        /// </summary>
        public List<List<StandAloneReachData>> listWinConditions;
        public List<StandAloneStarData> listStarConditions;
        public List<List<StandAlonePunishData>> listPunishConditions;
        /// <summary>
        /// Initial ball layout covering every ball in Table.BALLS_ARRAY_SINGLE, with unlisted balls
        /// placed outside the table.
        /// </summary>
        public List<BallInfoData> listBallInfoConditions;


        public void SetData(XMLNode node)
        {
            groupID = Convert.ToInt32(node["@groupid"]);
            levelID = Convert.ToInt32(node["@levelid"]);
            aimDes = Convert.ToString(node["@aimdes"]);
            detailDes = Convert.ToString(node["@actdesc"]);

            listWinConditions = analysisWinConditions(Convert.ToString(node["@winconditions"]), 1);
            listStarConditions = analysisStarConditions(Convert.ToString(node["@starconditions"]));
            listPunishConditions = analysisPunishConditions(Convert.ToString(node["@punishconditions"]), 1);
            listBallInfoConditions = analysisBallInfoConditions(Convert.ToString(node["@ballinfoconditions"]));
        }

        /// <summary>
        /// 解析过关条件
        /// </summary>
        /// <param name="str"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private List<List<StandAloneReachData>> analysisWinConditions(string str, int index)
        {
            string[] spl1 = { "||" + index };
            // RemoveEmptyEntries drops empty pieces, so leading, trailing or doubled separators
            // add no empty alternative, and empty input yields an empty list.
            string[] winCondition = str.Split(spl1, StringSplitOptions.RemoveEmptyEntries);

            string[] spl2 = { "@@" + index };
            index++;
            List<List<StandAloneReachData>> listDouble = new List<List<StandAloneReachData>>();

            foreach (string tempStr in winCondition)
            {
                string[] str2 = tempStr.Split(spl2, StringSplitOptions.RemoveEmptyEntries);
                List<StandAloneReachData> list = new List<StandAloneReachData>();
                List<List<StandAloneReachData>> tempListDouble = null;


                string currentStr;
                for (int j = 0; j < str2.Length; j++)
                {
                    currentStr = str2[j];
                    if (!currentStr.Contains("||") && !currentStr.Contains("@@"))
                    {
                        list.Add(analysisReachData(currentStr));
                        // Conditions that come after a nested group are added to every nested
                        // alternative. list is cleared after each, so none is added twice.
                        if (tempListDouble != null)
                        {
                            foreach (List<StandAloneReachData> temp in tempListDouble)
                            {
                                foreach (StandAloneReachData standAloneReachData in list)
                                {
                                    temp.Add(standAloneReachData);
                                }
                            }
                            list.Clear();
                        }

                    }
                    else if (currentStr.Contains("||"))
                    {
                        // Example at depth 1: "(1,5)@@1(2,3)||2(4,1)" splits into "(1,5)" and
                        // "(2,3)||2(4,1)". The first piece becomes condition A in list. The second
                        // recurses at depth 2 and returns [[B],[C]]; A is then added to each,
                        // giving [[B,A],[C,A]], and list is replaced so A is not added twice.
                        tempListDouble = analysisWinConditions(currentStr, index);
                        foreach (List<StandAloneReachData> temp in tempListDouble)
                        {
                            foreach (StandAloneReachData standAloneReachData in list)
                            {
                                temp.Add(standAloneReachData);
                            }
                        }
                        list = new List<StandAloneReachData>();
                    }
                }

                // With no nested group, the alternative is list itself. Otherwise the expanded
                // nested alternatives take its place, each already holding the plain conditions.
                if (tempListDouble == null)
                {
                    listDouble.Add(list);
                }
                else
                {
                    foreach (List<StandAloneReachData> temp in tempListDouble)
                    {
                        listDouble.Add(temp);
                    }
                }

            }

            return listDouble;
        }

        /// <summary>
        /// 解析获得星星条件
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private List<StandAloneStarData> analysisStarConditions(string str)
        {
            List<StandAloneStarData> list = new List<StandAloneStarData>();
            string[] strArr = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string tempStr in strArr)
            {
                string subStr = tempStr.TrimStart('(').TrimEnd(')');
                string[] datas = subStr.Split(',');
                StandAloneStarData tempData;

                tempData = new StandAloneStarData();
                tempData.id = Convert.ToInt32(datas[0]);
                tempData.from = Convert.ToInt32(datas[1]);
                tempData.to = Convert.ToInt32(datas[2]);
                tempData.starNum = Convert.ToInt32(datas[3]);

                list.Add(tempData);
            }

            return list;
        }

        /// <summary>
        /// 解析惩罚条件
        /// </summary>
        /// <param name="str"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private List<List<StandAlonePunishData>> analysisPunishConditions(string str, int index)
        {
            string[] spl1 = { "||" + index };
            string[] punishceondition = str.Split(spl1, StringSplitOptions.RemoveEmptyEntries);

            string[] spl2 = { "@@" + index };
            index++;
            List<List<StandAlonePunishData>> listDouble = new List<List<StandAlonePunishData>>();

            foreach (string tempStr in punishceondition)
            {
                string[] str2 = tempStr.Split(spl2, StringSplitOptions.RemoveEmptyEntries);
                List<StandAlonePunishData> list = new List<StandAlonePunishData>();
                List<List<StandAlonePunishData>> tempListDouble = null;


                string currentStr;
                for (int j = 0; j < str2.Length; j++)
                {
                    currentStr = str2[j];
                    if (!currentStr.Contains("||") && !currentStr.Contains("@@"))
                    {   
                        list.Add(analysisPunishData(currentStr));
                        if (tempListDouble != null)
                        {
                            foreach (List<StandAlonePunishData> temp in tempListDouble)
                            {
                                foreach (StandAlonePunishData standAlonePunishData in list)
                                {
                                    temp.Add(standAlonePunishData);
                                }
                            }
                            list.Clear();
                        }

                    }
                    else if (currentStr.Contains("||"))
                    {
                        tempListDouble = analysisPunishConditions(currentStr, index);
                        foreach (List<StandAlonePunishData> temp in tempListDouble)
                        {
                            foreach (StandAlonePunishData standAlonePunishData in list)
                            {
                                temp.Add(standAlonePunishData);
                            }
                        }
                        list = new List<StandAlonePunishData>();
                    }
                }

                if (tempListDouble == null)
                {
                    listDouble.Add(list);
                }
                else
                {
                    foreach (List<StandAlonePunishData> temp in tempListDouble)
                    {
                        listDouble.Add(temp);
                    }
                }

            }

            return listDouble;
        }

        /// <summary>
        /// 解析球显示状态
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private List<BallInfoData> analysisBallInfoConditions(string str)
        {
            List<BallInfoData> list = new List<BallInfoData>();
            string[] ballInfoStrs = str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);
            int[] ballInitArray = room.model.Table.BALLS_ARRAY_SINGLE;
            ArrayList ballArray = new ArrayList();
            foreach (int curBallNum in ballInitArray)
            {
                ballArray.Add(curBallNum);
            }
            foreach (string tempStr in ballInfoStrs)
            {
                string subStr = tempStr.TrimStart('(').TrimEnd(')');
                string[] datas = subStr.Split(',');
                BallInfoData tempData;

                tempData = new BallInfoData();
                tempData.ballNum = Convert.ToInt32(datas[0]);
                tempData.xPos = Convert.ToDouble(datas[1]);
                tempData.yPos = Convert.ToDouble(datas[2]);
                tempData.ballState = room.model.LogicalBall.nSTATE_IN_PLAY;

                list.Add(tempData);
                // Removing the listed number leaves only the unlisted balls for the loop below. A
                // number that is not in the array is still added as in play and removes nothing.
                ballArray.Remove(tempData.ballNum);        
            }

            foreach (int tempBallNum in ballArray)
            {
                BallInfoData tempData;

                tempData = new BallInfoData();
                tempData.ballNum = tempBallNum;
                tempData.xPos = 10000;
                tempData.yPos = 10000;
                tempData.ballState = room.model.LogicalBall.nSTATE_OUTSIDE_TABLE;

                list.Add(tempData);
            }

            return list;
        }

        /// <summary>
        /// 解析过关条件
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private StandAloneReachData analysisReachData(string str)
        {
            string subStr = str.TrimStart('(').TrimEnd(')');
            string[] datas = subStr.Split(',');

            StandAloneReachData tempData = new StandAloneReachData();
            tempData.id = Convert.ToInt32(datas[0]);
            tempData.aim = Convert.ToInt32(datas[1]);
            if (datas.Length >= 3)
                tempData.parm1 = Convert.ToInt32(datas[2]);
            if (datas.Length >= 4)
                tempData.parm2 = Convert.ToInt32(datas[3]);
            if (datas.Length >= 5)
                tempData.parm3 = datas[4];

            return tempData;
        }

        /// <summary>
        /// 解析惩罚条件
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private StandAlonePunishData analysisPunishData(string str)
        {
            string subStr = str.TrimStart('(').TrimEnd(')');
            string[] datas = subStr.Split(',');
            return new StandAlonePunishData
            {
                id = Convert.ToInt32(datas[0]),
                condition = Convert.ToInt32(datas[1]),
                aim = Convert.ToInt32(datas[2]),
                punishType = Convert.ToInt32(datas[3]),
                punish = Convert.ToInt32(datas[4])
            };
            
        }
    }

   

    /// <summary>
    /// A difficulty group read from a groupitem node. open, levelDataDict and standAlonePhpData are
    /// filled by StandAloneConfig, not by SetData.
    /// </summary>
    public class StandAloneGroupData
    {
        /// <summary>
        /// 1 when StandAloneConfig found a star record for this group, otherwise 0.
        /// </summary>
        public int open;
        public int groupID;                        //难度等级
        public string groupPicName;                //组图片名
        public int groupMaxStar;                   //该组星数
        public int beforTotalStar;                 //之前组别所有累计星数
        public string groupName;                   //组名
        public List<List<StandAloneGroupIneedwinData>> listIneedwin;    //解锁条件

        /// <summary>
        /// Keyed by levelID. Null when the group node had no levelitem children.
        /// </summary>
        public Dictionary<int, StandAloneLevelData> levelDataDict;
        public StandAlonePhpData standAlonePhpData;

        public StandAloneGroupData() 
        {
        }


        

        /// <summary>
        /// Reads the group attributes and expands the ineedwin unlock rule starting at depth 1.
        /// </summary>
        public void SetData(XMLNode node)
        {

            groupID = Convert.ToInt32(node["@groupid"]);
            groupPicName = Convert.ToString(node["@grouppicname"]);
            groupMaxStar = Convert.ToInt32(node["@groupmaxstar"]);
            groupName = Convert.ToString(node["@groupname"]);


            listIneedwin = analysisIneedwin(Convert.ToString(node["@ineedwin"]), 1);
            DebugUtils.Log("StandAloneGroupData groupID=" + groupID + " groupPicName=" + groupPicName + " groupMaxStar=" + groupMaxStar + " groupName=" + groupName);
        }

        /// <summary>
        /// Uses the same grammar and expansion as analysisWinConditions, but produces unlock
        /// conditions.
        /// </summary>
        private List<List<StandAloneGroupIneedwinData>> analysisIneedwin(string str, int index)
        {
            string[] spl1 = { "||" + index };
            string[] winCondition = str.Split(spl1, StringSplitOptions.RemoveEmptyEntries);

            string[] spl2 = { "@@" + index };
            index++;
            List<List<StandAloneGroupIneedwinData>> listDouble = new List<List<StandAloneGroupIneedwinData>>();

            foreach (string tempStr in winCondition)
            {
                string[] str2 = tempStr.Split(spl2, StringSplitOptions.RemoveEmptyEntries);
                List<StandAloneGroupIneedwinData> list = new List<StandAloneGroupIneedwinData>();
                List<List<StandAloneGroupIneedwinData>> tempListDouble = null;


                string currentStr;
                for (int j = 0; j < str2.Length; j++)
                {
                    currentStr = str2[j];
                    if (!currentStr.Contains("||") && !currentStr.Contains("@@"))
                    {
                        list.Add(analysisIneedwinData(currentStr));
                        if (tempListDouble != null)
                        {
                            foreach (List<StandAloneGroupIneedwinData> temp in tempListDouble)
                            {
                                foreach (StandAloneGroupIneedwinData standAloneReachData in list)
                                {
                                    temp.Add(standAloneReachData);
                                }
                            }
                            list.Clear();
                        }

                    }
                    else if (currentStr.Contains("||"))
                    {
                        tempListDouble = analysisIneedwin(currentStr, index);
                        foreach (List<StandAloneGroupIneedwinData> temp in tempListDouble)
                        {
                            foreach (StandAloneGroupIneedwinData standAloneReachData in list)
                            {
                                temp.Add(standAloneReachData);
                            }
                        }
                        list = new List<StandAloneGroupIneedwinData>();
                    }
                }

                if (tempListDouble == null)
                {
                    listDouble.Add(list);
                }
                else
                {
                    foreach (List<StandAloneGroupIneedwinData> temp in tempListDouble)
                    {
                        listDouble.Add(temp);
                    }
                }

            }

            return listDouble;
        }
        /// <summary>
        /// 解析解锁条件
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private StandAloneGroupIneedwinData analysisIneedwinData(string str)
        {
            string subStr = str.TrimStart('(').TrimEnd(')');
            string[] datas = subStr.Split(',');
            return new StandAloneGroupIneedwinData
            {
                id = Convert.ToInt32(datas[0]),
                condition = Convert.ToInt32(datas[1]),

            };

        }



    }


    /// <summary>
    /// 步骤数据，撤销的初始状态
    /// </summary>
    public struct LastStepData
    {
        /// <summary>
        /// 球的状态
        /// </summary>
        public List<BallInfoData> lastBallInfoList;
        /// <summary>
        /// 当前的释放技能次数
        /// </summary>
        public int curHitTime;
        /// <summary>
        /// 预留放白球的次数
        /// </summary>
        public int freePutWhiteBall;
        /// <summary>
        /// 上一杆的动作是否有进球的
        /// </summary>
        public int comboNum;
        /// <summary>
        /// 创建状态时自己品前连续灌球数
        /// </summary>
        public int maxComboNumSelf;



        /// <summary>
        /// Stores the list reference it is given, so later changes to that list also appear in the
        /// snapshot. Because this is a struct, calling it on a copy leaves the original unchanged.
        /// </summary>
        public void setStepData(List<BallInfoData> list, int curHitTime, int freePutWhiteBall, int comboNum, int maxComboNumSelf)
        {
            lastBallInfoList = list;
            this.curHitTime = curHitTime;
            this.freePutWhiteBall = freePutWhiteBall;
            this.comboNum = comboNum;
            this.maxComboNumSelf = maxComboNumSelf;

        }
    };

  



}
