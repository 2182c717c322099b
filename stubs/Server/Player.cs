// Stand-in for the game's servers (not the real server): one player as the server keeps it in
// memory, with the fields the client's PlayerData, MyGoodsData, MyFriendData and task lists read.
using System;
using System.Collections.Generic;

namespace Server
{
	public class OwnedCue
	{
		public int Oid, Pnid, Durable;
	}

	public class FriendMsg
	{
		public int Id, FromMid, Type;
		public string Text;
		public long Time;
	}

	public class Player
	{
		public int Mid;
		public string Account, Puid, Ltype, Name, Icon = string.Empty, Mtkey;
		public int Sex, Coupon, Exp, Point, WeekPoint, Level = 1;
		public long Money, HisMoney;
		public int WinTimes, LoseTimes, WinStreak, BestStreak, Bankrupt, MakeBankrupt, Clearup, HisWin, HisMultiple;
		public int[] MatchPlayed = new int[3], MatchWon = new int[3];
		public bool CourseDone;
		public int Medal, TaskGroup;
		/// <summary>Energy for the earn-chip places, and when its last point came back.</summary>
		public int Power;
		public DateTime PowerTime = DateTime.Now;
		public DateTime Created = DateTime.Now;

		public Dictionary<int, OwnedCue> Cues = new Dictionary<int, OwnedCue> ();
		public int DressCue;

		public int SignDays;
		public DateTime LastSign = DateTime.MinValue;
		public DateTime LastActiveAward = DateTime.Now;
		public int ExpAtLevelAward;

		public HashSet<int> Friends = new HashSet<int> (), Blacks = new HashSet<int> ();
		public List<FriendMsg> Msgs = new List<FriendMsg> ();

		/// <summary>stand-alone group id → record "s_s_s"</summary>
		public SortedDictionary<int, string> Singles = new SortedDictionary<int, string> ();

		/// <summary>"condition:limitId" → count, for life and for today.</summary>
		public Dictionary<string, int> Counts = new Dictionary<string, int> (), DayCounts = new Dictionary<string, int> ();
		public DateTime CountDay = DateTime.Today;
		public int DayBestStreak, DayStreak;
		public HashSet<int> Claimed = new HashSet<int> (), DayClaimed = new HashSet<int> ();

		public byte[] Photo;

		/// <summary>The TCP link while the player is connected.</summary>
		public Link Link;

		public OwnedCue CurrentCue {
			get {
				OwnedCue cue;
				return Cues.TryGetValue (DressCue, out cue) ? cue : null;
			}
		}

		/// <summary>Counts a happening for the tasks, for life and for today (limitId 0 and the given one).</summary>
		public void Count (int condition, int limitId)
		{
			NewDay ();
			foreach (int limit in limitId == 0 ? new int[] { 0 } : new int[] { 0, limitId }) {
				string key = condition + ":" + limit;
				int n;
				Counts.TryGetValue (key, out n);
				Counts [key] = n + 1;
				DayCounts.TryGetValue (key, out n);
				DayCounts [key] = n + 1;
			}
		}

		public void NewDay ()
		{
			if (CountDay != DateTime.Today) {
				CountDay = DateTime.Today;
				DayCounts.Clear ();
				DayClaimed.Clear ();
				DayBestStreak = DayStreak = 0;
			}
		}

		/// <summary>The amount a task condition has reached (daily tasks count today only).</summary>
		public int Amount (int condition, int limitId, bool daily)
		{
			NewDay ();
			int n;
			switch (condition) {
			case 3:
				return daily ? DayBestStreak : BestStreak;
			case 9:
				return CourseDone ? 1 : 0;
			case 12:
				return (int)Math.Min (Money, int.MaxValue);
			case 14:
				return Level;
			default:
				(daily ? DayCounts : Counts).TryGetValue (condition + ":" + limitId, out n);
				return n;
			}
		}

		public void AddWin (bool win)
		{
			NewDay ();
			if (win) {
				WinTimes++;
				WinStreak++;
				DayStreak++;
				BestStreak = Math.Max (BestStreak, WinStreak);
				DayBestStreak = Math.Max (DayBestStreak, DayStreak);
			} else {
				LoseTimes++;
				WinStreak = 0;
				DayStreak = 0;
			}
		}

		/// <summary>Gives back the energy restored since PowerTime (a point every seconds, up to max); the seconds to the next point, 0 when full.</summary>
		public int RestorePower (int max, int seconds)
		{
			if (Power >= max) {
				PowerTime = DateTime.Now;
				return 0;
			}
			int n = (int)((DateTime.Now - PowerTime).TotalSeconds / seconds);
			Power = Math.Min (max, Power + n);
			PowerTime = PowerTime.AddSeconds ((double)n * seconds);
			if (Power >= max)
				return 0;
			return seconds - (int)(DateTime.Now - PowerTime).TotalSeconds;
		}

		public void AddMoney (long delta)
		{
			Money = Math.Max (0, Money + delta);
			HisMoney = Math.Max (HisMoney, Money);
		}
	}
}
