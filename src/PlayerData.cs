/*
 * Holds one player's profile, currency, statistics and links to prop, task and friend data, all
 * filled from server dictionaries. SetData copies each known key into its field and leaves most
 * fields unchanged when their key is absent. It writes the balance through the Money property,
 * which mirrors it into PlayerCache when this object is the current user. SetPropData and
 * SetTaskData build the dress, goods and task objects from separate payloads, and getCurrentCue
 * reads dressData, so SetPropData must run before it. CheckLevelChange compares Level with the
 * last level it reported to decide whether a level-up message is due.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class PlayerData
{
    public int Mid;
    public string Sitemid;
    public string Name;
    public string Icon;
    public int Sex;
    public int Vip;
    public int Exp;
    public int Level;
    public int Point;//积分    
    public int PointRank;
    /// <summary>
    /// Backing field for Money. Assign through the property so the PlayerCache mirror stays in
    /// step.
    /// </summary>
    private long pMoney;
    public int Ticket;
    public int Skin;
    public int Avator;
    public int Rate;
    public string Homepage = string.Empty;
    // 道具数据
    public DressData dressData;
    public MyGoodsData myGoodsData;
    //任务数据
    public MyTasksData myTasksData;

    /// <summary>
    /// Set by SetData from the "ctaskMedal" key, and read or replaced through CurTaskMedal.
    /// </summary>
    private int ctaskMedal = 0;//每日任务宝箱等级，未达标-1 

    /// <summary>
    /// Not touched by SetData; it is created on the first read of getMyFriendData.
    /// </summary>
    private MyFriendData myFriendData;//好友数据

    public string Mtkey;
    public int Sid;
    public int Device;
    public int Mstatus = 0;
    public int WinTimes = 0;//玩家赢的局数
    public int LoseTimes = 0;//玩家输的局数
    public int BankruptTimes = 0;//玩家破产次数
    public int MakeBanrupt = 0;//使玩家破产次数
    public int Clearup = 0;//玩家结清次数
    public long MaxMoney = 0;//历史最高金币
    public int MaxWinMoney = 0;//历史最大一局输赢金币
    public int MaxMultiple = 0;//历史最大倍率
    public bool IsNewer = false;
    public bool courseFlag = false;

    public int match_1_times = 0;//球房匹赛J场
    public int match_2_times = 0;//球房匹赛Q场
    public int match_3_times = 0;//球房匹赛K场
    public int matchWin_1_times = 0;//球房匹赛J场胜利
    public int matchWin_2_times = 0;//球房匹赛Q场胜利
    public int matchWin_3_times = 0;//球房匹赛K场胜利

    /// <summary>
    /// Starts at 0, so the first CheckLevelChange with a Level of 1 or more reports a change.
    /// </summary>
    private int shownLevel = 0;//升级提示已提示到的等级

    public PlayerData()
    {

    }

    /// <summary>
    /// True once for each rise of Level since the last call (the first call counts as one).
    /// changeStr is the level-up text, naming the place the new level unlocks if there is one; gp
    /// is that place (a default GamePlace when none). PlayerData holds nothing for the exchange
    /// centre, so exchangeStr is empty.
    /// </summary>
    public bool CheckLevelChange(out string changeStr, out string exchangeStr, out GamePlace gp)
    {
        gp = AppController.Instance.XData.CheckNewUnlock(Level);
        changeStr = string.Format("当前等级:{0}", Level);
        if (gp.PlaceId != 0)
        {
            changeStr += string.Format("\n解锁【{0}】", gp.PlaceName);
        }
        exchangeStr = string.Empty;
        // Example: with shownLevel 3 and Level 5 this returns true and stores 5, and a second call
        // at Level 5 returns false. If Level drops to 4, the call returns false and stores 4, so a
        // later return to 5 reports a change again.
        bool changed = Level > shownLevel;
        shownLevel = Level;
        return changed;
    }

    /// <summary>
    /// Reads a profile payload key by key. Numeric values go through Convert, so numeric strings
    /// such as "12" are accepted as well as boxed numbers. A value that does not convert throws,
    /// and the keys after it are not copied.
    /// </summary>
    public void SetData(Dictionary<string, object> data)
    {
        object obj;
        // mid is read before money so that the Money setter compares PlayerCache.UserMid with this
        // payload's Mid rather than the previous one.
        if (data.TryGetValue("mid", out obj))
        {
            Mid = System.Convert.ToInt32(obj);
        }

        if (data.TryGetValue("sid", out obj))
        {
            Sid = System.Convert.ToInt32(obj);
        }

        if (data.TryGetValue("puid", out obj))
        {
            Sitemid = obj.ToString();
        }

        if (data.TryGetValue("name", out obj))
        {
            Name = obj.ToString();
        }

        if (data.TryGetValue("icon", out obj))
        {
            Icon = obj.ToString();
        }

        if (data.TryGetValue("sex", out obj))
        {
            Sex = Convert.ToInt32(obj);
        }       

        if (data.TryGetValue("mstatus", out obj))
        {
            Mstatus = Convert.ToInt32(obj);
        }

        if (data.TryGetValue("money", out obj))
        {
            Money = Convert.ToInt64(obj);
        }     

        if (data.TryGetValue("coupon", out obj))
        {
            Ticket = System.Convert.ToInt32(obj);
        }

        if (data.TryGetValue("exp", out obj))
        {
            Exp = System.Convert.ToInt32(obj);
        }

        if (data.TryGetValue("wintimes", out obj))
        {
            WinTimes = Convert.ToInt32(obj);
        }

        if (data.TryGetValue("losetimes", out obj))
        {
            LoseTimes = Convert.ToInt32(obj);
        }

        if (data.TryGetValue("mtkey", out obj))
        {
            Mtkey = obj.ToString();
        }
        if (data.TryGetValue("bankrupt", out obj))
        {
            BankruptTimes = Convert.ToInt32(obj);
        }
        if (data.TryGetValue("makeBankrupt", out obj))
        {
            MakeBanrupt = Convert.ToInt32(obj);
        }
        if (data.TryGetValue("clearup", out obj))
        {
            Clearup = Convert.ToInt32(obj);
        }
        if (data.TryGetValue("hisMoney", out obj))
        {
            MaxMoney = Convert.ToInt64(obj);
        }
        if (data.TryGetValue("hisWin", out obj))
        {
            MaxWinMoney = Convert.ToInt32(obj);
        }
        if (data.TryGetValue("hisMultiple", out obj))
        {
            MaxMultiple = Convert.ToInt32(obj);
        }
        if (data.TryGetValue("point", out obj))
        {
            Point = System.Convert.ToInt32(obj);
        }
        if (data.TryGetValue("pointRank", out obj))
        {
            PointRank = System.Convert.ToInt32(obj);
        }

       // matchStat must hold a nested Dictionary<string, object>, because the as cast gives null
       // for any other type and TryGetValue would then throw. p1 to p3 fill the play counts and w1
       // to w3 the win counts that matchTotalTime and matchWinTime sum.
       if (data.ContainsKey("matchStat"))
        {
            Dictionary<string, object> matchStat = data["matchStat"] as Dictionary<string, object>;
            if(matchStat.TryGetValue("p1", out obj))
            {
                match_1_times = Convert.ToInt32(obj);
            }
            if(matchStat.TryGetValue("p2", out obj))
            {
                match_2_times = Convert.ToInt32(obj);
            }
            if(matchStat.TryGetValue("p3", out obj))
            {
                match_3_times = Convert.ToInt32(obj);
            }
            if(matchStat.TryGetValue("w1", out obj))
            {
                matchWin_1_times = Convert.ToInt32(obj);
            }
            if(matchStat.TryGetValue("w2",out obj))
            {
                matchWin_2_times = Convert.ToInt32(obj);
            }
            if(matchStat.TryGetValue("w3", out obj))
            {
                matchWin_3_times = Convert.ToInt32(obj);
            }
        }

      
        if (data.ContainsKey("courseFlag"))
        {
            // Unlike the other keys, this uses an unboxing cast, so the stored value must be a
            // boxed int. A flag of 0 maps to true and any other value to false.
            courseFlag = (int)data["courseFlag"] == 0;
        }

        if (data.ContainsKey("ctaskMedal"))
        {
            ctaskMedal = Convert.ToInt32(data["ctaskMedal"]);
        }

        // 没有名字，使用默认名字
        if (string.IsNullOrEmpty(Name))
        {
            Name = "博雅球友";
        }
        // Device is set to 0 on every call, whatever the payload holds.
        Device = 0;
    }

    public long Money
    {
        get
        {
            return pMoney;
        }
        // Every assignment is logged. The value is copied to PlayerCache.UserMoney only when
        // PlayerCache.UserMid equals this player's Mid, so other players' balances never reach the
        // cache.
        set
        {
            DebugUtils.Log("-----------------> Money="+value);
            pMoney = value;
            if (PlayerCache.UserMid == Mid)
            {
                PlayerCache.UserMoney = pMoney;
            }
            
        }
    }

    /// <summary>
    /// Total over the three tiers; for example, counts of 2, 5 and 1 give 8.
    /// </summary>
    public int matchTotalTime
    {
        get
        {
            return match_1_times + match_2_times + match_3_times;
        }
    }

    public int matchWinTime
    {
        get
        {
            return matchWin_1_times + matchWin_2_times + matchWin_3_times;
        }
    }

    
	/// <summary>
	/// Replaces dressData and myGoodsData with new objects on every call, so earlier prop data is
	/// dropped. If "myProps" is missing or is not a dictionary, both stay as fresh, unfilled
	/// objects. "cues" goes to the goods data and "dressUp" to the dress data.
	/// </summary>
	public void SetPropData(Dictionary<string, object> dict)
	{
        dressData = new DressData();
        myGoodsData = new MyGoodsData();
        if (dict.ContainsKey("myProps"))
        {
            Dictionary<string ,object> prop = dict["myProps"] as Dictionary<string ,object>;
            if (prop != null && prop.ContainsKey("cues"))
            myGoodsData.SetData(prop["cues"] as Dictionary<string ,object>);
            if (prop != null && prop.ContainsKey("dressUp")) 
                dressData.SetData(prop["dressUp"] as Dictionary<string, object>);
        }
    }

    /// <summary>
    /// 任务
    /// </summary>
    /// <param name="dict"></param>
    public void SetTaskData(Dictionary<string, object> dict)
    {
        // The task container is created only once and reused across calls. init is always called
        // on it before the new progress payload is applied.
        if (myTasksData == null) myTasksData = new MyTasksData();

        myTasksData.init();
        myTasksData.SetTaskProgressData(dict);
    }
    public CueGoodsOwned getCurrentCue
    {
        get
        {
            // Throws NullReferenceException if SetPropData has not yet run, because dressData is
            // only created there.
            CueGoodsOwned cues = dressData.getCurrentCue;
            return cues;
        }
        set
        {
            dressData.getCurrentCue = value;
        }
    }

    public int  CurTaskMedal
    {
        get
        {
            return ctaskMedal;
        }

        set
        {
            ctaskMedal = value;
        }
    }

    public MyFriendData getMyFriendData
    {
        get
        {
            // Created lazily, so this property never returns null.
            if(myFriendData == null)
            {
                myFriendData = new MyFriendData();
            }
            return myFriendData;
        }
    }
    
}
