// Stand-in for the game's servers (not the real server): one knockout match of a match place.
// Players are seated in the bracket as they come (14 sites: 8 first-round sites, 4 semi-final
// sites, 2 final sites); once two or more are in and no one else comes for a while (or the
// bracket is full) it counts down and plays the bracket down to one champion. An empty side is a
// bye. Tables of the match report turns with 297 and results with 298.
using System;
using System.Collections.Generic;
using System.Linq;
using Elvevex.Net;

namespace Server
{
	public class Entrant
	{
		public Player P;
		public Link L;
		public Profile Prof;
		public int Site;
		public bool Out;
		public int Ranking;
	}

	public class MatchHall
	{
		public const int FORMING = 0, COUNTDOWN = 1, RUNNING = 2, OVER = 3;
		private const int SITES = 14, WIN = 0, LOSE = 1, EMPTY = 2, WAITING = 5, GAVE_UP = 6;
		// First sites handed out: spread over the bracket so few players meet late.
		private static readonly int[] SeatOrder = { 0, 4, 2, 6, 1, 5, 3, 7 };

		public readonly int Id;
		public readonly PlaceDef Place;
		public int State;
		public readonly int Size, GameTime;

		private readonly World _world;
		private readonly Dictionary<int, Entrant> _entrants = new Dictionary<int, Entrant> ();
		private readonly int[] _siteMid = new int[SITES], _siteStatus = new int[SITES];
		/// <summary>Pairs (0-3 first round, 4-5 semi-finals, 6 final) with a game on or about to start.</summary>
		private readonly HashSet<int> _busy = new HashSet<int> ();
		private readonly HashSet<int> _done = new HashSet<int> ();
		private DateTime _countdownEnd;
		private int _waitGen;

		public MatchHall (World world, int id, PlaceDef place)
		{
			_world = world;
			Id = id;
			Place = place;
			Dictionary<string, object> conf = world.Data.Dict ("match");
			Size = Math.Max (2, Math.Min (8, Json.Int (conf ["players"])));
			GameTime = Json.Int (conf ["gameTime"]);
			for (int i = 0; i < SITES; i++) {
				_siteStatus [i] = EMPTY;
			}
		}

		private int Conf (string key)
		{
			return Json.Int (_world.Data.Dict ("match") [key]);
		}

		public int Count {
			get { return _entrants.Count; }
		}

		public int Alive {
			get { return _entrants.Values.Count (e => !e.Out); }
		}

		private void SendAll (Out o)
		{
			foreach (Entrant e in _entrants.Values) {
				if (e.L != null)
					e.L.Send (o);
			}
		}

		// ------------------------------------------------------------------ entering and leaving

		/// <summary>4138: a site for the player (4139), the newcomer shown to the others (4143).</summary>
		public void Enter (Link link, Profile prof)
		{
			Entrant e = new Entrant ();
			e.P = prof.P;
			e.L = link;
			e.Prof = prof;
			e.Site = SeatOrder.Take (Size).First (s => _siteMid [s] == 0);
			_entrants [e.P.Mid] = e;
			_siteMid [e.Site] = e.P.Mid;
			_siteStatus [e.Site] = WAITING;
			link.Hall = this;
			link.Send (new Out (4139).B (0).B (1).I32 (Id).B (e.Site).B (WAITING));
			Out news = new Out (4143).I32 (e.P.Mid).B (e.Site).Str (e.P.Name).Block (prof.Info ()).Block (prof.Value ());
			foreach (Entrant other in _entrants.Values) {
				if (other != e && other.L != null)
					other.L.Send (news);
			}
			_world.Log ("match " + Id + ": " + e.P.Mid + " at site " + e.Site);
			if (Count >= Size) {
				Countdown ();
			} else if (Count >= 2) {
				int gen = ++_waitGen;
				_world.After (Conf ("waitSeconds"), () => {
					if (gen == _waitGen && State == FORMING && Count >= 2)
						Countdown ();
				});
			}
		}

		/// <summary>4144/4147 or the link lost: out of the match; a game on is lost, 301 tells the result.</summary>
		public void Quit (Player p, bool tell)
		{
			Entrant e;
			if (!_entrants.TryGetValue (p.Mid, out e))
				return;
			Link link = e.L;
			if (State == FORMING || State == COUNTDOWN) {
				_entrants.Remove (p.Mid);
				_siteMid [e.Site] = 0;
				_siteStatus [e.Site] = EMPTY;
				SendUpdate (e.Site);
				if (Count < 2) {
					State = FORMING;
					_waitGen++;
				}
			} else if (State == RUNNING && !e.Out) {
				e.L = null;
				e.Out = true;
				e.Ranking = RankingAt (e.Site);
				_siteStatus [e.Site] = GAVE_UP;
				if (link != null && link.Table != null && link.Table.Hall == this) {
					Entrant rival = Opponent (e);
					link.Table.Leave (link);
					if (rival != null && rival.L != null)
						rival.L.Send (new Out (4149));
				} else {
					SendUpdate (e.Site);
					Entrant rival = Opponent (e);
					if (rival != null && rival.L != null)
						rival.L.Send (new Out (4149));
					Process ();
				}
			}
			if (tell && link != null)
				link.Send (new Out (301).I32 (p.Mid).B (e.Ranking).I32 (0).I64 (0).I64 (p.Money).I32 (0).I32 (0));
			e.L = null;
			if (link != null && link.Hall == this)
				link.Hall = null;
			if (State == OVER || e.Out)
				_entrants.Remove (p.Mid);
		}

