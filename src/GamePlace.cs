/*
 * Describes one lobby room: its id and game type, entry cost, ante, chip and level limits, and
 * table ids, filled from a server dictionary. Rooms compare equal by id and type alone, so two
 * places with different names or limits still match. IsRangeChips and IsRangeLevel check whether a
 * player may enter, treating a zero maximum as no upper limit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct GamePlace
{
    public int PlaceId; //房间号
    public GameType PlaceType;  //游戏、比赛
    public string PlaceName;    //房间名
    public int Power;   //需要体力
    public int Ante;    //底注
    public int MinChips;    //最小金币
    public int MaxChips;    //最大金币
    public int MinLevel;    //最低等级
    public int MaxLevel;    //最高等级
    public int ChipsAward;  //入场送码
    public int OnlineCount;  //在线人数  
    public int TableID;  //正常桌id
    public int TableBkID;  //托管桌id

    /// <summary>
    /// Stands for the private (challenge) rooms, which have no place of their own in the lobby
    /// list.
    /// </summary>
    public static readonly GamePlace eGP_PrivateRoom = new GamePlace() { PlaceType = GameType.Challenge };

    /// <summary>
    /// Two places are the same when id and type match.
    /// </summary>
    public static bool operator ==(GamePlace a, GamePlace b)
    {
        return a.PlaceId == b.PlaceId && a.PlaceType == b.PlaceType;
    }

    public static bool operator !=(GamePlace a, GamePlace b)
    {
        return !(a == b);
    }

    public void SetData(Dictionary<string, object> data)
    {
        if (data.ContainsKey("id"))
            PlaceId = Convert.ToInt32(data["id"]);
        if (data.ContainsKey("ptype"))
            PlaceType = (GameType)Convert.ToInt32(data["ptype"]);
        // Unlike the Convert calls, ToString here throws if the stored value is null.
        if (data.ContainsKey("name"))
            PlaceName = data["name"].ToString();
        if (data.ContainsKey("energy"))
            Power = Convert.ToInt32(data["energy"]);
        if (data.ContainsKey("ante"))
            Ante = Convert.ToInt32(data["ante"]);
        if (data.ContainsKey("min"))
            MinChips = Convert.ToInt32(data["min"]);
        if (data.ContainsKey("max"))
            MaxChips = Convert.ToInt32(data["max"]);
        if (data.ContainsKey("minLevel"))
            MinLevel = Convert.ToInt32(data["minLevel"]);
        if (data.ContainsKey("maxLevel"))
            MaxLevel = Convert.ToInt32(data["maxLevel"]);
        if (data.ContainsKey("chipsAward"))
            ChipsAward = Convert.ToInt32(data["chipsAward"]);

        if (data.ContainsKey("tableID"))
            TableID = Convert.ToInt32(data["tableID"]);

        if (data.ContainsKey("tableBkID"))
            TableBkID = Convert.ToInt32(data["tableBkID"]);

        // No key feeds OnlineCount, so every SetData call sets it back to 0.
        OnlineCount = 0;
    }

    public bool IsRangeChips(long chips)
    {
		// Example: MinChips 1000 and MaxChips 0 accept 5000000; with MaxChips 20000, a value of
		// 25000 fails while 20000 passes, since both bounds are inclusive.
		return chips >= MinChips && (MaxChips == 0 || chips <= MaxChips);
    }

    public bool IsRangeLevel(int level)
    {
        return level >= MinLevel && (MaxLevel == 0 || level <= MaxLevel);
    }
}
