/*
 * Keeps the single-player level groups parsed from XML and the per-group star records received
 * from the server or the local cache, and merges them. SetConfig and setPhpRecord each start the
 * merge once the other's data is present, so the two may arrive in either order. The merge in
 * PhpToXml attaches each group's record and marks a group open only when a record exists. It then
 * broadcasts a load-complete event and calls getStandAloneAllData, which writes the open groups'
 * records back to PlayerCache. setCacheRecord and setOffLineGroupRecord supply records without the
 * server, in the same singleData JSON shape.
 */
using System;
using System.Collections.Generic;
using System.Collections;

//流程说明：
//1.XML加载完成，调用 SetConfig 解析XML
//2.服务器返回排行榜，调用 setPhpRecord 解析排行榜
//3.合并数据PhpToXml 将服务器返回的排行榜数据合并到XML数据

public class StandAloneConfig
{

    /// <summary>
    /// Set true at the end of SetConfig. setPhpRecord checks it to decide whether to merge straight
    /// away.
    /// </summary>
    private bool hasLoadXmlData = false;
    /// <summary>
    /// Set true by setPhpRecord and exposed through LoadPhpData.
    /// </summary>
    private bool hasLoadPhpData = false;

    /// <summary>
    /// Groups keyed by groupID, built by SetConfig.
    /// </summary>
    private Dictionary<int, data.StandAloneGroupData> standAloneGroupDict;
    /// <summary>
    /// Records keyed by each entry's lid. Stays null until setPhpRecord runs.
    /// </summary>
    private Dictionary<int, data.StandAlonePhpData> standAlonePhpDict;


    public StandAloneConfig()
    {
    }

    //待~XML加载完
    public void SetConfig(XMLNode xml)
    {
        // The old dictionary is emptied and then replaced. Anyone still holding it through
        // standAloneStandardDict sees an empty dictionary that receives no further updates.
        if (standAloneGroupDict != null)
        {
            standAloneGroupDict.Clear();
        }
        standAloneGroupDict = new Dictionary<int, data.StandAloneGroupData>();

        XMLNodeList node_list = xml.GetNodeList("standalone>0>groupitem");
        data.StandAloneGroupData standAloneGroupData;
        XMLNodeList levelList;
        foreach (XMLNode node in node_list)
        {
            standAloneGroupData = new data.StandAloneGroupData();

            standAloneGroupData.SetData(node);
            // Holds the group's groupID and is used below to decide whether the group is kept.
            int tempLevelID = standAloneGroupData.groupID;

            levelList = node.GetNodeList("levelitem");

            data.StandAloneLevelData tempStandAloneLevelData;
            foreach (XMLNode tempNode in levelList)
            {
                tempStandAloneLevelData = new data.StandAloneLevelData();
                tempStandAloneLevelData.SetData(tempNode);
                int tempGroupID = tempStandAloneLevelData.levelID;

                if (standAloneGroupData.levelDataDict == null)
                {
                    standAloneGroupData.levelDataDict = new Dictionary<int, data.StandAloneLevelData>();
                }
                // Add throws ArgumentException if two levelitem nodes in one group share a
                // levelID.
                standAloneGroupData.levelDataDict.Add(tempGroupID, tempStandAloneLevelData);
            }
            // When two groupitem nodes share a groupID, only the first is kept.
            if (!standAloneGroupDict.ContainsKey(tempLevelID))
            {
                standAloneGroupDict.Add(standAloneGroupData.groupID, standAloneGroupData);
            }

        }
        
        // Merges here only when records arrived first; otherwise setPhpRecord merges once they
        // come.
        if (standAlonePhpDict != null)
        {
            PhpToXml(true);
        }

        hasLoadXmlData = true;
    }

    //待~PHP加载完配置
    public void setPhpRecord(Dictionary<string, object>[] data)
    {
        if (standAlonePhpDict != null)
        {
            standAlonePhpDict.Clear();
        }

        standAlonePhpDict = new Dictionary<int, data.StandAlonePhpData>();
        data.StandAlonePhpData phpData;
        foreach (Dictionary<string, object> tempDic in data)
        {
            phpData = new data.StandAlonePhpData();
            phpData.SetData(tempDic);

            // Entries with a repeated lid are dropped after the first one.
            if (!standAlonePhpDict.ContainsKey(phpData.groupID))
            {
                standAlonePhpDict.Add(phpData.groupID, phpData);
            }
        }
        hasLoadPhpData = true;
        
        if (hasLoadXmlData)
        {
            PhpToXml(true);
        }
    }

    //单机本地解锁新难度等级
    public void setOffLineGroupRecord(int groupID)
    {
        // Builds a one-entry record for groupID with ten levels at zero stars and passes it
        // through the same JSON path as server data. standAlonePhpDict must already exist, from
        // setPhpRecord or setCacheRecord. A group that already has a record keeps it unchanged.
        string tempStr = "{\"singleData\":[{\"lid\":"+groupID+",\"record\":\"0_0_0_0_0_0_0_0_0_0\"}]}";
        Dictionary<string, object> dict = JSONFXControl.getJsonDict(tempStr);

        // The parsed JSON array arrives as object[], so each element is copied into a typed array.
        object[] obj = (object[])dict["singleData"];
        Dictionary<string, object>[] array = new Dictionary<string, object>[obj.Length];
        int i = 0;
        foreach (Dictionary<string, object> dic in obj)
        {
            array[i] = dic;
            i++;
        }

        data.StandAlonePhpData phpData;
        foreach (Dictionary<string, object> tempDic in array)
        {
            phpData = new data.StandAlonePhpData();
            phpData.SetData(tempDic);

            if (!standAlonePhpDict.ContainsKey(phpData.groupID))
            {
                standAlonePhpDict.Add(phpData.groupID, phpData);
            }
        }

        PhpToXml(true);
    }

