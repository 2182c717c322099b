// Stand-in for the game's servers (not the real server): everything the server keeps, in memory,
// behind one lock (Sync): players and accounts, phone accounts, orders, reports, and the TCP
// side's links, tables and match halls. HTTP and TCP handlers both run under the lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Server
{
	public class PhoneAccount
	{
		public string Phone, Password, Code;
		/// <summary>Set by a phone login; the member login that follows needs no password then.</summary>
		public bool Passed;
	}

	public class World
	{
		public readonly object Sync = new object ();
		public readonly GameData Data;
		public int TcpPort;

		public Dictionary<int, Player> Players = new Dictionary<int, Player> ();
		public Dictionary<string, Player> Accounts = new Dictionary<string, Player> ();
		public Dictionary<string, PhoneAccount> Phones = new Dictionary<string, PhoneAccount> ();
		/// <summary>phone → last code sent</summary>
		public Dictionary<string, string> PhoneCodes = new Dictionary<string, string> ();
		public List<Dictionary<string, object>> Orders = new List<Dictionary<string, object>> ();
		public List<string> Reports = new List<string> ();
		/// <summary>mid → feedback lines sent</summary>
		public Dictionary<int, List<string>> Feedback = new Dictionary<int, List<string>> ();

		public Hub Hub;

		private int _nextMid = 10001, _nextOid = 1, _nextMsg = 1;
		private readonly TextWriter _log;
		private readonly Random _random = new Random ();
		private readonly List<Timer> _timers = new List<Timer> ();
		private bool _stopped;

		public World (GameData data, TextWriter log)
		{
			Data = data;
			_log = log;
			Hub = new Hub (this);
		}

		public void Log (string line)
		{
			if (_log != null) {
				lock (_log) {
					_log.WriteLine (DateTime.Now.ToString ("HH:mm:ss.fff") + " " + line);
				}
			}
		}

		public int Random (int max)
		{
			return _random.Next (max);
		}

		/// <summary>Runs action under the lock after the given seconds, unless the server stopped.</summary>
		public void After (double seconds, Action action)
		{
			Timer timer = null;
			timer = new Timer (delegate {
				lock (Sync) {
					_timers.Remove (timer);
					timer.Dispose ();
					if (_stopped)
						return;
					try {
						action ();
					} catch (Exception e) {
						Log ("timer failed: " + e);
					}
				}
			});
			lock (Sync) {
				_timers.Add (timer);
			}
			timer.Change ((int)(seconds * 1000), Timeout.Infinite);
		}

		public void Stop ()
		{
			lock (Sync) {
				_stopped = true;
				foreach (Timer t in _timers) {
					t.Dispose ();
				}
				_timers.Clear ();
			}
		}

		// ---------------------------------------------------------------- players

		/// <summary>Finds the player of an account (login kind and puid) or makes one.</summary>
		public Player Login (string ltype, string puid, string name, int sex, string icon)
		{
			string account = ltype + ":" + puid;
			Player p;
			if (!Accounts.TryGetValue (account, out p)) {
				p = new Player ();
				p.Mid = _nextMid++;
				p.Account = account;
				p.Puid = puid;
				p.Ltype = ltype;
				p.Name = string.IsNullOrEmpty (name) ? "球友" + p.Mid : name;
				p.Sex = sex;
				p.Icon = icon ?? string.Empty;
				p.Money = p.HisMoney = Data.Int ("startMoney");
				p.Coupon = Data.Int ("startCoupon");
				p.Power = Data.Int ("powerMax");
				p.TaskGroup = Data.Groups.Count > 0 ? Data.Groups [0] : 0;
				OwnedCue cue = GiveCue (p, Data.Int ("defaultCue"));
				p.DressCue = cue.Oid;
				Players [p.Mid] = p;
				Accounts [account] = p;
				Log ("new player " + p.Mid + " " + account);
			}
			p.Mtkey = Guid.NewGuid ().ToString ("N");
			return p;
		}

		public Player Find (int mid)
		{
			Player p;
			Players.TryGetValue (mid, out p);
			return p;
		}

		public OwnedCue GiveCue (Player p, int pnid)
		{
			OwnedCue cue = new OwnedCue ();
			cue.Oid = _nextOid++;
			cue.Pnid = pnid;
			CueDef def;
			cue.Durable = Data.Cues.TryGetValue (pnid, out def) ? def.Durable : 0;
			p.Cues [cue.Oid] = cue;
			return cue;
		}

		public OwnedCue DefaultCue (Player p)
		{
			int pnid = Data.Int ("defaultCue");
			OwnedCue cue = p.Cues.Values.FirstOrDefault (c => c.Pnid == pnid);
			return cue ?? GiveCue (p, pnid);
		}

		public void AddMessage (Player to, int from, int type, string text)
		{
			FriendMsg m = new FriendMsg ();
			m.Id = _nextMsg++;
			m.FromMid = from;
			m.Type = type;
			m.Text = text;
			m.Time = Unix ();
			to.Msgs.Add (m);
		}

		public static long Unix ()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
		}

		/// <summary>Place of the player's points among all players (1 = most).</summary>
		public int PointRank (Player p)
		{
			return 1 + Players.Values.Count (o => o.Point > p.Point || (o.Point == p.Point && o.Mid < p.Mid));
		}

		/// <summary>The keys the client's PlayerData.SetData reads.</summary>
		public Dictionary<string, object> PlayerView (Player p)
		{
			Dictionary<string, object> d = new Dictionary<string, object> ();
			d ["mid"] = p.Mid;
			d ["sid"] = 1;
			d ["puid"] = p.Puid;
			d ["name"] = p.Name;
			d ["icon"] = p.Icon;
			d ["sex"] = p.Sex;
			d ["mstatus"] = 0;
			d ["money"] = p.Money;
			d ["coupon"] = p.Coupon;
			d ["exp"] = p.Exp;
			d ["wintimes"] = p.WinTimes;
			d ["losetimes"] = p.LoseTimes;
			d ["bankrupt"] = p.Bankrupt;
			d ["makeBankrupt"] = p.MakeBankrupt;
			d ["clearup"] = p.Clearup;
			d ["hisMoney"] = p.HisMoney;
			d ["hisWin"] = p.HisWin;
			d ["hisMultiple"] = p.HisMultiple;
			d ["point"] = p.Point;
			d ["pointRank"] = PointRank (p);
			Dictionary<string, object> stat = new Dictionary<string, object> ();
			for (int i = 0; i < 3; i++) {
				stat ["p" + (i + 1)] = p.MatchPlayed [i];
				stat ["w" + (i + 1)] = p.MatchWon [i];
			}
			d ["matchStat"] = stat;
			// The client reads 0 as "tutorial done".
			d ["courseFlag"] = p.CourseDone ? 0 : 1;
			d ["ctaskMedal"] = p.Medal;
			return d;
		}

		/// <summary>One cue as MyGoodsData reads it, keyed by oid.</summary>
		public static Dictionary<string, object> CueView (IEnumerable<OwnedCue> cues)
		{
			Dictionary<string, object> d = new Dictionary<string, object> ();
			foreach (OwnedCue c in cues) {
				Dictionary<string, object> one = new Dictionary<string, object> ();
				one ["id"] = c.Oid;
				one ["pnid"] = c.Pnid;
				one ["durable"] = c.Durable;
				d [c.Oid.ToString ()] = one;
			}
			return d;
		}

		/// <summary>Friend list item: mid, name, icon, sex, exp, isfriend.</summary>
		public Dictionary<string, object> FriendView (Player p, int isFriend)
		{
			Dictionary<string, object> d = new Dictionary<string, object> ();
			d ["mid"] = p.Mid;
			d ["name"] = p.Name;
			d ["icon"] = p.Icon;
			d ["sex"] = p.Sex;
			d ["exp"] = p.Exp;
			d ["isfriend"] = isFriend;
			return d;
		}
	}
}
