// Stand-in for the game's servers (not the real server): one table of two seats and a plain
// 8-ball referee. Both clients simulate each shot and report it (268); once both have (or
// ReportWait seconds after the shooter), the shooter's report decides and the shot wears its cue:
// a pocketed ball of one's own keeps the turn, fouls give the rival ball in hand, the 8 ends the
// game and the chips move between the two players (278; at an earn-chip place both spend energy
// and the winner earns the place's award, 295). Match tables report to their MatchHall instead
// (297 turns, 298 results). A player whose link drops in a money game keeps the seat for Grace
// seconds and may log in to it again (258 in the reconnect form).
using System;
using System.Collections.Generic;
using System.Linq;
using Elvevex.Net;

namespace Server
{
	public class Seat
	{
		public Player P;
		public Link L;
		public Profile Prof;
		public int CueOid, Wins;
		public bool Ready, Again;
		// this game
		public int Group, Combo, MaxCombo, Fouls, ConsecFouls, Timeouts, Pocketed, MultiBall;
		public double TimeLeft;
	}

	public class Table
	{
		public const int FOUL_TIMEOUT = 1, FOUL_NO_HIT = 2, FOUL_FIRST_HIT = 4, FOUL_NO_CUSHION = 5, FOUL_CUE_BALL = 6, FOUL_EIGHT = 7;

		/// <summary>Seconds a dropped player's seat is kept.</summary>
		public static double Grace = 30;

		/// <summary>Seconds the shooter's report waits for the rival's, for a rival that reports nothing.</summary>
		public static double ReportWait = 3;

		public readonly int Id;
		public readonly PlaceDef Place;
		public bool Private;
		public MatchHall Hall;
		public int Stage;
		public Seat[] Seats = new Seat[2];
		public bool Playing;

		private readonly World _world;
		private readonly HashSet<int> _reserved = new HashSet<int> ();
		private int _turn, _breaker, _totalCue, _turnGen, _foul;
		private bool _awaitResult, _decided, _rivalDone;
		/// <summary>The shooter's 268, held until the rival has played the shot out too.</summary>
		private PacketParser _report;
		private DateTime _turnStart;
		private readonly HashSet<int> _down = new HashSet<int> ();
		/// <summary>Last 16 ball records (state i16, x f64, y f64) reported, for 282.</summary>
		private List<Tuple<short, double, double>> _balls;

		public Table (World world, int id, PlaceDef place)
		{
			_world = world;
			Id = id;
			Place = place;
		}

		public int Count {
			get { return Seats.Count (s => s != null) + _reserved.Count; }
		}

		public bool Has (int mid)
		{
			return _reserved.Contains (mid) || Seats.Any (s => s != null && s.P.Mid == mid);
		}

		public void Reserve (int mid)
		{
			_reserved.Add (mid);
		}

		public void Unreserve (int mid)
		{
			_reserved.Remove (mid);
		}

		public bool CanSeat (int mid)
		{
			if (Seats.Any (s => s != null && s.P.Mid == mid) || _reserved.Contains (mid))
				return true;
			return !Private && Count < 2;
		}

		private int HitTime {
			get { return _world.Data.HitTime; }
		}

		private Seat Rival (int seat)
		{
			return Seats [1 - seat];
		}

		private void Send (Seat s, Out o)
		{
			if (s != null && s.L != null)
				s.L.Send (o);
		}

		private void SendBoth (Func<int, Out> make)
		{
			for (int i = 0; i < 2; i++) {
				Send (Seats [i], make (i));
			}
		}

		private OwnedCue CueOf (Seat s)
		{
			OwnedCue cue;
			return s.P.Cues.TryGetValue (s.CueOid, out cue) ? cue : _world.DefaultCue (s.P);
		}

		// ------------------------------------------------------------------ seats

		/// <summary>Room login (257/306): 258 to the player, 259 to one already seated.</summary>
		public void Sit (Link link, Profile prof)
		{
			int at = Array.FindIndex (Seats, s => s != null && s.P == prof.P);
			if (at >= 0 && Seats [at].L == null && Playing) {
				Back (link, at);
				return;
			}
			if (at < 0)
				at = Array.FindIndex (Seats, s => s == null);
			Seat seat = new Seat ();
			seat.P = prof.P;
			seat.L = link;
			seat.Prof = prof;
			seat.CueOid = prof.P.DressCue;
			prof.Cue = CueOf (seat).Pnid;
			Seats [at] = seat;
			_reserved.Remove (prof.P.Mid);
			link.Table = this;
			link.Seat = at;
			Seat rival = Rival (at);
			if (rival != null)
				rival.Wins = 0;
			Out o = new Out (258).B (0).B (1).I32 (Id).I32 (Place.Ante).B (Place.Id).B (at + 1).B (rival != null ? 1 : 0);
			if (rival != null)
				rival.Prof.WriteAll (o);
			link.Send (o);
			if (rival != null)
				Send (rival, seat.Prof.WriteAll (new Out (259)));
			_world.Log ("table " + Id + ": " + prof.P.Mid + " sits at seat " + at);
		}