		// ------------------------------------------------------------------ the bracket

		private static int[] PairSites (int k)
		{
			return k < 4 ? new[] { 2 * k, 2 * k + 1 } : k < 6 ? new[] { 8 + 2 * (k - 4), 9 + 2 * (k - 4) } : new[] { 12, 13 };
		}

		private static int NextSite (int k)
		{
			return k < 4 ? 8 + k : k < 6 ? 12 + (k - 4) : -1;
		}

		private static int PairOf (int site)
		{
			return site < 8 ? site / 2 : site < 12 ? 4 + (site - 8) / 2 : 6;
		}

		private static int StageOf (int k)
		{
			return k < 4 ? 0 : k < 6 ? 1 : 2;
		}

		/// <summary>1 champion, 2 runner-up, 3 semi-finalist, 4 out earlier.</summary>
		private static int RankingAt (int site)
		{
			return site >= 12 ? 2 : site >= 8 ? 3 : 4;
		}

		private Entrant Holder (int site)
		{
			Entrant e;
			if (_siteMid [site] == 0 || _siteStatus [site] != WAITING || !_entrants.TryGetValue (_siteMid [site], out e) || e.Out || e.Site != site)
				return null;
			return e;
		}

		/// <summary>The site is empty now but a game or player below it may still fill it.</summary>
		private bool Pending (int site)
		{
			if (site < 8 || Holder (site) != null || _siteMid [site] != 0)
				return false;
			int k = site < 12 ? site - 8 : 4 + (site - 12);
			if (_busy.Contains (k))
				return true;
			return PairSites (k).Any (x => Holder (x) != null || Pending (x));
		}

		private Entrant Opponent (Entrant e)
		{
			int[] pair = PairSites (PairOf (e.Site));
			int other = pair [0] == e.Site ? pair [1] : pair [0];
			Entrant o;
			return _siteMid [other] != 0 && _entrants.TryGetValue (_siteMid [other], out o) && !o.Out ? o : null;
		}

		private void Countdown ()
		{
			State = COUNTDOWN;
			_waitGen++;
			int seconds = Conf ("countdown");
			_countdownEnd = DateTime.Now.AddSeconds (seconds);
			SendAll (new Out (4141).B (seconds));
			_world.After (seconds, () => {
				if (State != COUNTDOWN)
					return;
				if (Count < 2) {
					State = FORMING;
					return;
				}
				State = RUNNING;
				foreach (Entrant e in _entrants.Values) {
					if (Place.Index < 3)
						e.P.MatchPlayed [Place.Index]++;
				}
				_world.Log ("match " + Id + " starts with " + Count);
				Process ();
			});
		}

		/// <summary>Starts the games that can start and moves players past byes, until nothing changes.</summary>
		private void Process ()
		{
			if (State != RUNNING)
				return;
			bool changed = true;
			while (changed) {
				changed = false;
				for (int k = 0; k < 7; k++) {
					if (_busy.Contains (k) || _done.Contains (k))
						continue;
					int[] sites = PairSites (k);
					Entrant a = Holder (sites [0]), b = Holder (sites [1]);
					bool pa = Pending (sites [0]), pb = Pending (sites [1]);
					if (a != null && b != null) {
						StartPair (k, a, b);
						changed = true;
					} else if (a != null && !pb) {
						Advance (k, a, sites [0]);
						changed = true;
					} else if (b != null && !pa) {
						Advance (k, b, sites [1]);
						changed = true;
					}
				}
			}
			if (State == RUNNING && Alive == 0)
				State = OVER;
		}

		/// <summary>The winner of pair k moves up a site, or is the champion after the final.</summary>
		private void Advance (int k, Entrant e, int from)
		{
			_done.Add (k);
			_siteStatus [from] = WIN;
			int next = NextSite (k);
			if (next < 0) {
				SendUpdate (from);
				Champion (e);
				return;
			}
			_siteMid [next] = e.P.Mid;
			_siteStatus [next] = WAITING;
			e.Site = next;
			SendUpdate (from, next);
		}

		private void Champion (Entrant e)
		{
			State = OVER;
			e.Ranking = 1;
			e.P.AddMoney (Place.ChipsAward);
			if (Place.Index < 3)
				e.P.MatchWon [Place.Index]++;
			if (e.L != null)
				e.L.Send (new Out (4114).I64 (e.P.Money).I32 (e.P.Level).I32 (e.P.Point).I32 (e.P.Coupon).Str ("{}"));
			SendAll (new Out (4148));
			_world.Log ("match " + Id + ": champion " + e.P.Mid);
		}

