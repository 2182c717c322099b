/*
 * Keeps single-player progress in three tables. stepDataHash holds one entry per stage under an
 * int item key, and levelDataHash one entry per level under an "item_id" key. levelItemHash mixes
 * StepRuleData under int keys with LevelRuleData under "item_id" keys. setXML builds the rules and
 * default open flags from the level XML; getCacheData merges saved PlayerPrefs strings, and
 * setPhpData merges star records from the server. getXMLSingleData picks currentLevelData, which
 * setCurLevelStar needs in order to record a result, unlock the next level and save.
 */
using System.Collections;
using UnityEngine;

namespace data
{
public partial class SingleModeManager
{

public bool hadBackData = false;//单机模式是否存过数据
public bool hasStepData = false; //单机模式szhistep有无本地记录数据
public bool hasNetData = false;//线网上数据获取
public bool hasLocalData = false;//本地是否含有数据
/// <summary>
/// Set by getXMLSingleData; setCurLevelStar reads its item and id, so that call must come first.
/// </summary>
public LevelRuleData currentLevelData = null;//当前关卡的数据(单个)

public NoSortHashTable stepDataHash = new NoSortHashTable();
public NoSortHashTable levelDataHash = new NoSortHashTable();
/// <summary>
/// int keys and string keys never collide in a Hashtable, so stage 1 under 1 and level "1_1" live
/// side by side.
/// </summary>
public NoSortHashTable levelItemHash = new NoSortHashTable(); //关卡信息

public SingleModeManager()
{
}

public void resdata()
{
}

//取出本地数据
public void getCacheData()
{
    getStepDatas();
    getLevelDatas();
}
//设置本地数据
public void setCacheData()
{
    setStepDatas();
    setLevelDatas();
}

public void deletData()
{
    // Removes only the saved PlayerPrefs keys; the tables in memory are left as they are.
    PlayerPrefs.DeleteKey("stepData");
    PlayerPrefs.DeleteKey("levelData");
}
//取出本地关卡大章信息
private void getStepDatas()
{
    StepData sd = null;
    if (PlayerPrefs.HasKey("stepData"))
    {
        hasStepData = true;
        // Each saved entry is an underscore-separated string that StepData.setData parses.
        string[] stars = PlayerPrefsX.GetStringArray("stepData");
        string[] info = null;
        foreach (string star in stars)
        {
            info = star.Split('_');
            sd = new StepData();
            sd.setData(info);
            // Saved stage data only replaces entries that already exist, so setXML must fill
            // stepDataHash first; the max from that existing entry is kept.
            if (stepDataHash.ContainsKey(sd.id))
            {
                sd.max = ((StepData)stepDataHash[sd.id]).max;
                stepDataHash[sd.id] = sd;
            }
        }
    }
}
//取出本地关卡小章信息
private void getLevelDatas()
{
    LevelData ld = null;
    int starNum = 0;
    if (PlayerPrefs.HasKey("levelData"))
    {
        string[] levels = PlayerPrefsX.GetStringArray("levelData");

        string[] info = null;
        foreach (string level in levels)
        {

            info = level.Split('_');
            ld = new LevelData();
            ld.setData(info);
            // Unlike stages, saved levels are added even without an XML entry, and a saved level
            // replaces any existing entry whole.
            if (!levelDataHash.ContainsKey(ld.item + "_" + ld.id))
            {
                levelDataHash.Add(ld.item + "_" + ld.id, ld);
            }
            else
            {
                levelDataHash[ld.item + "_" + ld.id] = ld;
            }
        }
    }
}
//服务器端关卡数据
public void setPhpData(System.Collections.Generic.Dictionary<string, object> dict)
{
    // Without "lid" nothing changes; "record" is then read without a check, so it must be present
    // as well.
    if (!dict.ContainsKey("lid")) return;
    int lid = System.Convert.ToInt32(dict["lid"]);
    int num = 0;
    int nowStarNum = 0;
    int curID = 1;
    int isOpen = 0;
    int levelMin = 0;
    LevelData ld = null;
    StepData sd = null;
    string str = dict["record"].ToString();
    if (!string.IsNullOrEmpty(str))
    {
        // The record holds one star count per level in order: "3_1_0" gives level 1 three stars,
        // level 2 one and level 3 none.
        string[] datas = str.Split('_');
        foreach (string data in datas)
        {
            nowStarNum =System.Convert.ToInt32(data) >= 3 ? 3 : System.Convert.ToInt32(data); //net get data
            // ld still holds the previous level here, so a level is open when the one before it
            // has stars; for the first level ld is null, which gives 0.
            isOpen = ld != null && ld.starNum > 0 ? 1 : 0;
            if (levelDataHash.ContainsKey(lid + "_" + curID))
            {
                  ld = (LevelData)levelDataHash[lid + "_" + curID];
                  // An existing level keeps the higher of its stored and server stars, capped at
                  // 3, and an open level never closes.
                  ld.starNum = ld.starNum >= nowStarNum ? ld.starNum : nowStarNum;
                  ld.starNum = ld.starNum >= 3 ? 3 : ld.starNum;
                  ld.open = ld.open == 1 ? 1 : isOpen;

            }
            else
            {
                 ld = new LevelData();
                 ld.setPhpData(lid,curID, nowStarNum, isOpen);
            }
             
            // num totals the stars of all recorded levels, so "3_1_0" gives 4.
            num +=  ld.starNum;

            if (!levelDataHash.ContainsKey(ld.item + "_" + ld.id))
            {
                levelDataHash.Add(ld.item + "_" + ld.id, ld);
            }
            else
            {
                levelDataHash[ld.item + "_" + ld.id] = ld;
            }
            curID++;
        }
     
     
    } 
    if (stepDataHash.ContainsKey(lid))
    {
        sd = (StepData)stepDataHash[lid];
    }
    else
    {
        sd = new StepData();
    }
    sd.id = lid;
    // levelItemHash must already hold a StepRuleData under lid, which setXML provides.
    StepRuleData sdata = (StepRuleData)levelItemHash[lid];
    // min is capped at the rule's max, so 40 stars against a max of 30 stores 30.
    sd.min = sdata.max >= num ? num : sdata.max;
    // A stage with zero stars in total stays closed here unless it was already open.
    sd.open = (num > 0 || sd.open == 1) ? 1 : 0;
   
        // The result is written back only when lid already has an entry; a newly created StepData
        // is not added.
        if (!stepDataHash.ContainsKey(lid))
        {
        }
        else
        {
            stepDataHash[lid] = sd;
        }
    
}
//本地XML获取数据的设置
public void setXML(XMLNode xml)
{
    hasLocalData = true;
    // Each singleData node is a stage, and its single children are that stage's levels.
    XMLNodeList nodeList = xml.GetNodeList("content>0>singleData");
    int i = 0;
    int j = 0;
    int item = 0;
    string name = string.Empty;
    int level = 0;
    int leastMin = 0;
    int max = 0;
    int id = 0;
    int picID = 0;

    string goaldesc;
    string winCondition = string.Empty;
    string starCondition = string.Empty;
    string punishCondition = string.Empty;
    string pos = string.Empty;
    bool isFirst = false;
    bool hasData = false;
    XMLNodeList reNdList = null;
    // Missing lists become empty ones, so the loops simply skip.
    if (nodeList == null)
    {
        nodeList = new XMLNodeList();
    }
    int count = nodeList.Count;
    int reCount = 0;

    LevelRuleData rsItem = null;
    StepRuleData ssdata = null;
    LevelData nsdata = null;

    for (i = 0; i < count; ++i)
    {
        XMLNode node = (XMLNode)nodeList[i];
        item = System.Convert.ToInt32(node["@item"]);
        name = System.Convert.ToString(node["@name"]);
        level = System.Convert.ToInt32(node["@level"]);
        leastMin = System.Convert.ToInt32(node["@leastMin"]);
        max = System.Convert.ToInt32(node["@max"]);
        picID = System.Convert.ToInt32(node["@picID"]);

        ssdata = new StepRuleData();
        ssdata.setData(item,name,level,leastMin,max,picID);


        reNdList = node.GetNodeList("single");
        if (reNdList == null)
        {
            reNdList = new XMLNodeList();
        }
        reCount = reNdList.Count;
        isFirst = false;

        // isFirst marks only the first stage in the file that has levels, and that stage opens by
        // default; hasData stays true after that.
        if (reCount > 0 && !hasData)
        {
            isFirst = true; //第一个star为1
            hasData = true;
        }
        for (j = 0; j < reCount; ++j)
        {
            rsItem = new LevelRuleData();
            rsItem.setData(item,name,level,leastMin,max);
            XMLNode reNode = (XMLNode)reNdList[j];
            id = System.Convert.ToInt32(reNode["@id"]);

            if (levelDataHash.ContainsKey(item+"_"+id))
            {
                nsdata = (LevelData)levelDataHash[item + "_" + id];
                // Level 1 of every stage is open; other levels keep their saved open flag.
                nsdata.open = id == 1 || nsdata.open == 1 ? 1 : 0;
                levelDataHash[item + "_" + id] = nsdata;
            }
            else
            {
                nsdata = new LevelData();
                nsdata.item = item;
                nsdata.id = id;
                nsdata.open = id == 1 ? 1 : 0;
                levelDataHash.Add(item + "_" + id, nsdata);
            }
            
            goaldesc = System.Convert.ToString(reNode["@goaldesc"]);
            winCondition = System.Convert.ToString(reNode["@winCondition"]);
            starCondition = System.Convert.ToString(reNode["@starCondition"]);
            punishCondition = System.Convert.ToString(reNode["@punishCondition"]);
            pos = System.Convert.ToString(reNode["@pos"]);
           
            // Each level gets its own LevelRuleData carrying the stage fields plus this level's
            // conditions.
            rsItem.addLevelData(id, goaldesc, winCondition, starCondition, punishCondition, pos);

            if (levelItemHash.ContainsKey(item+"_"+id))
            {
                levelItemHash[item + "_" + id]=(rsItem);
            }
            else
            {
                levelItemHash.Add(item + "_" + id, rsItem);
            }
        }
        
        // The stage rule goes under the int key, next to the level rules under string keys.
        if (levelItemHash.ContainsKey(item))
        {
            levelItemHash[item] = ssdata;
        }
        else
        {
            levelItemHash.Add(item, ssdata);
        }

        StepData sd = null;
        if (!stepDataHash.ContainsKey(item))
        {
            sd = new StepData();
            sd.id = item;
            sd.leastMin = leastMin;
            sd.level = level;
            sd.max = max;
            // A stage opens when it has no levels or is the first stage with levels.
            sd.open = (reCount == 0 || isFirst ) ? 1 : 0;
            stepDataHash.Add(item, sd);
        }
        else
        {
            sd = (StepData)stepDataHash[item];
            sd.leastMin = leastMin;
            sd.level = level;
            sd.max = max;
            // A stage that is already open stays open.
            sd.open = (reCount == 0 || isFirst || sd.open ==1) ? 1 : 0;
            stepDataHash[item] = sd;
        }

    }
}
//得到当前关卡的数据
public LevelRuleData getXMLSingleData(int item,int id)
{
    LevelRuleData sdata = null;
    if (levelItemHash.ContainsKey(item + "_" + id))
    {
        sdata = (LevelRuleData)levelItemHash[item + "_" + id];
    }
    else
    {
        // An unknown key gives an empty LevelRuleData rather than null, so currentLevelData is set
        // after every call.
        sdata = new LevelRuleData();
    }
    currentLevelData = sdata;
    return sdata;
}

//通关返回设置该关的星级
public void setCurLevelStar(int numStar)
{
    LevelData curData = null;
    // The current level's key must exist in levelDataHash.
    curData = (LevelData)levelDataHash[currentLevelData.item+"_"+currentLevelData.id];
    // Only an improvement is kept: stored 2 and new 1 stays 2.
    curData.starNum = curData.starNum >= numStar ? curData.starNum : numStar;//把现在得到的更新
    LevelData nextlevelData = null;

    //如果星级数量大于0，并取下一小关存在，则打开下一小关
    if ( levelDataHash.ContainsKey(curData.item+"_"+ (curData.id+1)) && curData.starNum  > 0)
    {
        nextlevelData = (LevelData)levelDataHash[curData.item+"_"+(curData.id+1)];
        nextlevelData.open = 1;
    }
    // Saves both tables through setCacheData.
    setCacheData();
}
}
}
