/*
 * Holds bankruptcy relief state read from a server dictionary keyed num, able, time and money.
 */
using System;
using System.Collections.Generic;

public struct BankruptData
{
    public int Count;   //救济次数
    public int Remain;   //是否能领
    public int TheTime;     //离下次领取倒计时
    public int Money;   //奖励金币数

    /// <summary>
    /// Each field changes only when its key is present, so missing keys keep earlier values; a
    /// non-numeric value makes Convert.ToInt32 throw.
    /// </summary>
    public void SetData(Dictionary<string, object> data)
    {
        if (data.ContainsKey("num"))
        {
            Count = Convert.ToInt32(data["num"]);
        }
        if (data.ContainsKey("able"))
        {
            Remain = Convert.ToInt32(data["able"]);
        }
        if (data.ContainsKey("time"))
        {
            TheTime = Convert.ToInt32(data["time"]);
        }
        if (data.ContainsKey("money"))
        {
            Money = Convert.ToInt32(data["money"]);
        }

    }
}