		/// <summary>Two players of pair k meet: first-round games start at once, later ones after a VS countdown (4147).</summary>
		private void StartPair (int k, Entrant a, Entrant b)
		{
			_busy.Add (k);
			int stage = StageOf (k);
			Action start = () => {
				if (a.Out || b.Out || a.L == null || b.L == null || State != RUNNING) {
					_busy.Remove (k);
					if (a.Out || a.L == null)
						Lose (a);
					if (b.Out || b.L == null)
						Lose (b);
					Process ();
					return;
				}
				Table t = _world.Hub.NewTable (Place);
				t.Hall = this;
				t.Stage = stage;
				t.SitMatch (a.L, a.Prof, 0);
				t.SitMatch (b.L, b.Prof, 1);
				foreach (Entrant[] pair in new[] { new[] { a, b }, new[] { b, a } }) {
					Out o = new Out (296).I32 (t.Id).B (stage).I32 (Place.ChipsAward).I16 (GameTime);
					pair [0].L.Send (pair [1].Prof.WriteAll (o));
				}
				_world.Log ("match " + Id + ": table " + t.Id + " " + a.P.Mid + " v " + b.P.Mid + " (stage " + stage + ")");
			};
			if (stage == 0) {
				start ();
			} else {
				int seconds = Conf ("vsSeconds");
				foreach (Entrant e in new[] { a, b }) {
					if (e.L != null)
						e.L.Send (new Out (4147).B (seconds));
				}
				_world.After (seconds, start);
			}
		}

		private void Lose (Entrant e)
		{
			if (!e.Out) {
				e.Out = true;
				e.Ranking = RankingAt (e.Site);
			}
			_siteStatus [e.Site] = e.L == null ? GAVE_UP : LOSE;
			SendUpdate (e.Site);
		}

		/// <summary>From the match table: w won. 298 to both, the bracket moves on.</summary>
		public void GameOver (Table t, int w, int clearingType, int winExp, int loseExp, int winPoint)
		{
			Entrant win = _entrants.Values.FirstOrDefault (e => e.P == t.Seats [w].P);
			Entrant lose = _entrants.Values.FirstOrDefault (e => e.P == t.Seats [1 - w].P);
			_world.Hub.Tables.Remove (t.Id);
			if (win == null || lose == null)
				return;
			int k = PairOf (win.Site);
			_busy.Remove (k);
			Lose (lose);
			long runnerUp = 0;
			if (k == 6) {
				runnerUp = Place.ChipsAward / Math.Max (1, Conf ("runnerUpShare"));
				lose.P.AddMoney (runnerUp);
			}
			Advance (k, win, win.Site);
			foreach (Seat s in t.Seats) {
				if (s != null && s.L != null && s.L.Table == t)
					s.L.Table = null;
			}
			Out o = new Out (298).B (t.Stage).I32 (win.P.Mid).I32 (Place.ChipsAward);
			foreach (Seat s in t.Seats) {
				bool won = s.P == win.P;
				Entrant e = won ? win : lose;
				o.I32 (s.P.Mid).I64 (won ? (k == 6 ? Place.ChipsAward : 0) : runnerUp).I64 (s.P.Money)
					.I32 (won ? winExp : loseExp).I32 (won ? winPoint : 0).B (won ? (k == 6 ? 1 : 0) : e.Ranking);
			}
			o.B (clearingType).B (5).Str (string.Empty);
			foreach (Seat s in t.Seats) {
				if (s != null && s.L != null)
					s.L.Send (o);
			}
			Process ();
		}

		// ------------------------------------------------------------------ views

		private void SendUpdate (params int[] sites)
		{
			Out o = new Out (4142).B (sites.Length);
			foreach (int s in sites) {
				o.B (s).I32 (_siteMid [s]).B (_siteStatus [s]).I16 (GameTime).B (7);
			}
			SendAll (o);
		}

		/// <summary>4140: award, the players (with their INFO and VALUE blocks) and the 14 sites.</summary>
		public Out Info ()
		{
			int status = State == COUNTDOWN ? Math.Max (1, (int)Math.Ceiling ((_countdownEnd - DateTime.Now).TotalSeconds)) : State == OVER ? -1 : 0;
			List<Entrant> list = _entrants.Values.Take (127).ToList ();
			Out o = new Out (4140).I32 (Place.ChipsAward).B (list.Count).B (status);
			foreach (Entrant e in list) {
				o.I32 (e.P.Mid).Str (e.P.Name).Block (e.Prof.Info ()).Block (e.Prof.Value ());
			}
			for (int i = 0; i < SITES; i++) {
				o.I32 (_siteMid [i]).B (_siteStatus [i]);
			}
			return o;
		}
	}
}