		/// <summary>A dropped player logs in again: 258 in the reconnect form with the game as it
		/// stands, 279 to the rival.</summary>
		private void Back (Link link, int at)
		{
			Seat me = Seats [at], rival = Rival (at);
			me.L = link;
			link.Table = this;
			link.Seat = at;
			int gone = (int)Math.Min (127, (DateTime.Now - _turnStart).TotalSeconds);
			Out o = new Out (258).B (1).B (1).I32 (Id).I32 (Place.Ante).B (Place.Id).B (Math.Min (_totalCue, 127)).B (me.Group)
				.B (me.Combo).B (me.MaxCombo).B (me.Wins).B (_turn == at ? 1 : 0).B (gone).B (at + 1).B (HitTime)
				.B (_turn == at && _foul != 0 && _foul != FOUL_EIGHT ? 1 : 0).B (rival != null ? 1 : 0);
			if (rival != null)
				rival.Prof.WriteAll (o.B (rival.Combo).B (rival.MaxCombo).B (rival.Wins));
			link.Send (o);
			Send (rival, new Out (279));
			_world.Log ("table " + Id + ": " + me.P.Mid + " is back at seat " + at);
		}

		/// <summary>Seats two players of a match directly (no room login).</summary>
		public void SitMatch (Link link, Profile prof, int at)
		{
			Seat seat = new Seat ();
			seat.P = prof.P;
			seat.L = link;
			seat.Prof = prof;
			seat.CueOid = prof.P.DressCue;
			prof.Cue = CueOf (seat).Pnid;
			Seats [at] = seat;
			link.Table = this;
			link.Seat = at;
		}

		/// <summary>A player leaves (276, change of table, link lost for good); a game in play is lost.</summary>
		public void Leave (Link link)
		{
			int at = link.Seat;
			if (link.Table != this || Seats [at] == null || Seats [at].L != link)
				return;
			link.Table = null;
			Vacate (at);
		}

		/// <summary>The link of a player in a money game is lost: the seat is kept for Grace seconds
		/// (the rival gets 261), then the game is lost as on leaving.</summary>
		public bool Drop (Link link)
		{
			int at = link.Seat;
			if (link.Table != this || Seats [at] == null || Seats [at].L != link || !Playing || Hall != null)
				return false;
			Seat me = Seats [at];
			me.L = null;
			link.Table = null;
			Send (Rival (at), new Out (261));
			_world.After (Grace, () => {
				if (Seats [at] == me && me.L == null)
					Vacate (at);
			});
			_world.Log ("table " + Id + ": " + me.P.Mid + " dropped");
			return true;
		}

		/// <summary>Whether the player's seat waits for it to come back.</summary>
		public bool Dropped (int mid)
		{
			return Seats.Any (s => s != null && s.P.Mid == mid && s.L == null);
		}

		private void Vacate (int at)
		{
			Seat me = Seats [at];
			// The one leaving is not sent the result.
			me.L = null;
			// A match game not yet begun is lost as well; its table is kept for nothing else.
			if (Playing || (Hall != null && !_decided && Rival (at) != null))
				GameOver (1 - at, 0);
			Seats [at] = null;
			Seat rival = Rival (at);
			if (rival != null) {
				rival.Wins = 0;
				if (Hall == null) {
					Send (rival, new Out (276).I32 (me.P.Mid));
					Send (rival, new Out (260));
				}
			}
			if (Count == 0)
				_world.Hub.Tables.Remove (Id);
			_world.Log ("table " + Id + ": " + me.P.Mid + " leaves");
		}

		// ------------------------------------------------------------------ commands

