/*
 * Holds one leaderboard entry as sent by the server: player id, avatar, nickname, points, rank and
 * the point gaps to the top three and the top hundred.
 */
using System;
using System.Collections.Generic;

public class RankData { 
	public int mid; //用户mid
	public string icon; //用户头像
	public string name; //用户昵称
	public int point; //用户的分数
	public int rank; //用户当前的排名
	
	public int diff3;//与前3名的奖分之差
	public int diff100;//与100名的奖分之差

	public RankData() {	}

	/// <summary>
	/// Only fields whose keys are present are overwritten, so one object can be refreshed from a
	/// partial reply, as the player's own entry is from userRank. Values go through Convert, so
	/// numeric strings work as well as numbers.
	/// </summary>
	public void setData(Dictionary<string,object> data)
	{
		object value;
		if(data.TryGetValue("mid", out value))
		{
            mid = Convert.ToInt32(value);
		}
		if(data.TryGetValue("icon", out value))
		{
            icon = Convert.ToString(value);
		}
		if(data.TryGetValue("name", out value))
		{
            name = Convert.ToString(value);
		}
		if(data.TryGetValue("point", out value))
		{
            point = Convert.ToInt32(value);
		}
		if(data.TryGetValue("rank", out value))
		{
            rank = Convert.ToInt32(value);
		}
        if (data.TryGetValue("diff3", out value))
        {
            diff3 = Convert.ToInt32(value);
        }
        if (data.TryGetValue("diff100", out value))
        {
            diff100 = Convert.ToInt32(value);
        }
	}
}
