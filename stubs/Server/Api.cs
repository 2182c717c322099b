// Stand-in for the game's servers (not the real server): the PHP-style API. Every reply is
// {"flag":1,"time":..,"timestamp":..,"diffTime":"0","success":{..}} as HttpLoader reads it, and
// each "success" is made from the player's state and the request. Errors inside "success" use
// the codes of the client's ErrorConfig.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Server
{
	public class Req
	{
		public Player P;
		public Dictionary<string, string> Param, Top;
		public Dictionary<string, byte[]> Files;

		public string Str (string key)
		{
			string v;
			return Param.TryGetValue (key, out v) ? v : string.Empty;
		}

		public int Int (string key)
		{
			return Json.Int (Str (key));
		}
	}

	public class Api
	{
		private readonly World _world;
		private readonly GameData _data;
		private readonly Dictionary<string, Func<Req, Dictionary<string, object>>> _handlers;
		private static readonly string[] Open = { "member.login.", "boyaalogin.", "statis." };
		private int _orders;

		public string BaseUrl;

		public Api (World world)
		{
			_world = world;
			_data = world.Data;
			_handlers = new Dictionary<string, Func<Req, Dictionary<string, object>>> {
				{ "member.login.", Login },
				{ "scenes.gateway.lobby", Lobby },
				{ "member.gateway.info", r => Ok (_world.PlayerView (r.P)) },
				{ "member.gateway.getUserInfo", GetUserInfo },
				{ "member.gateway.edit", Edit },
				{ "member.gateway.updateUserIcon", UploadIcon },
				{ "member.gateway.levelup", LevelUp },
				{ "member.gateway.courseReward", CourseReward },
				{ "member.gateway.callbackMtkey", r => Ok () },
				{ "member.gateway.courseStatistic", r => Ok () },
				{ "member.gateway.newerStatistic", r => Ok () },
				{ "member.rewards.login", SignIn },
				{ "member.rewards.active", ActiveAward },
				{ "member.rank.rank", Rank },
				{ "notification.gateway.bulletin", r => Ok ("content", _data.Text ("bulletin")) },
				{ "notification.gateway.rules", r => Ok ("content", _data.Text ("rules")) },
				{ "props.action.getUserCue", UserCue },
				{ "props.action.buyCue", BuyCue },
				{ "props.action.recyclableCue", RecycleCue },
				{ "props.action.repairCue", RepairCue },
				{ "props.action.dressUp", DressUp },
				{ "task.action.taskData", r => TaskData (r.P) },
				{ "task.action.taskComplete", TaskComplete },
				{ "friend.action.getAllList", FriendLists },
				{ "friend.action.getFriendMids", r => Ok ("mids", r.P.Friends.ToList ()) },
				{ "friend.action.searchFriend", SearchFriend },
				{ "friend.action.addFriend", AddFriend },
				{ "friend.action.delFriend", DelFriend },
				{ "friend.action.addBlack", AddBlack },
				{ "friend.action.delBlack", DelBlack },
				{ "friend.action.delMsg", DelMsg },
				{ "statis.feedback.report", Report },
				{ "statis.bug.bugCount", BugCount },
				{ "singlemode.gateway.getSingle", r => Ok ("singleData", SingleView (r.P)) },
				{ "singlemode.gateway.unlockSingle", UnlockSingle },
				{ "singlemode.gateway.subSingle", SubSingle },
				{ "singlemode.gateway.offlineSingle", OfflineSingle },
				{ "singlemode.gateway.singleCount", r => Ok () },
				{ "exchange.exchange.getExchangeConfig", ExchangeConfig },
				{ "exchange.exchange.newExchange", r => Exchange (r, ExchangeItem (r.Int ("pid")), 0) },
				{ "exchange.exchange.lotteryExchange", Lottery },
				{ "pay.order.createOrder", CreateOrder },
				{ "pay.action.notice", r => Fail (10500) },
				{ "boyaalogin.gateway.sendCode", PhoneCode },
				{ "boyaalogin.gateway.register", PhoneRegister },
				{ "boyaalogin.gateway.login", PhoneLogin },
				{ "boyaalogin.gateway.retrieve", PhoneRetrieve },
			};
		}

		public string Handle (string m, string p, string cmd, string api, Dictionary<string, byte[]> files)
		{
			Req r = new Req ();
			r.Top = new Dictionary<string, string> ();
			r.Param = Json.ReadApi (api, r.Top);
			r.Files = files;
			string key = m + "." + p + "." + cmd;
			lock (_world.Sync) {
				Func<Req, Dictionary<string, object>> handler;
				if (!_handlers.TryGetValue (key, out handler))
					return Outer (2, null);
				if (!Open.Any (o => key.StartsWith (o, StringComparison.Ordinal))) {
					string mid, mtkey;
					r.Top.TryGetValue ("mid", out mid);
					r.Top.TryGetValue ("mtkey", out mtkey);
					r.P = _world.Find (Json.Int (mid));
					if (r.P == null)
						return Outer (4, null);
					// A newer login has given the account a new key.
					if (r.P.Mtkey != mtkey)
						return Outer (100, null);
				}
				return Outer (1, handler (r));
			}
		}

		private static string Outer (int flag, Dictionary<string, object> success)
		{
			DateTime now = DateTime.Now;
			Dictionary<string, object> d = new Dictionary<string, object> ();
			d ["flag"] = flag;
			d ["time"] = now.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			d ["timestamp"] = World.Unix ();
			d ["diffTime"] = "0";
			d ["success"] = success ?? new Dictionary<string, object> ();
			return Json.Write (d);
		}

		private static Dictionary<string, object> D (params object[] pairs)
		{
			Dictionary<string, object> d = new Dictionary<string, object> ();
			for (int i = 0; i + 1 < pairs.Length; i += 2) {
				d [(string)pairs [i]] = pairs [i + 1];
			}
			return d;
		}

		private static Dictionary<string, object> Ok (params object[] pairs)
		{
			Dictionary<string, object> d = D (pairs);
			d ["flag"] = 1;
			return d;
		}

		private static Dictionary<string, object> Ok (Dictionary<string, object> d)
		{
			d ["flag"] = 1;
			return d;
		}

		private static Dictionary<string, object> Fail (int code, params object[] pairs)
		{
			Dictionary<string, object> d = Ok (pairs);
			d ["flag"] = code;
			return d;
		}

		// ------------------------------------------------------------------ member

		private Dictionary<string, object> Login (Req r)
		{
			string ltype = r.Str ("ltype");
			string puid = r.Str ("puid");
			if (string.IsNullOrEmpty (puid) || string.IsNullOrEmpty (ltype))
				return Fail (2);
			if (ltype == "phone") {
				PhoneAccount acc;
				if (!_world.Phones.TryGetValue (puid, out acc))
					return Fail (10452);
				if (acc.Password != r.Str ("password") && !acc.Passed)
					return Fail (10455);
				acc.Passed = false;
			}
			Player p = _world.Login (ltype, puid, r.Str ("name"), r.Int ("sex"), r.Str ("icon"));
			Dictionary<string, object> d = Ok (_world.PlayerView (p));
			d ["mtkey"] = p.Mtkey;
			d ["isNewer"] = p.CourseDone ? 0 : 1;
			d ["cdn"] = BaseUrl;
			d ["awardNext"] = NextAward (p);
			d ["ip"] = "127.0.0.1";
			d ["port"] = _world.TcpPort;
			_world.Log ("login " + p.Mid + " " + p.Account);
			return d;
		}

		private Dictionary<string, object> Lobby (Req r)
		{
			Player p = r.P;
			Dictionary<string, object> d = Ok ();
			d ["bulletinver"] = _data.VerBulletin;
			d ["rulever"] = _data.VerRules;
			d ["payment"] = _data.VerPay;
			d ["propResourceVer"] = _data.VerCueRes;
			d ["propCueVer"] = _data.VerCue;
			d ["taskVer"] = _data.VerTasks;
			bool today = p.LastSign.Date == DateTime.Today;
			bool alive = today || p.LastSign.Date == DateTime.Today.AddDays (-1);
			d ["loginstate"] = D ("days", today ? p.SignDays : alive ? p.SignDays % _data.List ("loginconf").Count : 0, "recv", !today);
			d ["loginconf"] = _data.List ("loginconf");
			d ["games"] = _data.List ("games");
			d ["bankrupt"] = _data.List ("bankrupt");
			d ["levelCfg"] = D ("money", _data.Int ("levelUpMoney"));
			// Nothing is ever paid here, so the first-purchase offer stays open.
			d ["firstPayState"] = D ("firstFlag", 1, "rewardChips", _data.Int ("firstPayReward"));
			d ["update"] = _data.Dict ("update");
			d ["payModesFilter"] = _data.List ("payModesFilter");
			d ["adControl"] = _data.Dict ("adControl");
			return d;
		}

		private Dictionary<string, object> GetUserInfo (Req r)
		{
			Player other = _world.Find (r.Int ("gmid"));
			return other == null ? Fail (2) : Ok ("data", _world.PlayerView (other));
		}

		private Dictionary<string, object> Edit (Req r)
		{
			string name = r.Str ("name").Trim ();
			if (name.Length == 0 || name.Length > 16)
				return Fail (2);
			r.P.Name = name;
			r.P.Sex = r.Int ("sex");
			r.P.Count (10, 0);
			return Ok ();
		}

		private Dictionary<string, object> UploadIcon (Req r)
		{
			byte[] bytes;
			if (!r.Files.TryGetValue ("bytes", out bytes) || bytes.Length == 0)
				return Fail (120);
			r.P.Photo = bytes;
			r.P.Icon = BaseUrl + "icon/" + r.P.Mid + ".png?v=" + World.Unix ();
			r.P.Count (11, 0);
			return Ok ("big", r.P.Icon);
		}

		/// <summary>Bytes of icon/MID.png, or null.</summary>
		public byte[] Photo (string mid)
		{
			lock (_world.Sync) {
				Player p = _world.Find (Json.Int (mid));
				return p == null ? null : p.Photo;
			}
		}

		/// <summary>Pays the level-up award once for each game result that brought new exp.</summary>
		private Dictionary<string, object> LevelUp (Req r)
		{
			if (r.P.Exp <= r.P.ExpAtLevelAward)
				return Fail (116);
			r.P.ExpAtLevelAward = r.P.Exp;
			int money = _data.Int ("levelUpMoney");
			r.P.AddMoney (money);
			return Ok ("money", money);
		}

		private Dictionary<string, object> CourseReward (Req r)
		{
			if (r.P.CourseDone)
				return Fail (118);
			r.P.CourseDone = true;
			int money = _data.Int ("courseReward");
			r.P.AddMoney (money);
			return Ok ("money", money);
		}

		private Dictionary<string, object> SignIn (Req r)
		{
			Player p = r.P;
			if (p.LastSign.Date == DateTime.Today)
				return Fail (114);
			List<object> conf = _data.List ("loginconf");
			p.SignDays = p.LastSign.Date == DateTime.Today.AddDays (-1) ? p.SignDays % conf.Count + 1 : 1;
			p.LastSign = DateTime.Now;
			Dictionary<string, object> award = (Dictionary<string, object>)conf [p.SignDays - 1];
			int money = Json.Int (award ["money"]), coupon = Json.Int (award ["coupon"]);
			p.AddMoney (money);
			p.Coupon += coupon;
			return Ok ("days", p.SignDays, "recv", false, "money", money, "coupon", coupon);
		}

		private Dictionary<string, object> ActiveAward (Req r)
		{
			Dictionary<string, object> conf = _data.Dict ("activeAward");
			// Due from the (whole) second the client is told.
			if (DateTimeOffset.Now.ToUnixTimeSeconds () < NextAward (r.P))
				return Fail (2, "next", NextAward (r.P));
			int money = Json.Int (conf ["money"]);
			r.P.LastActiveAward = DateTime.Now;
			r.P.AddMoney (money);
			return Ok ("money", money, "next", NextAward (r.P));
		}

		/// <summary>Unix time at which the player's next online gift can be claimed.</summary>
		private long NextAward (Player p)
		{
			return new DateTimeOffset (p.LastActiveAward.AddSeconds (Json.Int (_data.Dict ("activeAward") ["seconds"]))).ToUnixTimeSeconds ();
		}

		private Dictionary<string, object> Rank (Req r)
		{
			int type = r.Int ("type") == 2 ? 2 : 1;
			int page = Math.Max (1, r.Int ("page"));
			Func<Player, int> points = type == 1 ? (Func<Player, int>)(x => x.Point) : (x => x.WeekPoint);
			List<Player> order = _world.Players.Values.OrderByDescending (points).ThenBy (x => x.Mid).ToList ();
			Dictionary<string, object> rank = new Dictionary<string, object> ();
			const int perPage = 20;
			for (int i = (page - 1) * perPage; i < Math.Min (order.Count, page * perPage); i++) {
				rank [(i + 1).ToString ()] = RankItem (order [i], i + 1, points);
			}
			int mine = order.IndexOf (r.P) + 1;
			Dictionary<string, object> user = RankItem (r.P, mine, points);
			int my = points (r.P);
			user ["diff3"] = order.Count >= 3 && mine > 3 ? points (order [2]) - my + 1 : 0;
			user ["diff100"] = order.Count >= 100 && mine > 100 ? points (order [99]) - my + 1 : 0;
			return Ok ("page", page, "type", type, "rank", rank, "userRank", user);
		}

		private static Dictionary<string, object> RankItem (Player p, int rank, Func<Player, int> points)
		{
			Dictionary<string, object> d = new Dictionary<string, object> ();
			d ["rank"] = rank;
			d ["mid"] = p.Mid;
			d ["name"] = p.Name;
			d ["icon"] = p.Icon;
			d ["point"] = points (p);
			return d;
		}

		// ------------------------------------------------------------------ cues

		private Dictionary<string, object> UserCue (Req r)
		{
			return Ok ("myProps", D ("cues", World.CueView (r.P.Cues.Values), "dressUp", DressView (r.P)));
		}

		private Dictionary<string, object> BuyCue (Req r)
		{
			Player p = r.P;
			CueDef def;
			if (!_data.Cues.TryGetValue (r.Int ("pnid"), out def))
				return Fail (11001);
			if (def.Status != 1)
				return Fail (11002);
			if (p.Level < def.MinLevel || (def.MaxLevel != 0 && p.Level > def.MaxLevel))
				return Fail (11006);
			// Cues sold for money go through createOrder and the phone side.
			if (def.Unit != 0)
				return Fail (11004);
			if (def.Repeat == 0 && p.Cues.Values.Any (c => c.Pnid == def.Pnid))
				return Fail (11007);
			if (p.Money < def.Price)
				return Fail (11003);
			p.AddMoney (-(long)def.Price);
			OwnedCue cue = _world.GiveCue (p, def.Pnid);
			p.Count (13, def.Pnid);
			return Ok ("cues", World.CueView (new[] { cue }));
		}

		private Dictionary<string, object> RecycleCue (Req r)
		{
			Player p = r.P;
			int oid = r.Int ("id");
			OwnedCue cue;
			if (!p.Cues.TryGetValue (oid, out cue))
				return Fail (11009, "id", oid);
			CueDef def = _data.Cues [cue.Pnid];
			if (def.Recyclable != 1)
				return Fail (11010);
			p.Cues.Remove (oid);
			p.AddMoney (def.RecyclePrice);
			int change = 0;
			if (p.DressCue == oid) {
				p.DressCue = _world.DefaultCue (p).Oid;
				change = 1;
			}
			return Ok ("id", oid, "recyclePrice", def.RecyclePrice, "dressUpChange", change, "dressUp", DressView (p));
		}

		private Dictionary<string, object> RepairCue (Req r)
		{
			Player p = r.P;
			int oid = r.Int ("id");
			OwnedCue cue;
			if (!p.Cues.TryGetValue (oid, out cue))
				return Fail (11009, "id", oid);
			CueDef def = _data.Cues [cue.Pnid];
			if (def.Repairable != 1)
				return Fail (11011);
			int cost = cue.Durable < def.Durable ? def.RepairCost : 0;
			if (p.Money < cost)
				return Fail (11012);
			p.AddMoney (-cost);
			cue.Durable = def.Durable;
			return Ok ("id", oid, "repairCost", cost);
		}

		private Dictionary<string, object> DressUp (Req r)
		{
			int oid = r.Int ("id");
			if (!r.P.Cues.ContainsKey (oid))
				return Fail (11009, "id", oid);
			r.P.DressCue = oid;
			return Ok ("dressUp", DressView (r.P));
		}

		private static Dictionary<string, object> DressView (Player p)
		{
			Dictionary<string, object> d = new Dictionary<string, object> ();
			d ["1"] = p.DressCue;
			return d;
		}

		// ------------------------------------------------------------------ tasks

		private Dictionary<string, object> TaskData (Player p)
		{
			p.NewDay ();
			Dictionary<string, object> d = Ok ("ctaskGroupId", p.TaskGroup, "ctaskMedal", p.Medal);
			AddTaskLists (d, p, "ctask", _data.Tasks.Where (t => t.Type == 1 && t.GroupId == p.TaskGroup), p.Claimed, false);
			AddTaskLists (d, p, "dtask", _data.Tasks.Where (t => t.Type == 2), p.DayClaimed, true);
			AddTaskLists (d, p, "title", _data.Tasks.Where (t => t.Type == 3 && t.MinLevel <= p.Level + 3), p.Claimed, false);
			return d;
		}

		/// <summary>PREFIXComplete: claimed ids; PREFIXProgress: [id, condition, amount, limitId, other] per condition.</summary>
		private static void AddTaskLists (Dictionary<string, object> d, Player p, string prefix, IEnumerable<TaskDef> tasks, HashSet<int> claimed, bool daily)
		{
			List<object> complete = new List<object> (), progress = new List<object> ();
			foreach (TaskDef t in tasks) {
				if (claimed.Contains (t.Id)) {
					complete.Add (t.Id);
					continue;
				}
				foreach (int[] c in t.Conditions) {
					progress.Add (new List<object> { t.Id, c [0], p.Amount (c [0], c [2], daily), c [2], c [3] });
				}
			}
			d [prefix + "Complete"] = complete;
			d [prefix + "Progress"] = progress;
		}

		private Dictionary<string, object> TaskComplete (Req r)
		{
			Player p = r.P;
			TaskDef t = _data.Task (r.Int ("tid"));
			if (t == null || (t.Type == 1 && t.GroupId != p.TaskGroup))
				return Fail (12001);
			bool daily = t.Type == 2;
			p.NewDay ();
			HashSet<int> claimed = daily ? p.DayClaimed : p.Claimed;
			if (claimed.Contains (t.Id))
				return Fail (12000);
			if (t.Conditions.Any (c => p.Amount (c [0], c [2], daily) < c [1]))
				return Fail (12002);
			claimed.Add (t.Id);
			int money = 0, coupon = 0;
			List<OwnedCue> cues = new List<OwnedCue> ();
			foreach (int[] a in t.Awards) {
				switch (a [0]) {
				case 1:
					money += a [1];
					break;
				case 2:
					coupon += a [1];
					break;
				case 3:
					cues.Add (_world.GiveCue (p, a [1]));
					break;
				case 4:
					p.Medal = a [1];
					break;
				}
			}
			p.AddMoney (money);
			p.Coupon += coupon;
			Dictionary<string, object> d = Ok ("tid", t.Id, "money", money, "coupon", coupon);
			if (cues.Count > 0)
				d ["cues"] = World.CueView (cues);
			int newGroup = 0;
			if (t.Type == 1 && _data.Tasks.Where (x => x.Type == 1 && x.GroupId == p.TaskGroup).All (x => p.Claimed.Contains (x.Id))) {
				int at = _data.Groups.IndexOf (p.TaskGroup);
				if (at >= 0 && at + 1 < _data.Groups.Count) {
					p.TaskGroup = _data.Groups [at + 1];
					newGroup = 1;
					Dictionary<string, object> info = new Dictionary<string, object> ();
					AddTaskLists (info, p, "ctask", _data.Tasks.Where (x => x.Type == 1 && x.GroupId == p.TaskGroup), p.Claimed, false);
					d ["ctaskinfo"] = info;
				}
			}
			d ["ctaskGroupId"] = p.TaskGroup;
			d ["ctaskMedal"] = p.Medal;
			d ["ctaskNewGroup"] = newGroup;
			return d;
		}

		// ------------------------------------------------------------------ friends

		private Dictionary<string, object> FriendLists (Req r)
		{
			Player p = r.P;
			List<object> friends = p.Friends.Select (_world.Find).Where (x => x != null).Select (x => (object)_world.FriendView (x, 1)).ToList ();
			List<object> blacks = p.Blacks.Select (_world.Find).Where (x => x != null).Select (x => (object)_world.FriendView (x, 0)).ToList ();
			List<object> msgs = new List<object> ();
			foreach (FriendMsg m in p.Msgs) {
				Player from = _world.Find (m.FromMid);
				Dictionary<string, object> one = new Dictionary<string, object> ();
				one ["id"] = m.Id;
				one ["frommid"] = m.FromMid;
				one ["name"] = from == null ? string.Empty : from.Name;
				one ["icon"] = from == null ? string.Empty : from.Icon;
				one ["ctime"] = m.Time.ToString ();
				one ["mtype"] = m.Type;
				one ["msg"] = m.Text;
				msgs.Add (one);
			}
			return Ok ("friends", friends, "blacks", blacks, "msg", msgs, "msgTag", p.Msgs.Count > 0 ? 1 : 0);
		}

		private Dictionary<string, object> SearchFriend (Req r)
		{
			string key = r.Str ("smid").Trim ();
			int mid;
			List<object> found = new List<object> ();
			foreach (Player x in _world.Players.Values) {
				if (x != r.P && ((int.TryParse (key, out mid) && x.Mid == mid) || (key.Length > 0 && x.Name == key)))
					found.Add (_world.FriendView (x, r.P.Friends.Contains (x.Mid) ? 1 : 2));
			}
			return Ok ("data", found);
		}

		private Dictionary<string, object> AddFriend (Req r)
		{
			Player other = _world.Find (r.Int ("fmid"));
			if (other == null || other == r.P)
				return Fail (2);
			if (r.P.Friends.Contains (other.Mid))
				return Fail (10400);
			r.P.Friends.Add (other.Mid);
			r.P.Blacks.Remove (other.Mid);
			if (!other.Friends.Contains (r.P.Mid) && !other.Blacks.Contains (r.P.Mid))
				_world.AddMessage (other, r.P.Mid, 1, r.P.Name + "加您为好友");
			return Ok ("data", _world.FriendView (other, 1));
		}

		private Dictionary<string, object> DelFriend (Req r)
		{
			int mid = r.Int ("fmid");
			r.P.Friends.Remove (mid);
			return Ok ("fmid", mid);
		}

		private Dictionary<string, object> AddBlack (Req r)
		{
			Player other = _world.Find (r.Int ("bmid"));
			if (other == null || other == r.P)
				return Fail (10404);
			if (r.P.Blacks.Contains (other.Mid))
				return Fail (10402);
			r.P.Blacks.Add (other.Mid);
			r.P.Friends.Remove (other.Mid);
			return Ok ("data", _world.FriendView (other, 0));
		}

		private Dictionary<string, object> DelBlack (Req r)
		{
			int mid = r.Int ("bmid");
			r.P.Blacks.Remove (mid);
			return Ok ("bmid", mid);
		}

		private Dictionary<string, object> DelMsg (Req r)
		{
			int id = r.Int ("id");
			r.P.Msgs.RemoveAll (m => m.Id == id);
			return Ok ("id", id);
		}

		// ------------------------------------------------------------------ reports

		private Dictionary<string, object> Report (Req r)
		{
			string mid;
			r.Top.TryGetValue ("mid", out mid);
			_world.Reports.Add (mid + " reports " + r.Str ("tomid") + ": " + r.Str ("content"));
			_world.Log ("report from " + mid + " on " + r.Str ("tomid"));
			return Ok ();
		}

		private Dictionary<string, object> BugCount (Req r)
		{
			string mid;
			r.Top.TryGetValue ("mid", out mid);
			_world.Log ("client error from " + mid + " (" + r.Str ("error_type") + "): " + r.Str ("desc"));
			return Ok ();
		}

		/// <summary>The feedback API: {"method":"Feedback.mGetFeedback"|"Feedback.sendFeedback",...}.</summary>
		public string Feedback (string api)
		{
			Dictionary<string, string> top = new Dictionary<string, string> ();
			Dictionary<string, string> param = Json.ReadApi (api, top);
			string method, mid;
			top.TryGetValue ("method", out method);
			top.TryGetValue ("mid", out mid);
			lock (_world.Sync) {
				List<string> list;
				if (!_world.Feedback.TryGetValue (Json.Int (mid), out list)) {
					list = new List<string> ();
					_world.Feedback [Json.Int (mid)] = list;
				}
				if (method == "Feedback.sendFeedback") {
					string words;
					param.TryGetValue ("fwords", out words);
					list.Add (words ?? string.Empty);
					return Json.Write (Ok ());
				}
				if (method == "Feedback.mGetFeedback") {
					List<object> ret = list.Select (w => (object)D ("msgtitle", w, "rptitle", string.Empty)).ToList ();
					return Json.Write (Ok ("ret", ret));
				}
				return null;
			}
		}

		// ------------------------------------------------------------------ stand-alone levels

		/// <summary>The first group is open from the start.</summary>
		private static void FirstGroup (Player p)
		{
			if (p.Singles.Count == 0)
				p.Singles [1] = "0_0_0_0_0_0_0_0_0_0";
		}

		private List<object> SingleView (Player p)
		{
			FirstGroup (p);
			List<object> list = new List<object> ();
			foreach (KeyValuePair<int, string> g in p.Singles) {
				list.Add (D ("lid", g.Key, "record", g.Value, "rlevel", 0, "rstar", 0));
			}
			return list;
		}

		/// <summary>The client's "single": Base64 of [{"lid":..,"record":"s_s_s"},..], or of {"singleData":[..]} (offline play).</summary>
		private static Dictionary<int, string> ReadSingles (string single)
		{
			Dictionary<int, string> groups = new Dictionary<int, string> ();
			try {
				string json = Encoding.UTF8.GetString (Convert.FromBase64String (single));
				using (JsonDocument doc = JsonDocument.Parse (json)) {
					JsonElement list = doc.RootElement;
					if (list.ValueKind == JsonValueKind.Object)
						list = list.GetProperty ("singleData");
					foreach (JsonElement g in list.EnumerateArray ()) {
						groups [Json.Int (Json.Plain (g.GetProperty ("lid")))] = g.GetProperty ("record").ToString ();
					}
				}
			} catch (Exception) {
			}
			return groups;
		}

		private static int Stars (string record)
		{
			return record.Split ('_').Sum (s => Json.Int (s));
		}

		/// <summary>Keeps the best stars of each level.</summary>
		private static void Merge (Player p, int lid, string record)
		{
			string old;
			if (!p.Singles.TryGetValue (lid, out old)) {
				p.Singles [lid] = record;
				return;
			}
			string[] a = old.Split ('_'), b = record.Split ('_');
			string[] best = new string[Math.Max (a.Length, b.Length)];
			for (int i = 0; i < best.Length; i++) {
				best [i] = Math.Max (i < a.Length ? Json.Int (a [i]) : 0, i < b.Length ? Json.Int (b [i]) : 0).ToString ();
			}
			p.Singles [lid] = string.Join ("_", best);
		}

		/// <summary>Opens group lid: free with enough stars, otherwise for chips; -1 when it cannot.</summary>
		private int Unlock (Player p, int lid)
		{
			if (p.Singles.ContainsKey (lid))
				return 0;
			Dictionary<string, object> rules = _data.Dict ("singleUnlock");
			object rule;
			int cost = 0;
			if (rules.TryGetValue (lid.ToString (), out rule)) {
				Dictionary<string, object> rd = (Dictionary<string, object>)rule;
				if (p.Singles.Values.Sum (Stars) < Json.Int (rd ["stars"]))
					cost = Json.Int (rd ["money"]);
			}
			if (p.Money < cost)
				return -1;
			p.AddMoney (-cost);
			p.Singles [lid] = "0_0_0_0_0_0_0_0_0_0";
			return cost;
		}

		private Dictionary<string, object> UnlockSingle (Req r)
		{
			Dictionary<int, string> groups = ReadSingles (r.Str ("single"));
			int lid = r.Int ("lid");
			FirstGroup (r.P);
			foreach (KeyValuePair<int, string> g in groups) {
				if (r.P.Singles.ContainsKey (g.Key))
					Merge (r.P, g.Key, g.Value);
			}
			int cost = Unlock (r.P, lid);
			if (cost < 0)
				return Fail (10231);
			return Ok ("money", cost, "singleData", SingleView (r.P));
		}

		private Dictionary<string, object> SubSingle (Req r)
		{
			FirstGroup (r.P);
			foreach (KeyValuePair<int, string> g in ReadSingles (r.Str ("single"))) {
				if (r.P.Singles.ContainsKey (g.Key))
					Merge (r.P, g.Key, g.Value);
			}
			return Ok ();
		}

		/// <summary>Play saved while offline: groups opened offline are opened (and paid) here. Mid 0
		/// (a phone never online) is the play of the player who logs in now.</summary>
		private Dictionary<string, object> OfflineSingle (Req r)
		{
			if (r.Int ("mid") != 0 && r.Int ("mid") != r.P.Mid)
				return Fail (2);
			FirstGroup (r.P);
			foreach (KeyValuePair<int, string> g in ReadSingles (r.Str ("single")).OrderBy (g => g.Key)) {
				if (Unlock (r.P, g.Key) >= 0)
					Merge (r.P, g.Key, g.Value);
			}
			return Ok ("money", r.P.Money);
		}

		// ------------------------------------------------------------------ exchange

		private Dictionary<string, object> ExchangeConfig (Req r)
		{
			Dictionary<string, object> conf = _data.Dict ("exchange");
			return Ok ("list", conf ["list"], "lotteryFree", conf ["lotteryFree"]);
		}

		private Dictionary<string, object> ExchangeItem (int pid)
		{
			return ((List<object>)_data.Dict ("exchange") ["list"]).Cast<Dictionary<string, object>> ().FirstOrDefault (x => Json.Int (x ["pid"]) == pid);
		}

		private Dictionary<string, object> Lottery (Req r)
		{
			List<object> list = (List<object>)_data.Dict ("exchange") ["list"];
			Dictionary<string, object> item = (Dictionary<string, object>)list [_world.Random (list.Count)];
			return Exchange (r, item, Json.Int (_data.Dict ("exchange") ["lotteryFree"]));
		}

		/// <summary>Spends tickets (the item's cost, or the draw's when given) for the item.</summary>
		private Dictionary<string, object> Exchange (Req r, Dictionary<string, object> item, int drawCost)
		{
			if (item == null)
				return Fail (10304);
			Player p = r.P;
			int cost = drawCost > 0 ? drawCost : Json.Int (item ["cost"]);
			if (p.Coupon < cost)
				return Fail (10302);
			p.Coupon -= cost;
			int type = Json.Int (item ["ptype"]);
			List<OwnedCue> cues = new List<OwnedCue> ();
			if (type == 2) {
				cues.Add (_world.GiveCue (p, Json.Int (item ["content"])));
			} else {
				p.AddMoney (Json.Int (item ["content"]));
			}
			return Ok ("type", type, "money", p.Money, "coupon", p.Coupon, "cues", World.CueView (cues));
		}

		// ------------------------------------------------------------------ payment

		/// <summary>Makes an order; paying it is the phone side's, and here it stays unpaid.</summary>
		private Dictionary<string, object> CreateOrder (Req r)
		{
			ProductDef prod;
			if (!_data.Products.TryGetValue (r.Int ("id"), out prod))
				return Fail (11001);
			int mode = r.Int ("mode");
			string order = "SO" + DateTime.Now.ToString ("yyyyMMddHHmmss") + (++_orders).ToString ("D4");
			string amount = prod.Cost.ToString ("0.00", CultureInfo.InvariantCulture);
			Dictionary<string, object> data = new Dictionary<string, object> ();
			data ["RET"] = 0;
			data ["PMODE"] = mode;
			data ["ORDER"] = order;
			data ["PAMOUNT"] = amount;
			data ["NOTIFY_URL"] = BaseUrl + "?m=pay&p=action&cmd=notify";
			data ["PNUM"] = 1;
			data ["PAYCONFID"] = prod.PayId;
			data ["tn"] = order;
			data ["amount"] = amount;
			data ["applicationID"] = string.Empty;
			data ["productDesc"] = string.IsNullOrEmpty (r.Str ("desc")) ? prod.Name : r.Str ("desc");
			data ["productName"] = string.IsNullOrEmpty (r.Str ("title")) ? prod.Name : r.Str ("title");
			data ["requestId"] = order;
			data ["sign"] = string.Empty;
			data ["userID"] = r.P.Mid.ToString ();
			Dictionary<string, object> extend = new Dictionary<string, object> ();
			extend ["appid"] = string.Empty;
			extend ["appkey"] = string.Empty;
			extend ["paycode"] = prod.PayId.ToString ();
			extend ["partner"] = string.Empty;
			extend ["seller"] = string.Empty;
			extend ["rsa_key"] = string.Empty;
			_world.Orders.Add (D ("order", order, "mid", r.P.Mid, "id", prod.PayId, "mode", mode, "paid", false));
			_world.Log ("order " + order + " for " + r.P.Mid + ": " + prod.Name + " (unpaid)");
			return Ok ("data", data, "extend", extend);
		}

		// ------------------------------------------------------------------ phone accounts

		private static bool IsPhone (string phone)
		{
			return Regex.IsMatch (phone, "^1\\d{10}$");
		}

		private Dictionary<string, object> PhoneCode (Req r)
		{
			string phone = r.Str ("phone");
			if (!IsPhone (phone))
				return Fail (10450);
			string code = (100000 + _world.Random (900000)).ToString ();
			_world.PhoneCodes [phone] = code;
			return Ok ("code", code, "phone", phone);
		}

		private bool CodeOk (string phone, string code)
		{
			string sent;
			return _world.PhoneCodes.TryGetValue (phone, out sent) && sent == code;
		}

		private Dictionary<string, object> PhoneRegister (Req r)
		{
			string phone = r.Str ("phone"), code = r.Str ("code"), password = r.Str ("password");
			if (!CodeOk (phone, code))
				return Fail (10451);
			if (_world.Phones.ContainsKey (phone))
				return Fail (10454);
			if (password.Length == 0)
				return Fail (2);
			_world.Phones [phone] = new PhoneAccount { Phone = phone, Password = password, Code = code };
			return Ok ("phone", phone, "password", password, "code", code);
		}

		private Dictionary<string, object> PhoneLogin (Req r)
		{
			PhoneAccount acc;
			if (!_world.Phones.TryGetValue (r.Str ("phone"), out acc))
				return Fail (10452);
			if (acc.Password != r.Str ("password"))
				return Fail (10455);
			acc.Passed = true;
			return Ok ("phone", acc.Phone, "ltype", "phone");
		}

		private Dictionary<string, object> PhoneRetrieve (Req r)
		{
			PhoneAccount acc;
			string phone = r.Str ("phone"), code = r.Str ("code"), password = r.Str ("password");
			if (!_world.Phones.TryGetValue (phone, out acc))
				return Fail (10452);
			if (!CodeOk (phone, code))
				return Fail (10451);
			if (password.Length == 0)
				return Fail (2);
			acc.Password = password;
			return Ok ("phone", phone, "password", password, "code", code, "ltype", "phone");
		}
	}
}