		public void Receive (Link link, int cmd, PacketParser p)
		{
			int at = link.Seat;
			if (Seats [at] == null || Seats [at].L != link)
				return;
			Seat me = Seats [at], rival = Rival (at);
			switch (cmd) {
			case 262:
				me.Ready = true;
				// The one who sat down second learns of the rival here, its room being up.
				if (rival != null)
					Send (me, rival.Prof.WriteAll (new Out (259)));
				TryStart ();
				break;
			case 277:
				if (!Playing) {
					me.Again = true;
					Send (rival, new Out (280));
					TryStart ();
				}
				break;
			case 264:
				Shot (at, p);
				break;
			case 268:
				// Both clients report the shot when their balls stop; the turn goes out once both
				// have (the shooter's report decides), so no client gets it while still playing it.
				if (!Playing || !_awaitResult)
					break;
				if (at != _turn)
					_rivalDone = true;
				else if (_report == null) {
					_report = p;
					int gen = _turnGen;
					_world.After (ReportWait, () => {
						if (gen == _turnGen && _report != null)
							Decide ();
					});
				}
				if (_report != null && (_rivalDone || rival == null || rival.L == null))
					Decide ();
				break;
			case 272:
				Send (rival, new Out (272).Str (p.ReadString ()));
				break;
			case 273:
				Send (rival, new Out (273).F32 (p.ReadFloat ()));
				break;
			case 274:
			case 289:
				Send (rival, new Out (cmd).F64 (p.ReadDouble ()).F64 (p.ReadDouble ()));
				break;
			case 275:
				Send (rival, new Out (275));
				break;
			case 290:
				TableInfo (at);
				break;
			case 286:
				me.Prof.ReadInfo (p);
				Send (rival, new Out (286).Block (me.Prof.Info ()));
				break;
			case 293:
				me.Prof.ReadValue (p);
				Send (rival, new Out (293).Block (me.Prof.Value ()));
				break;
			case 287:
				me.Prof.ReadEquip (p);
				me.Prof.Cue = CueOf (me).Pnid;
				Send (rival, new Out (287).Block (me.Prof.Equip ()));
				break;
			}
		}

		public void CueChanged (Link link, OwnedCue cue, bool tellRival, int backup)
		{
			Seat me = Seats [link.Seat];
			if (me == null || me.L != link)
				return;
			me.CueOid = cue.Oid;
			me.Prof.Cue = cue.Pnid;
			if (tellRival)
				Send (Rival (link.Seat), new Out (302).B (1).B (backup).I32 (cue.Oid).I32 (cue.Pnid).B (Math.Min (cue.Durable, 127)));
		}

		/// <summary>290: the table as last reported, whose turn it is and the seconds gone.</summary>
		private void TableInfo (int at)
		{
			if (!Playing || _balls == null)
				return;
			Out o = new Out (282);
			foreach (Tuple<short, double, double> b in _balls) {
				o.I16 (b.Item1).F64 (b.Item2).F64 (b.Item3);
			}
			o.B (_turn == at ? 1 : 0).B ((int)Math.Min (127, (DateTime.Now - _turnStart).TotalSeconds));
			Send (Seats [at], o);
		}

		private static List<Tuple<short, double, double>> ReadBalls (PacketParser p)
		{
			List<Tuple<short, double, double>> balls = new List<Tuple<short, double, double>> ();
			for (int i = 0; i < 16 && !p.isReadLenEnd (18); i++) {
				balls.Add (Tuple.Create (p.ReadInt16 (), p.ReadDouble (), p.ReadDouble ()));
			}
			return balls;
		}

		// ------------------------------------------------------------------ the game

		private void TryStart ()
		{
			if (!Playing && Seats.All (s => s != null && s.L != null && (s.Ready || s.Again)))
				StartGame ();
		}

		private void StartGame ()
		{
			Playing = true;
			_down.Clear ();
			_totalCue = 0;
			_balls = null;
			_awaitResult = false;
			_turn = _breaker;
			_foul = 0;
			double gameTime = Hall != null ? Hall.GameTime : 0;
			foreach (Seat s in Seats) {
				s.Ready = s.Again = false;
				s.Group = s.Combo = s.MaxCombo = s.Fouls = s.ConsecFouls = s.Timeouts = s.Pocketed = s.MultiBall = 0;
				s.TimeLeft = gameTime;
			}
			Out begin = new Out (263);
			foreach (Seat s in Seats) {
				begin.I32 (s.P.Mid).B (s.Wins);
			}
			SendBoth (i => begin);
			SendBoth (i => Place.Ptype == GameData.PTYPE_EARNCHIP
				? new Out (266).B (i == _turn ? 1 : 0).B (HitTime).I32 (Seats [i].P.Power).I32 (RestorePower (Seats [i].P))
				: new Out (266).B (i == _turn ? 1 : 0).B (HitTime));
			StartTurnClock ();
			_world.Log ("table " + Id + ": game starts, " + Seats [_turn].P.Mid + " breaks");
		}

