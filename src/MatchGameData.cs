/*
 * Holds per-round match state: 14 seats in total, of which the first 8 take part in dealing.
 * UpdateSite keeps the seat array and the player dictionary in step, and reset on MatchGameInfo
 * empties both for a new round.
 */
using System.Collections.Generic;

/// <summary>
/// 每局比赛时的数据
/// </summary>
public struct MatchGameData
{
    public static int SiteCount = 14; //表示总的座位数量
    public static int GameSite = 8; //表示实际需要参与发牌的座位数量
    public MatchEnterResult EnterResult;
    public MatchGameInfo MatchInfo;

    /// <summary>
    /// 更新每次游戏的座位状态
    /// </summary>
    public void UpdateSite(MatchSite site,PlayerData player=null)
    {
        if (MatchInfo.Players == null || MatchInfo.Sites==null)
        {
            return;
        }

        // The old occupant's Mid is read before the seat is overwritten below; for example, seat 3
        // holding Mid 42 that receives status 2 drops 42. Seats 8 to 13 never remove a player.
        if (site.Status == 2 && site.Site < GameSite)
        {
            MatchInfo.Players.Remove(MatchInfo.Sites[site.Site].Mid);
        }

        MatchInfo.Sites[site.Site] = site;

        if (player != null)
        {
            MatchInfo.Players[player.Mid] = player;
        }
    }

	public PlayerData GetPlayerBySite(MatchSite site)
	{
		PlayerData p;
		// When the Mid is not a key, TryGetValue leaves p null.
		MatchInfo.Players.TryGetValue(site.Mid, out p);
		return p;
	}

    public void SetGameStatus(int status)
    {
        MatchInfo.GameStatus = status;
    }
}

/// <summary>
/// 比赛数据描述
/// </summary>
public struct MatchGameInfo
{
    public int WinnerAward;//获胜名次奖励
    public int PlayerCount; //剩余玩家数量
    public int GameStatus;

    /// <summary>
    /// 参与比赛的玩家
    /// </summary>
    public Dictionary<int, PlayerData> Players;
    
    /// <summary>
    /// 座位数据
    /// </summary>
    public MatchSite[] Sites;

    /// <summary>
    /// 清除游戏开始的数据
    /// </summary>
    public void reset()
    {
        if (Players != null)
        {
            Players.Clear();
        }
        PlayerCount = 0;

        if (Sites != null)
        {
            for (int i = 0; i < Sites.Length; i++)
            {
                Sites[i].Mid = -1;
                Sites[i].Status = 2;
            }
        }
    }
}
