/*
 * Loads exchange-shop configuration from an XML tree into goods, task and opening-hour tables
 * keyed by id. It also holds per-player task progress and exchange records, which arrive from the
 * server as dictionaries. The instance reached through
 * AppController.Instance.XConfig.exchangeConfig needs SetConfig run first. Otherwise an
 * ExchangeRecordData finds no goods and a MyExchangeData starts with no tasks, since both read
 * from that instance. MyExchangeData keeps the very ExchangeTaskData objects the config holds, so
 * progress reported by the server changes the config's tasks too. Callers see goods only when
 * online equals 1, and sorting orders them by ascending cost through ExchangeGoodsData.CompareTo.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 兑换商品配置
/// </summary>
public class ExchangeGoodsConfig
{
    /// <summary>
    /// 商品数据
    /// </summary>
    private Dictionary<int, ExchangeGoodsData> _goods ;
    /// <summary>
    /// 任务数据
    /// </summary>
    private Dictionary<int, ExchangeTaskData> _tasks;
    /// <summary>
    /// 开放时间
    /// </summary>
    private Dictionary<int, ExchangeTimeNode> _openhours;
    /// <summary>
    /// 兑换规则
    /// </summary>
    private string ruleTxt = string.Empty;

    /// <summary>
    /// Creates the three tables empty, so before SetConfig runs getGoodsById returns null and the
    /// counts are zero.
    /// </summary>
    public ExchangeGoodsConfig()
    {
        _goods = new Dictionary<int, ExchangeGoodsData>();
        
        _tasks = new Dictionary<int, ExchangeTaskData>();
        
        _openhours = new Dictionary<int, ExchangeTimeNode>();
    }


    /// <summary>
    /// 设置配置
    /// </summary>
    /// <param name="xml"></param>
    public void SetConfig(XMLNode xml)
    {
        // Clearing first makes SetConfig a full reload; Dictionary.Add below throws
        // ArgumentException on a repeated key, so ids must be unique within each XML list and a
        // second load would otherwise collide with the first.
        _goods.Clear();
        _tasks.Clear();
        _openhours.Clear();

        // Goods come from every prop under the first props element of the first content element;
        // tasks and opening hours below follow the same pattern.
        XMLNodeList nodeArr = xml.GetNodeList("content>0>props>0>prop");
        ExchangeGoodsData data;
        foreach (XMLNode node in nodeArr)
        {
            data = new ExchangeGoodsData();
            data.SetData(node);
            _goods.Add(data.id, data);
        }

        nodeArr = xml.GetNodeList("content>0>tasks>0>task");
        ExchangeTaskData taskData;
        foreach (XMLNode node in nodeArr)
        {
            taskData = new ExchangeTaskData();
            taskData.SetData(node);
            _tasks.Add(taskData.id, taskData);
        }

        nodeArr = xml.GetNodeList("content>0>openhours>0>openhour");
        ExchangeTimeNode time;
        foreach (XMLNode node in nodeArr)
        {
            time = new ExchangeTimeNode();
            time.setData(node);
            _openhours.Add(time.id, time);
        }

        // Only the first rule node is read; if the XML has none, ruleTxt keeps whatever an earlier
        // load set, because it is not cleared with the tables.
        nodeArr = xml.GetNodeList("content>0>rule");
        foreach (XMLNode node in nodeArr)
        {
            ruleTxt = Convert.ToString(node["@content"]);
            break;
        }
    }


    /// <summary>
    /// 获取商品
    /// </summary>
    /// <returns></returns>
    public ExchangeGoodsData[] GetGoods()
    {
        // Keeps only goods whose online value is exactly 1, in the dictionary's enumeration order;
        // any other value hides the good.
        List<ExchangeGoodsData> list = new List<ExchangeGoodsData>();
        foreach (ExchangeGoodsData v in _goods.Values)
        {
            if (v.online == 1)
            {
                list.Add(v);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// 获取排序后的商品
    /// </summary>
    /// <returns></returns>
    public ExchangeGoodsData[] GetGoodsSorted()
    {
        List<ExchangeGoodsData> list = new List<ExchangeGoodsData>();
        ExchangeGoodsData[] arr;
        foreach (ExchangeGoodsData v in _goods.Values)
        {
            if (v.online == 1)
            {
                list.Add(v);
            }
        }
        arr = list.ToArray();
        // Array.Sort relies on ExchangeGoodsData.CompareTo, so costs 500, 100, 1000 come out as
        // 100, 500, 1000; the sort is not stable, so goods of equal cost may appear in any order.
        Array.Sort(arr);
        return arr;
    }


    /// <summary>
    /// 获取任务
    /// </summary>
    /// <returns></returns>
    public ExchangeTaskData[] GetTasks()
    {
        // Returns every configured task with no filter, as a new array holding the same task
        // objects, so edits made through it reach the stored tasks.
        ExchangeTaskData[] arr = new ExchangeTaskData[_tasks.Count];
        _tasks.Values.CopyTo(arr, 0);
        return arr;
    }


    /// <summary>
    /// 通过id获取某个商品信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ExchangeGoodsData getGoodsById(int id)
    {
        // Finds offline goods as well as online ones; an unknown id gives null instead of an
        // exception.
        if (_goods.ContainsKey(id))
        {
            return _goods[id];
        }
        return null;
    }

    /// <summary>
    /// 获取商品数量（包括下架的商品）
    /// </summary>
    /// <returns></returns>
    public int GetGoodsCount()
    {
        return _goods.Count;
    }

    /// <summary>
    /// 设置商品剩余数量（这个数据是服务器提供的）
    /// </summary>
    /// <param name="dict"></param>
    public void setLeftCount(Dictionary<string, object> dict)
    {
        // A null dictionary is ignored. Each key is a good id in string form, and Convert.ToInt32
        // throws FormatException for a non-numeric key. Ids not in the config are skipped, and
        // goods not listed keep their previous leftCount.
        if (dict != null)
        {
            foreach (string key in dict.Keys)
            {
                int eid = Convert.ToInt32(key);
                if (_goods.ContainsKey(eid))
                {
                    ExchangeGoodsData d = _goods[eid];
                    d.leftCount = Convert.ToInt32(dict[key]);
                }
            }
        }
    }

    /// <summary>
    /// 选定默认展示的商品
    /// </summary>
    /// <param name="ticket"></param>
    /// <returns></returns>
    public ExchangeGoodsData selectGoodsByTicket(int ticket)
    {
        ExchangeGoodsData selected = null;
        // Walks online goods in ascending cost and takes the first whose cost is strictly above
        // the ticket count: with costs 100, 500, 1000, ticket 300 gives the 500 good and ticket
        // 500 gives the 1000 good.
        ExchangeGoodsData[] arr = GetGoodsSorted();
        foreach (ExchangeGoodsData d in arr)
        {
            if (d.cost > ticket)
            {
                selected = d;
                break;
            }
        }
        // When the ticket count reaches every cost, the most expensive online good is returned, so
        // ticket 2000 with the costs above gives the 1000 good.
        return selected == null ? arr[arr.Length - 1] : selected;
    }

    /// <summary>
    /// 检查开放时间
    /// </summary>
    /// <param name="serverTime"></param>
    /// <returns></returns>
    public bool checkOpenHour(int serverTime)
    {
        // Windows are inclusive at both ends and compared as integers: start "0900" becomes 900,
        // so serverTime 900 through 1800 matches a window ending "1800". serverTime must therefore
        // use the same hour-and-minute number form, and with no windows configured the result is
        // false.
        foreach(ExchangeTimeNode t in _openhours.Values)
        {
            if (serverTime >= Convert.ToInt32(t.start) && serverTime <= Convert.ToInt32(t.end))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 获取开放时间
    /// </summary>
    /// <returns></returns>
    public string getOpenHourString()
    {
        ExchangeTimeNode[] arr = new ExchangeTimeNode[_openhours.Count];
        _openhours.Values.CopyTo(arr, 0);
        string s = string.Empty;
        for (var i = 0; i < arr.Length; i++)
        {
            // Each start and end string needs at least four characters, read as two hour digits
            // then two minute digits, so "0930" and "2200" produce "09:30 ~ 22:00"; windows are
            // joined by newlines with none after the last, and no windows give an empty string.
            string start = arr[i].start;
            string end = arr[i].end;
            s += string.Format("{0}:{1} ~ {2}:{3}", start.Substring(0, 2), start.Substring(2, 2), end.Substring(0, 2), end.Substring(2, 2));
            if (i != arr.Length - 1)
            {
                s += "\n";
            }
        }
        return s;
    }


    /// <summary>
    /// 获取兑换规则
    /// </summary>
    /// <returns></returns>
    public string getRuleTxt()
    {
        return ruleTxt;
    }

}

/// <summary>
/// 时间段数据
/// </summary>
public struct ExchangeTimeNode
{
    public int id;
    public string start;
    public string end;
    /// <summary>
    /// Reads the attributes as raw strings; because this is a struct, SetConfig fills a local copy
    /// and stores that copy in the table.
    /// </summary>
    public void setData(XMLNode node)
    {
        id = Convert.ToInt32(node["@id"]);
        start = Convert.ToString(node["@start"]);
        end = Convert.ToString(node["@end"]);
    }
}

/// <summary>
/// 兑换商品数据
/// </summary>
public class ExchangeGoodsData : IComparable
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 类型
    /// </summary>
    public int type;
    /// <summary>
    /// 兑换价格
    /// </summary>
    public int cost;
    /// <summary>
    /// 上下架
    /// </summary>
    public int online;
    /// <summary>
    /// 今日特色
    /// </summary>
    public int tip;
    /// <summary>
    /// 排序
    /// </summary>
    public int sort;
    /// <summary>
    /// 兑换数量
    /// </summary>
    private int _amount;
    /// <summary>
    /// 单位
    /// </summary>
    private string _unitTxt;
    /// <summary>
    /// 类型名
    /// </summary>
    public string typeName;
    /// <summary>
    /// 剩余数量
    /// </summary>
    public int leftCount;

    public ExchangeGoodsData()
    {
        
    }

    /// <summary>
    /// Fills every field except leftCount, which only setLeftCount sets from server data; attribute
    /// num becomes the amount and unit the text that amountUnit appends.
    /// </summary>
    public void SetData(XMLNode node)
    {
        id = Convert.ToInt32(node["@id"]);
        name = Convert.ToString(node["@name"]);
        type = Convert.ToInt32(node["@type"]);
        cost = Convert.ToInt32(node["@cost"]);
        online = Convert.ToInt32(node["@online"]);
        tip = Convert.ToInt32(node["@tip"]);
        sort = Convert.ToInt32(node["@sort"]);
        _amount = Convert.ToInt32(node["@num"]);
        _unitTxt = Convert.ToString(node["@unit"]);
        typeName = Convert.ToString(node["@typeName"]);
    }

    /// <summary>
    /// 兑换量及单位显示
    /// </summary>
    public string amountUnit
    {
        get
        {
            // Amounts of 100000 or more are shown in ten-thousands followed by W, so 150000 gives
            // "15W" plus the unit and 125000 gives "12.5W"; 99999 stays "99999" plus the unit.
            if (_amount >= 100000)
            {
                return (_amount / 10000.0f).ToString() + "W" + _unitTxt;
            }
            else
            {
                return _amount.ToString() + _unitTxt;
            }
        }
    }

    /// <summary>
    /// Orders by cost alone, lower first; any object that is not an ExchangeGoodsData, null
    /// included, makes this one compare as greater by returning 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj is ExchangeGoodsData)
        {
            return cost.CompareTo(((ExchangeGoodsData)obj).cost);
        }
        return 1;
    }
}

/// <summary>
/// 兑换记录数据
/// </summary>
public class ExchangeRecordData
{
    /// <summary>
    /// 用户id
    /// </summary>
    public int mid;
    /// <summary>
    /// 兑换的商品id
    /// </summary>
    public int eid;
    /// <summary>
    /// 兑换状态，取值0.3.4（0兑换成功待审核.3兑换成功.4兑换审核未通过）
    /// </summary>
    public int status;
    /// <summary>
    /// 兑换的时间(unix时间)
    /// </summary>
    public int mtime;
    public int id;
    /// <summary>
    /// 卡号（可能没有）
    /// </summary>
    public string cardId;
    /// <summary>
    /// 密码（可能没有）
    /// </summary>
    public string cardPassword;
    /// <summary>
    /// 兑换的商品数据，不是服务器传回的，是从配置中获取的
    /// </summary>
    public ExchangeGoodsData goods;

    public ExchangeRecordData()
    {
        
    }

    public void setData(Dictionary<string, object> dict)
    {
        // Only keys present are copied, so absent keys leave fields at their previous or default
        // values; values pass through Convert, so numbers and numeric strings both work.
        if (dict.ContainsKey("mid"))
        {
            mid = Convert.ToInt32(dict["mid"]);
        }
        if (dict.ContainsKey("eid"))
        {
            eid = Convert.ToInt32(dict["eid"]);
            // goods comes from the global exchange config, not from the server; it is null when
            // eid is not configured, and the name and type properties read through it.
            goods = AppController.Instance.XConfig.exchangeConfig.getGoodsById(eid);
        }
        // mark holds card id and password joined by a hyphen, so "A1-B2" gives cardId "A1" and
        // cardPassword "B2"; text after a second hyphen is dropped, and an empty mark leaves both
        // fields untouched.
        if (dict.ContainsKey("mark") && Convert.ToString(dict["mark"]) != string.Empty)
        {
            string s = Convert.ToString(dict["mark"]);
            string[] arr = s.Split('-');
            cardId = arr[0];
            cardPassword = arr[1];
        }
        if (dict.ContainsKey("status"))
        {
            status = Convert.ToInt32(dict["status"]);
        }
        if (dict.ContainsKey("mtime"))
        {
            mtime = Convert.ToInt32(dict["mtime"]);
        }
        if (dict.ContainsKey("id"))
        {
            id = Convert.ToInt32(dict["id"]);
        }
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string name
    {
        get
        {
            return goods.name;
        }
    }
    /// <summary>
    /// 类型
    /// </summary>
    public int type
    {
        get
        {
            return goods.type;
        }
    }
}

/// <summary>
/// 兑换任务数据
/// </summary>
public class ExchangeTaskData
{
    /// <summary>
    /// 任务id
    /// </summary>
    public int id;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 任务类型，目前只有1为盈利总数任务
    /// </summary>
    public int type;
    /// <summary>
    /// 目标数量
    /// </summary>
    public int targetCount;
    /// <summary>
    /// 任务奖励兑换券数量
    /// </summary>
    public int reward;
    /// <summary>
    /// 当前进度（服务器提供数据）
    /// </summary>
    public int curCount;
    /// <summary>
    /// 是否领取（服务器提供数据）
    /// </summary>
    public bool hasGet;

    public ExchangeTaskData()
    {

    }

    /// <summary>
    /// content packs type, target and reward as comma-separated integers, so "1,500,20" gives type
    /// 1, targetCount 500 and reward 20; progress and claim state are reset because only the server
    /// supplies them.
    /// </summary>
    public void SetData(XMLNode node)
    {
        id = Convert.ToInt32(node["@id"]);
        name = Convert.ToString(node["@name"]);
        string content = Convert.ToString(node["@content"]);
        string[] arr = content.Split(',');
        type = Convert.ToInt32(arr[0]);
        targetCount = Convert.ToInt32(arr[1]);
        reward = Convert.ToInt32(arr[2]);
        curCount = 0;
        hasGet = false;
    }

    /// <summary>
    /// 获取进度描述
    /// </summary>
    /// <returns></returns>
    public string getProgressTxt()
    {
        // Clamps the stored curCount, not just the text: a claimed task is set to its target and a
        // count above target is cut to it. Bracketed hex tags color the result: with target 10, an
        // unclaimed count of 12 becomes "[ffffff]10/10[-]". A count of 4 gives "[3ce659]4[-]/10",
        // coloring only the current count, while 0 or a claimed task gives black text.
        if (hasGet)
        {
            curCount = targetCount;
        }
        if (curCount > targetCount)
        {
            curCount = targetCount;
        }
        if (!hasGet)
        {
            if (curCount == targetCount)
            {
                return "[ffffff]" + curCount.ToString() + "/" + targetCount.ToString() + "[-]";
            }
            else if (curCount != 0)
            {
                return "[3ce659]" + curCount.ToString() + "[-]/" + targetCount.ToString() + string.Empty;
            }
        }
        return "[000000]" + curCount.ToString() + "/" + targetCount.ToString() + "[-]";
    }

    /// <summary>
    /// 获取进度条进度
    /// </summary>
    /// <returns></returns>
    public float getProgerss()
    {
        // Claimed tasks count as full; otherwise the ratio is capped at 1, so 3 of 4 gives 0.75
        // and 6 of 4 gives 1. In float division a targetCount of 0 gives 1 for a positive count
        // and NaN for a zero count.
        if (hasGet)
        {
            return 1.0f;
        }
        float progress = (float)curCount / (float)targetCount;
        if (progress > 1.0f)
        {
            progress = 1.0f;
        }
        return progress;
    }
}

/// <summary>
/// 我的兑换数据，包含从服务器获取的任务进度，兑换记录
/// </summary>
public class MyExchangeData
{
    /// <summary>
    /// 任务进度
    /// </summary>
    private Dictionary<int, ExchangeTaskData> taskData;
    /// <summary>
    /// 兑换记录
    /// </summary>
    private List<ExchangeRecordData> recordData;

    /// <summary>
    /// Reads tasks from the global exchange config, so SetConfig must already have loaded them; the
    /// dictionary holds the same task objects, so progress set here is also seen through the
    /// config's GetTasks.
    /// </summary>
    public MyExchangeData()
    {
        taskData = new Dictionary<int, ExchangeTaskData>();
        ExchangeTaskData[] arr = AppController.Instance.XConfig.exchangeConfig.GetTasks();
        foreach (ExchangeTaskData d in arr)
        {
            taskData.Add(d.id, d);
        }
        recordData = new List<ExchangeRecordData>();
    }

    /// <summary>
    /// 设置任务进度数据
    /// </summary>
    /// <param name="progress">主动完成的，progress中，每一个item的key，就是任务id，value就是当前进度</param>
    /// <param name="complete">完成其它任务奖励的，在complete中，每一项的key就是任务id</param>
    public void setExchangeTaskData(Dictionary<string, object> progress, Dictionary<string, object> complete)
    {
        // Keys are task ids as strings, and ids missing from the config are skipped; progress
        // overwrites curCount, while complete only ever sets hasGet to true and nothing in this
        // class clears it.
        if (progress != null)
        {
            foreach (string key in progress.Keys)
            {
                int tid = Convert.ToInt32(key);
                if (taskData.ContainsKey(tid))
                {
                    ExchangeTaskData d = taskData[tid];
                    d.curCount = Convert.ToInt32(progress[key]);
                }
            }
        }
        if (complete != null)
        {
            foreach (string key in complete.Keys)
            {
                int cid = Convert.ToInt32(key);
                if (taskData.ContainsKey(cid))
                {
                    ExchangeTaskData d = taskData[cid];
                    d.hasGet = true;
                }
            }
        }
    }

    /// <summary>
    /// 设置兑换记录
    /// </summary>
    /// <param name="arr"></param>
    public void setRecordData(object[] arr)
    {
        // A null array keeps the current records; otherwise the list is replaced, and the foreach
        // casts each element to Dictionary<string, object>, throwing InvalidCastException for any
        // other type.
        if (arr != null)
        {
            recordData.Clear();
            foreach (Dictionary<string, object> o in arr)
            {
                ExchangeRecordData d = new ExchangeRecordData();
                d.setData(o);
                recordData.Add(d);
            }
        }
    }


    /// <summary>
    /// 添加一条新兑换记录
    /// </summary>
    /// <param name="data"></param>
    public void addRecordData(ExchangeRecordData data)
    {
        if (data != null)
        {
            // Placing the record at index 0 puts it ahead of every loaded record; null is ignored.
            recordData.Insert(0, data);
        }
    }

    /// <summary>
    /// 获取任务进度数据
    /// </summary>
    /// <returns></returns>
    public ExchangeTaskData[] GetTasks()
    {
        ExchangeTaskData[] arr = new ExchangeTaskData[taskData.Count];
        taskData.Values.CopyTo(arr, 0);
        return arr;
    }

    /// <summary>
    /// 获取兑换记录数据
    /// </summary>
    /// <returns></returns>
    public ExchangeRecordData[] GetRecords()
    {
        return recordData.ToArray();
    }

    /// <summary>
    /// 获取当前所有任务进度，用于在按钮上显示提示
    /// </summary>
    /// <returns></returns>
    public float getTaskProgress()
    {
        // Averages each task's capped progress, so tasks at 0.5 and 1 give 0.75; with no tasks the
        // division is 0 by 0 and yields NaN.
        float p = 0;
        foreach (ExchangeTaskData d in taskData.Values)
        {
            p = p + d.getProgerss();
        }
        return p / (float)taskData.Count;
    }

    /// <summary>
    /// 检查是否有任务完成了可领取兑换券，用于按钮上面的红色小图标
    /// </summary>
    /// <returns></returns>
    public bool hasTaskGetAvailable()
    {
        // True once any task has reached its target but is still unclaimed; claimed tasks never
        // count, whatever their curCount.
        foreach (ExchangeTaskData d in taskData.Values)
        {
            if (!d.hasGet && d.curCount >= d.targetCount)
            {
                return true;
            }
        }
        return false;
    }
}