		/// <summary>The player's energy brought up to now; the seconds to its next point.</summary>
		private int RestorePower (Player p)
		{
			return p.RestorePower (_world.Data.Int ("powerMax"), _world.Data.Int ("powerSeconds"));
		}

		private void StartTurnClock ()
		{
			int gen = ++_turnGen;
			_turnStart = DateTime.Now;
			double limit = HitTime;
			if (Hall != null)
				limit = Math.Min (limit, Math.Max (0, Seats [_turn].TimeLeft));
			// A few seconds more than the client's clock, for its animations and the link.
			_world.After (limit + 3, () => {
				if (gen == _turnGen && Playing && !_awaitResult)
					TimeOut ();
			});
		}

		private void UseTime (int at)
		{
			if (Hall != null)
				Seats [at].TimeLeft -= (DateTime.Now - _turnStart).TotalSeconds;
		}

		/// <summary>264: the shot is allowed (265) and replayed on the rival's client.</summary>
		private void Shot (int at, PacketParser p)
		{
			if (!Playing || at != _turn || _awaitResult) {
				Send (Seats [at], new Out (265).B (0).I32 (0x10f));
				return;
			}
			double[] force = new double[6];
			for (int i = 0; i < 6; i++) {
				force [i] = p.ReadDouble ();
			}
			List<Tuple<short, double, double>> balls = ReadBalls (p);
			_turnGen++;
			UseTime (at);
			_awaitResult = true;
			_report = null;
			_rivalDone = false;
			_balls = balls;
			Send (Seats [at], new Out (265).B (1));
			Out replay = new Out (264);
			foreach (double f in force) {
				replay.F64 (f);
			}
			foreach (Tuple<short, double, double> b in balls) {
				replay.I16 (b.Item1).F64 (b.Item2).F64 (b.Item3);
			}
			Send (Rival (at), replay);
		}

		private static bool InGroup (int ball, int group)
		{
			return group == 1 ? ball >= 1 && ball <= 7 : group == 2 && ball >= 9 && ball <= 15;
		}

		/// <summary>Balls of the seat's group still on the table (7 while groups are open).</summary>
		private int Left (Seat s)
		{
			if (s.Group == 0)
				return 7;
			int n = 0;
			for (int b = 1; b <= 15; b++) {
				if (InGroup (b, s.Group) && !_down.Contains (b))
					n++;
			}
			return n;
		}

		private void Decide ()
		{
			PacketParser p = _report;
			_report = null;
			Result (_turn, p);
		}

