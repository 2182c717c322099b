/*
 * Loads every task definition from one XML document into three id-keyed tables for achievement,
 * daily and title tasks, plus a table of group names. SetConfig clears and rebuilds all of them,
 * so it can be called again with new XML. Lookups by id search the three tables in turn, and title
 * tasks can also be found by level. The TaskData instances it creates are the same objects
 * MyTasksData stores and updates.
 */
using System;
using System.Collections.Generic;

public class TasksConfig
{
    //key:groupId,value:(groupId,groupName)
    private Dictionary<int, KeyValuePair<int, string>> _groupId;
    
    private Dictionary<int, TaskData> _proTasks;
    private Dictionary<int, TaskData> _dailyTasks;
    private Dictionary<int, TaskData> _titleTasks;
    
    public TasksConfig()
    {
        _proTasks = new Dictionary<int, TaskData>();
        _dailyTasks = new Dictionary<int, TaskData>();
        _titleTasks = new Dictionary<int, TaskData>();
        
        _groupId = new Dictionary<int, KeyValuePair<int, string>>();
    }
    
    public void SetConfig(XMLNode xml)
    {

        _proTasks.Clear();
        _dailyTasks.Clear();
        _titleTasks.Clear();
        
        _groupId.Clear();

        
        XMLNodeList nodeList;
        TaskData t = null;
        nodeList = xml.GetNodeList("content>0>tasks>0>task");
        foreach(XMLNode node in nodeList)
        {
            t = new TaskData(node);
            // Dictionary.Add throws on a repeated id within one list, so each list needs unique
            // ids.
            _proTasks.Add(t.id,t);
        }
        
        nodeList = xml.GetNodeList("content>0>groups>0>group");
        foreach(XMLNode node in nodeList)
        {
            KeyValuePair <int,string> group = new KeyValuePair<int, string>(Convert.ToInt32(node["@id"]), Convert.ToString(node["@name"]));
            _groupId.Add(group.Key,group);
            
            // Group names are copied only onto tasks from the first list, which is why that list
            // is loaded before the groups.
            foreach(TaskData td in _proTasks.Values)
            {
                if(td.groupId == group.Key)
                {
                    td.groupName = group.Value;
                }
            }
        }
        
        nodeList = xml.GetNodeList("content>0>dailyTasks>0>dailyTask");
        foreach(XMLNode node in nodeList)
        {
            t = new TaskData(node);
            _dailyTasks.Add(t.id,t);
        }
        
        nodeList = xml.GetNodeList("content>0>titleTasks>0>titleTask");
        foreach(XMLNode node in nodeList)
        {
            t = new TaskData(node);
            _titleTasks.Add(t.id, t);
        }
    }
    

    
    public KeyValuePair<int,string>[] GroupIdArr
    {
        get
        {
            // A new array is built on each read; its order follows dictionary enumeration.
            KeyValuePair<int,string>[] arr = new KeyValuePair<int, string>[_groupId.Count];
            _groupId.Values.CopyTo(arr,0);
            return arr;
        }
    }
    
    public TaskData[] getTasksByGroupId(int groupId)
    {
        List<TaskData> list = new List<TaskData>();
        
        foreach(TaskData td in _proTasks.Values)
        {
            if(td.groupId == groupId)
            {
                list.Add(td);
            }
        }
        return list.ToArray();
    }
    
    public TaskData getTaskById(int id)
    {

        // An id present in more than one table resolves to the achievement table first, then
        // daily, then title; the result is null when no table has it.
        TaskData data = null;
        if(_proTasks.ContainsKey(id))
        {
            data = _proTasks[id];
            return data;
        }
        
        if(_dailyTasks.ContainsKey(id))
        {
            data = _dailyTasks[id];
            return data;
        }    
        
        if(_titleTasks.ContainsKey(id))
        {
            data = _titleTasks[id];
            return data;
        }    
        
        return data;
    }
    

    public TaskData getTitleTaskByLevel(int level)
    {
        // Returns the first title task whose minlevel equals level, or null if there is none.
        foreach(TaskData td in _titleTasks.Values)
        {
            if(td.minlevel == level)
            {
                return td;
            }
        }

        return null;
    }
}
