using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace data
{
/// <summary>
/// Saving stage and level records to local storage in the form getStepDatas and getLevelDatas
/// read, and the record sent to the server in the form setPhpData reads.
/// </summary>
public partial class SingleModeManager
{
//存入本地关卡大章信息
private void setStepDatas()
{
    List<string> stars = new List<string>();
    foreach (object key in stepDataHash.Keys)
    {
        stars.Add(((StepData)stepDataHash[key]).getData());
    }
    PlayerPrefsX.SetStringArray("stepData", stars.ToArray());
}
//存入本地关卡小章信息
private void setLevelDatas()
{
    List<string> levels = new List<string>();
    foreach (object key in levelDataHash.Keys)
    {
        levels.Add(((LevelData)levelDataHash[key]).getData());
    }
    PlayerPrefsX.SetStringArray("levelData", levels.ToArray());
}

/// <summary>
/// A stage's progress is the sum of its levels' stars, capped at the stage's max.
/// </summary>
public void refreshStepData(StepData sd)
{
    int num = 0;
    int id = 1;
    while (levelDataHash.ContainsKey(sd.id + "_" + id))
    {
        num += ((LevelData)levelDataHash[sd.id + "_" + id]).starNum;
        id++;
    }
    sd.min = sd.max >= num ? num : sd.max;
}

/// <summary>
/// One {lid, record} per stage as JSON, where record lists the stars of levels 1, 2, ... joined
/// by "_", e.g. "3_1_0".
/// </summary>
public string getPhpData()
{
    List<ForPhpData> list = new List<ForPhpData>();
    foreach (object key in stepDataHash.Keys)
    {
        int lid = (int)key;
        List<string> stars = new List<string>();
        int id = 1;
        while (levelDataHash.ContainsKey(lid + "_" + id))
        {
            stars.Add(((LevelData)levelDataHash[lid + "_" + id]).starNum.ToString());
            id++;
        }
        ForPhpData pd = new ForPhpData();
        pd.lid = lid.ToString();
        pd.record = string.Join("_", stars.ToArray());
        list.Add(pd);
    }
    return JSONFXControl.getJsonString(list.ToArray());
}
}
}