		/// <summary>268 from the shooter: the referee's call on the shot.</summary>
		private void Result (int s, PacketParser p)
		{
			int firstHit = (byte)p.ReadSByte ();
			int cushions = (byte)p.ReadSByte ();
			int n = (byte)p.ReadSByte ();
			List<int> pocketed = new List<int> ();
			for (int i = 0; i < n; i++) {
				pocketed.Add ((byte)p.ReadSByte ());
			}
			p.ReadSByte ();
			p.ReadSByte ();
			p.ReadSByte ();
			_balls = ReadBalls (p);
			_awaitResult = false;

			Seat me = Seats [s], rival = Rival (s);
			bool isBreak = _totalCue == 0;
			_totalCue++;
			bool cueBall = pocketed.Contains (0), eight = pocketed.Contains (8);
			List<int> balls = pocketed.Where (b => b >= 1 && b <= 15 && b != 8 && !_down.Contains (b)).Distinct ().ToList ();
			bool clearedBefore = me.Group != 0 && Left (me) == 0;
			bool badFirst;
			if (isBreak)
				badFirst = false;
			else if (me.Group == 0)
				badFirst = firstHit == 8;
			else if (clearedBefore)
				badFirst = firstHit != 8;
			else
				badFirst = !InGroup (firstHit, me.Group);
			int foul = cueBall ? FOUL_CUE_BALL : firstHit == 0 ? FOUL_NO_HIT : badFirst ? FOUL_FIRST_HIT
				: balls.Count == 0 && !eight && cushions == 0 ? FOUL_NO_CUSHION : 0;
			foreach (int b in balls) {
				_down.Add (b);
			}

			if (eight && !isBreak) {
				bool win = clearedBefore && foul == 0;
				GameOver (win ? s : 1 - s, win ? 0 : foul != 0 ? 2 : 1);
				return;
			}
			if (me.Group == 0 && !isBreak && foul == 0 && balls.Count > 0) {
				me.Group = balls [0] < 8 ? 1 : 2;
				rival.Group = 3 - me.Group;
				Send (me, new Out (271).B (me.Group));
				Send (rival, new Out (271).B (rival.Group));
			}
			int own = me.Group == 0 ? balls.Count : balls.Count (b => InGroup (b, me.Group));
			// The 8 down on the break is put back on its spot, and the turn passes.
			if (eight && foul == 0)
				foul = FOUL_EIGHT;
			bool keep = foul == 0 && own > 0;
			if (foul != 0 && foul != FOUL_EIGHT) {
				me.Fouls++;
				me.ConsecFouls++;
			} else {
				me.ConsecFouls = 0;
			}
			me.Pocketed += own;
			if (own >= 2)
				me.MultiBall++;
			me.Combo = keep ? me.Combo + 1 : 0;
			me.MaxCombo = Math.Max (me.MaxCombo, me.Combo);
			SendMultiples ();
			if (me.ConsecFouls >= 3) {
				GameOver (1 - s, 4);
				return;
			}
			// The shot wears the shooter's cue; the turn packet tells it the durability left.
			OwnedCue cue = CueOf (me);
			cue.Durable = Math.Max (0, cue.Durable - _world.Data.Cues [cue.Pnid].Abrasion);
			NextTurn (keep ? s : 1 - s, foul);
		}

		private void TimeOut ()
		{
			int s = _turn;
			Seat me = Seats [s];
			UseTime (s);
			me.Timeouts++;
			me.Fouls++;
			me.ConsecFouls++;
			me.Combo = 0;
			if (Hall != null && me.TimeLeft <= 0)
				GameOver (1 - s, 5);
			else if (me.Timeouts >= 5)
				GameOver (1 - s, 3);
			else if (me.ConsecFouls >= 3)
				GameOver (1 - s, 4);
			else
				NextTurn (1 - s, FOUL_TIMEOUT);
		}

		/// <summary>267 (match: 297) to both; each sees whether it shoots and its own cue's durability.</summary>
		private void NextTurn (int next, int foul)
		{
			_turn = next;
			_foul = foul;
			int combo = Seats [next].Combo;
			int total = Math.Min (_totalCue, 127);
			SendBoth (i => Hall != null
				? new Out (297).B (i == next ? 1 : 0).I16 (foul).B (total).B (combo).B (HitTime).I16 ((int)Math.Max (0, Seats [i].TimeLeft)).I32 (CueOf (Seats [i]).Durable)
				: new Out (267).B (i == next ? 1 : 0).B (foul).B (combo).B (total).B (0).B (0).I32 (CueOf (Seats [i]).Durable).I32 (HitTime));
			StartTurnClock ();
		}

		// ------------------------------------------------------------------ multiples and results

		/// <summary>Multiples of seat w as the winner: link, multi-ball, rival's balls left, rival's fouls, clear table.</summary>
		private int[] Multiples (int w)
		{
			Seat me = Seats [w], rival = Rival (w);
			int link = me.MaxCombo >= 3 ? me.MaxCombo - 2 : 0;
			int multi = me.MultiBall;
			int left = rival == null ? 0 : Left (rival) / 2;
			int fouls = rival == null ? 0 : rival.Fouls / 2;
			int clear = rival != null && rival.Pocketed == 0 && me.Pocketed > 0 ? 1 : 0;
			return new[] { link, multi, left, fouls, clear, 1 + link + multi + left + fouls + clear };
		}

		/// <summary>283: the live multiples of both players.</summary>
		private void SendMultiples ()
		{
			Out o = new Out (283);
			for (int i = 0; i < 2; i++) {
				Seat me = Seats [i], rival = Seats [1 - i];
				int[] m = Multiples (i);
				o.I32 (me.P.Mid).B (me.MaxCombo).I32 (m [0]).B (me.MultiBall).I32 (m [1]).B (Left (rival)).I32 (m [2])
					.B (rival.Fouls).I32 (m [3]).B (me.Pocketed).I32 (0).B (0).I32 (0).I32 (m [5]);
			}
			SendBoth (i => o);
		}