    //离线，加载缓存缓存星数
    public void setCacheRecord()
    {
        if (standAlonePhpDict != null)
        {
            standAlonePhpDict.Clear();
        }

        // An empty cache falls back to a record that opens group 1 with ten zero-star levels, so a
        // first offline start still has one playable group.
        string cache = PlayerCache.UserStandAloneData;
        Dictionary<string, object>[] array = null;
        if (string.IsNullOrEmpty(cache))
        {
            cache = "{\"singleData\":[{\"lid\":\"1\",\"record\":\"0_0_0_0_0_0_0_0_0_0\"}]}";
        }
        Dictionary<string, object> dict = JSONFXControl.getJsonDict(cache);
        object[] obj = (object[])dict["singleData"];
        array = new Dictionary<string, object>[obj.Length];
        int i = 0;
        foreach (Dictionary<string, object> dic in obj)
        {
            array[i] = dic;
            i++;
        }

        // setPhpRecord clears and rebuilds the records itself, and merges if the XML is already
        // loaded.
        setPhpRecord(array);
    }

    /// <summary>
    /// 收到请求php成功后刷新后的最新的关卡数据
    /// </summary>
    /// <param name="saLevelData"></param>
    public void setLevelData(data.StandAloneLevelData saLevelData)
    {
        data.StandAloneGroupData groupData = standAloneGroupDict[saLevelData.groupID];
    }

    //实时返回已解锁关卡的数据
    public string getStandAloneAllData()
    {
        data.StandAloneGroupData standardData;
        data.StandAloneSubData subData;
        data.StandAlonePhpData phpData;
        Dictionary<int, data.StandAloneLPhpData> levelPhpDict;

        ArrayList pArray = new ArrayList();
        // Only groups marked open by PhpToXml are written. Each one's level stars are joined by
        // StandAloneSubData; for example, group 2 with stars 3, 1 and 0 becomes lid 2 with record
        // "3_1_0".
        foreach (KeyValuePair<int, data.StandAloneGroupData> kvp in standAloneGroupDict)
        {
            standardData = kvp.Value;
            if (standardData.open == 1)   //已解锁
            {
                phpData = standardData.standAlonePhpData;
                levelPhpDict = phpData.levelPhpDict;
                subData = new data.StandAloneSubData();
                subData.setData(standardData.groupID, levelPhpDict);

                pArray.Add(subData);
            }
        }

        string returnStr = JSONFXControl.getJsonString(pArray);

        // The cache gets the same singleData wrapper that setCacheRecord parses, so the next
        // offline start restores these stars.
        PlayerCache.UserStandAloneData = "{\"singleData\":" + returnStr + "}";
        DebugUtils.Log("------------------------>returnStr={\"singleData\":" + returnStr + "}");

        // The returned form is the bare array, encoded to Base64 from bytes in the platform
        // default text encoding.
        returnStr = System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(returnStr));

        return returnStr;
    }


    /// <summary>
    /// Does nothing until both dictionaries exist. Open flags are recomputed for every group on
    /// each run, so a group that has lost its record is closed again.
    /// </summary>
    private void PhpToXml(bool sendEvent = true)
    {
        if (standAlonePhpDict == null || standAloneGroupDict == null)//Php和XML数据未出来
        {
            return;
        }

        data.StandAloneGroupData tempData;
        foreach (KeyValuePair<int, data.StandAloneGroupData> kvp in standAloneGroupDict)
        {
            tempData = kvp.Value;
            if (standAlonePhpDict.ContainsKey(kvp.Key))
            {
                tempData.standAlonePhpData = standAlonePhpDict[kvp.Key];
                tempData.open = 1;
            }
            else
            {
                tempData.open = 0;
            }
        }

        if (sendEvent)
        {
            LoaderManager.Instance.Message.Boardcast("ek_load_stand_alone_complete");
        }

        // Called for its side effect of refreshing PlayerCache; the returned string is discarded.
        getStandAloneAllData();
    }

    /// <summary>
    /// Exposes the live dictionary, not a copy, so callers see the same group objects that the
    /// merge updates.
    /// </summary>
    public Dictionary<int, data.StandAloneGroupData> standAloneStandardDict
    {
        get
        {
            return standAloneGroupDict;
        }
    }

    public Dictionary<int, data.StandAlonePhpData> standAlonePhpStandarDict
    {
        get
        {
            return standAlonePhpDict;
        }
    }


    public bool LoadXmlData
    {
        get
        {
            return hasLoadXmlData;
        }
    }


    public bool LoadPhpData
    {
        get
        {
            return hasLoadPhpData;
        }
    }


}