		/// <summary>295 for an earn-chip place: each player spends the place's energy, the winner earns its award.</summary>
		private void PowerOver (int w, int clearingType, int winExp, int loseExp)
		{
			Seats [w].P.AddMoney (Place.ChipsAward);
			Out o = new Out (295).I32 (Seats [w].P.Mid);
			for (int i = 0; i < 2; i++) {
				Player p = Seats [i].P;
				RestorePower (p);
				int spent = Math.Min (p.Power, Place.Energy);
				p.Power -= spent;
				o.I32 (p.Mid).I64 (i == w ? Place.ChipsAward : 0).I64 (p.Money).I32 (i == w ? winExp : loseExp)
					.I32 (-spent).I32 (p.Power).I32 (RestorePower (p));
			}
			o.B (clearingType).I32 (Place.ChipsAward).B (20).B (0).Str (string.Empty);
			SendBoth (i => o);
		}

		/// <summary>Ends the game: w won; clearingType 0 normal, 1/2 the 8 lost, 3 timeouts, 4 fouls, 5 time up.</summary>
		private void GameOver (int w, int clearingType)
		{
			Playing = false;
			_decided = true;
			_awaitResult = false;
			_turnGen++;
			int l = 1 - w;
			Seat win = Seats [w], lose = Seats [l];
			_breaker = l;
			win.Wins++;
			foreach (Seat s in Seats) {
				s.P.Count (1, Place.Id);
			}
			win.P.Count (2, Place.Id);
			win.P.AddWin (true);
			lose.P.AddWin (false);
			int winExp = _world.Data.Int ("winExp"), loseExp = _world.Data.Int ("loseExp"), winPoint = _world.Data.Int ("winPoint");
			win.P.Exp += winExp;
			lose.P.Exp += loseExp;
			win.P.Point += winPoint;
			win.P.WeekPoint += winPoint;
			_world.Log ("table " + Id + ": " + win.P.Mid + " beats " + lose.P.Mid + " (" + clearingType + ")");
			if (Hall != null) {
				Hall.GameOver (this, w, clearingType, winExp, loseExp, winPoint);
				return;
			}
			if (Place.Ptype == GameData.PTYPE_EARNCHIP) {
				PowerOver (w, clearingType, winExp, loseExp);
				return;
			}
			int[] m = Multiples (w);
			long amount = Math.Min ((long)Place.Ante * m [5], Math.Min (lose.P.Money, win.P.Money));
			win.P.AddMoney (amount);
			lose.P.AddMoney (-amount);
			win.P.HisWin = (int)Math.Max (win.P.HisWin, amount);
			win.P.HisMultiple = Math.Max (win.P.HisMultiple, m [5]);
			if (lose.P.Money == 0) {
				lose.P.Bankrupt++;
				win.P.MakeBankrupt++;
			}
			if (m [4] > 0)
				win.P.Clearup++;
			Out o = new Out (278).I32 (win.P.Mid);
			for (int i = 0; i < 2; i++) {
				Seat s = Seats [i];
				bool won = i == w;
				int games = s.P.WinTimes + s.P.LoseTimes;
				o.I32 (s.P.Mid).I64 (won ? amount : -amount).I64 (s.P.Money).I32 (won ? winPoint : 0).I32 (s.P.Point)
					.I32 (0).I32 (_world.PointRank (s.P)).I32 (won ? winExp : loseExp).I32 (Left (s)).I32 (s.Fouls)
					.B (s.Pocketed).I32 (s.MaxCombo).I32 (s.MultiBall).I16 (won ? winPoint : 0)
					.I16 (games == 0 ? 0 : s.P.WinTimes * 100 / games);
			}
			o.B (clearingType).I32 (0).I32 (Place.Ante).I32 (0).B (0).I32 (0).I32 (m [4]).I32 (m [0]).I32 (m [1])
				.I32 (m [2]).I32 (m [3]).I32 (0).I32 (m [5]).I16 (0).I64 (0).B (20).B (m [4] > 0 ? 3 : 0).Str (string.Empty);
			SendBoth (i => o);
			// The win goes round the hall's marquee (4121 type 1: mid, name, place, level, chip type, chips).
			Out notice = new Out (4121).B (1).I32 (win.P.Mid).Str (win.P.Name).B (Place.Id).B (0).I32 (0).I64 (amount);
			foreach (Link link in _world.Hub.Links.ToList ())
				link.Send (notice);
		}
	}
}
