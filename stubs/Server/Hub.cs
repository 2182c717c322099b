// Stand-in for the game's servers (not the real server): the hall side of the TCP protocol.
// It routes each command of a link: hall login, online counts, public chat, friend status,
// challenges, table allotment and room login; table and match commands go to Table and
// MatchHall. All of it runs under World.Sync.
using System;
using System.Collections.Generic;
using System.Linq;
using Elvevex.Net;

namespace Server
{
	public class Hub
	{
		public const int ERR_MORE_CHIP = 0x103, ERR_NO_USERINFO = 0x105, ERR_SERVER = 0x108, ERR_MTKEY = 0x109;

		private readonly World _world;
		public Dictionary<int, Table> Tables = new Dictionary<int, Table> ();
		public List<MatchHall> Halls = new List<MatchHall> ();
		private int _nextTable = 1001, _nextHall = 1;

		public Hub (World world)
		{
			_world = world;
		}

		public IEnumerable<Link> Links {
			get { return _world.Players.Values.Where (p => p.Link != null).Select (p => p.Link); }
		}

		public void Receive (Link link, PacketParser p)
		{
			int cmd = p.Cmd;
			if (cmd == 4097) {
				link.Send (new Out (4097));
				return;
			}
			if (cmd == 4098) {
				HallLogin (link, p);
				return;
			}
			if (link.Player == null)
				return;
			Table t = link.Table;
			switch (cmd) {
			case 4099:
				link.Send (new Out (4100).B (0).I32 (ERR_SERVER));
				break;
			case 4101:
				link.Send (new Out (4102).I16 (0));
				break;
			case 4104:
				link.Send (new Out (4104).B (0).I32 (ERR_SERVER));
				break;
			case 4103:
				Allot (link, p);
				break;
			case 4128:
				Redistribute (link, p);
				break;
			case 4112:
				SendOnline (link);
				break;
			case 4115:
				Chat (link, p);
				break;
			case 4150:
				link.ChatOn = p.ReadSByte () != 0;
				break;
			case 4151:
				FriendStatus (link, p);
				break;
			case 4153:
				ChallengeCheck (link, p);
				break;
			case 4161:
				Invite (link, p);
				break;
			case 4162:
				InviteAnswer (link, p);
				break;
			case 257:
				RoomLogin (link, p, false);
				break;
			case 306:
				RoomLogin (link, p, true);
				break;
			case 276:
				Leave (link);
				break;
			case 302:
				ChangeCue (link, p);
				break;
			case 304:
				Repair (link, p);
				break;
			case 269:
				link.Send (new Out (270).B (0).B (0));
				break;
			case 4138:
				MatchEnter (link, p);
				break;
			case 4144:
			case 4147:
				if (link.Hall != null)
					link.Hall.Quit (link.Player, cmd == 4144);
				break;
			case 4145:
				if (link.Hall != null)
					link.Send (link.Hall.Info ());
				break;
			default:
				if (t != null)
					t.Receive (link, cmd, p);
				break;
			}
		}

		public void Closed (Link link)
		{
			Player p = link.Player;
			if (p == null)
				return;
			if (link.Hall != null)
				link.Hall.Quit (p, false);
			if (link.Table == null || !link.Table.Drop (link))
				Leave (link);
			if (p.Link == link)
				p.Link = null;
			link.Player = null;
		}

		// ------------------------------------------------------------------ hall

		private void HallLogin (Link link, PacketParser p)
		{
			int mid = p.ReadInt32 ();
			p.ReadSByte ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			int level = p.ReadInt32 ();
			Player player = _world.Find (mid);
			if (player == null) {
				link.Send (new Out (4109).B (0).I32 (ERR_NO_USERINFO));
				return;
			}
			if (player.Link != null && player.Link != link) {
				// The same account on another link: that one is told and let go.
				Link old = player.Link;
				old.Send (new Out (4110).I32 (260));
				Closed (old);
				old.Close ();
			}
			player.Link = link;
			link.Player = player;
			player.Level = Math.Max (1, level);
			List<PlaceDef> places = _world.Data.Places;
			Out o = new Out (4109).B (1);
			// A seat kept for the player since its link dropped is reported, to be logged into again.
			Table held = link.Table ?? Tables.Values.FirstOrDefault (t => t.Dropped (mid));
			o.I32 (held != null ? held.Id : 0).B (held != null ? held.Place.Id : 0);
			o.I32 (link.Hall != null ? link.Hall.Id : 0).B (0).B (places.Count);
			foreach (PlaceDef place in places) {
				o.B (place.Id).I32 (Online (place)).I32 (place.Ante);
			}
			link.Send (o);
			_world.Log ("hall login " + mid + " on link " + link.Id);
		}

		/// <summary>Players at the place's tables or in its match halls.</summary>
		private int Online (PlaceDef place)
		{
			int n = Tables.Values.Where (t => t.Place == place).Sum (t => t.Count);
			n += Halls.Where (h => h.Place == place && h.State < MatchHall.OVER).Sum (h => h.Alive);
			return n;
		}

		private void SendOnline (Link link)
		{
			List<PlaceDef> places = _world.Data.Places;
			Out o = new Out (4113);
			List<PlaceDef> money = places.Where (x => x.Ptype == GameData.PTYPE_MONEY || x.Ptype == GameData.PTYPE_EARNCHIP).ToList ();
			o.B (money.Count);
			foreach (PlaceDef x in money) {
				o.B (x.Id).I32 (Online (x)).I32 (x.Max);
			}
			foreach (int ptype in new[] { GameData.PTYPE_CHALLENGE, GameData.PTYPE_MATCH }) {
				List<PlaceDef> list = places.Where (x => x.Ptype == ptype).ToList ();
				o.B (list.Count);
				foreach (PlaceDef x in list) {
					o.B (x.Id).I32 (Online (x));
				}
			}
			link.Send (o);
		}

		private void Chat (Link link, PacketParser p)
		{
			p.ReadInt32 ();
			p.ReadString ();
			int userType = p.ReadSByte ();
			int msgType = p.ReadSByte ();
			string msg = p.ReadString ();
			if (msg.Trim ().Length == 0)
				return;
			Player from = link.Player;
			foreach (Link l in Links.ToList ()) {
				if (l.ChatOn && !l.Player.Blacks.Contains (from.Mid))
					l.Send (new Out (4115).I32 (from.Mid).Str (from.Name).B (userType).B (msgType).Str (msg));
			}
		}

		/// <summary>Where a player is: 1 offline, 2 hall, 3 waiting at a table, 4 playing, 5 in a match.</summary>
		private int Where (Player p)
		{
			if (p == null || p.Link == null)
				return 1;
			if (p.Link.Hall != null && p.Link.Hall.State < MatchHall.OVER)
				return 5;
			if (p.Link.Table != null)
				return p.Link.Table.Playing ? 4 : 3;
			return 2;
		}

		private void FriendStatus (Link link, PacketParser p)
		{
			int n = (byte)p.ReadSByte ();
			List<int> mids = new List<int> ();
			for (int i = 0; i < n; i++) {
				mids.Add (p.ReadInt32 ());
			}
			Out o = new Out (4152).B (Math.Min (mids.Count, 127));
			foreach (int mid in mids.Take (127)) {
				Player f = _world.Find (mid);
				int where = Where (f);
				int spec = where == 5 ? f.Link.Hall.Place.Id : where >= 3 ? f.Link.Table.Place.Id : 0;
				o.I32 (mid).B (where).B (spec);
			}
			link.Send (o);
		}

		// ------------------------------------------------------------------ challenges

		private void ChallengeCheck (Link link, PacketParser p)
		{
			int mid = p.ReadInt32 ();
			string name = p.ReadString ();
			Player rival = _world.Find (mid);
			int where = rival == link.Player ? 2 : Where (rival);
			Out o = new Out (4160).I32 (mid).Str (rival != null ? rival.Name : name);
			if (where == 2 && rival != link.Player) {
				o.B (1).I64 (rival.Money);
			} else {
				o.B (0).B (rival == link.Player ? 2 : where);
			}
			link.Send (o);
		}

		private void Invite (Link link, PacketParser p)
		{
			int selfMid = p.ReadInt32 ();
			p.ReadString ();
			int rivalMid = p.ReadInt32 ();
			string rivalName = p.ReadString ();
			int place = p.ReadInt32 ();
			Player self = link.Player, rival = _world.Find (rivalMid);
			int where = Where (rival);
			int refuse = where == 1 ? 771 : where == 5 ? 770 : where == 4 ? 769 : 0;
			if (rival != null && rival.Blacks.Contains (self.Mid))
				refuse = 768;
			if (refuse != 0) {
				link.Send (new Out (4162).I32 (self.Mid).I32 (rivalMid).Str (rival != null ? rival.Name : rivalName).I32 (place).B (0).I32 (refuse));
				return;
			}
			rival.Link.Send (new Out (4161).I32 (self.Mid).Str (self.Name).I32 (rival.Mid).Str (rival.Name).I32 (place));
		}

		private void InviteAnswer (Link link, PacketParser p)
		{
			int senderMid = p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadString ();
			int placeRaw = p.ReadInt32 ();
			bool agree = p.ReadSByte () == 1;
			int reason = agree || p.isReadLenEnd (4) ? 0 : p.ReadInt32 ();
			Player self = link.Player, sender = _world.Find (senderMid);
			if (sender == null || sender.Link == null)
				return;
			Out answer = new Out (4162).I32 (senderMid).I32 (self.Mid).Str (self.Name).I32 (placeRaw).B (agree ? 1 : 0);
			if (!agree) {
				sender.Link.Send (answer.I32 (reason));
				return;
			}
			PlaceDef place = _world.Data.Place (placeRaw + 30);
			if (place == null || Where (sender) >= 4) {
				sender.Link.Send (new Out (4162).I32 (senderMid).I32 (self.Mid).Str (self.Name).I32 (placeRaw).B (0).I32 (769));
				return;
			}
			sender.Link.Send (answer);
			Leave (sender.Link);
			Leave (link);
			Table t = NewTable (place);
			t.Private = true;
			t.Reserve (sender.Mid);
			t.Reserve (self.Mid);
			foreach (Link l in new[] { sender.Link, link }) {
				l.Send (new Out (4164).B (1).I32 (t.Id).I32 (placeRaw));
			}
		}

		// ------------------------------------------------------------------ tables

		public Table NewTable (PlaceDef place)
		{
			Table t = new Table (_world, _nextTable++, place);
			Tables [t.Id] = t;
			return t;
		}

		private void Allot (Link link, PacketParser p)
		{
			int placeId = (byte)p.ReadSByte ();
			AllotAt (link, placeId, 0, 0);
		}

		private void Redistribute (Link link, PacketParser p)
		{
			int placeId = (byte)p.ReadSByte ();
			int oldTable = p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt64 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			int enemy = p.isReadLenEnd (4) ? 0 : p.ReadInt32 ();
			AllotAt (link, placeId, oldTable, enemy);
		}

		/// <summary>Seats the player at a table of the place where one player waits, else at a new one.</summary>
		private void AllotAt (Link link, int placeId, int notTable, int notRival)
		{
			Player me = link.Player;
			PlaceDef place = _world.Data.Place (placeId);
			Leave (link);
			if (place == null || place.Ptype == GameData.PTYPE_MATCH || !InRange (me, place)) {
				link.Send (new Out (4107).B (0).I32 (ERR_MORE_CHIP));
				return;
			}
			Table t = Tables.Values.Where (x => x.Place == place && !x.Private && x.Hall == null && x.Id != notTable
			          && x.Count == 1 && !x.Has (me.Mid) && !x.Has (notRival) && !x.Playing)
				.OrderBy (x => x.Id).FirstOrDefault () ?? NewTable (place);
			t.Reserve (me.Mid);
			link.Send (new Out (4107).B (1).I32 (t.Id));
			_world.Log ("allot " + me.Mid + " to table " + t.Id + " (place " + place.Id + ")");
		}

		public static bool InRange (Player p, PlaceDef place)
		{
			return p.Money >= place.Min && (place.Max == 0 || p.Money <= place.Max || place.Ptype == GameData.PTYPE_CHALLENGE)
				&& p.Level >= place.MinLevel && (place.MaxLevel == 0 || p.Level <= place.MaxLevel)
				&& (place.Ptype != GameData.PTYPE_EARNCHIP || p.Power >= place.Energy);
		}

		private void RoomLogin (Link link, PacketParser p, bool priv)
		{
			p.ReadInt32 ();
			int tableId = p.ReadInt32 ();
			if (priv)
				p.ReadInt32 ();
			p.ReadSByte ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			if (!priv)
				p.ReadInt32 ();
			p.ReadInt32 ();
			string mtkey = p.ReadString ();
			p.ReadString ();
			Player me = link.Player;
			Profile prof = new Profile (me);
			prof.ReadAll (p);
			Table t;
			Tables.TryGetValue (tableId, out t);
			int err = 0;
			if (mtkey != me.Mtkey)
				err = ERR_MTKEY;
			else if (t == null || t.Hall != null || !t.CanSeat (me.Mid))
				err = ERR_SERVER;
			else if (!t.Private && !InRange (me, t.Place))
				err = ERR_MORE_CHIP;
			if (err != 0) {
				link.Send (new Out (258).B (0).B (0).I32 (err).I64 (t != null ? t.Place.Min : 0));
				return;
			}
			if (link.Table != null && link.Table != t)
				Leave (link);
			t.Sit (link, prof);
		}

		public void Leave (Link link)
		{
			Player me = link.Player;
			if (link.Table != null)
				link.Table.Leave (link);
			foreach (Table t in Tables.Values.Where (x => x.Has (me.Mid) && x.Hall == null).ToList ()) {
				t.Unreserve (me.Mid);
			}
			foreach (Table t in Tables.Values.Where (x => x.Count == 0).ToList ()) {
				Tables.Remove (t.Id);
			}
		}

		private void ChangeCue (Link link, PacketParser p)
		{
			int toRival = p.ReadSByte ();
			int backup = p.ReadSByte ();
			int oid = p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadSByte ();
			Player me = link.Player;
			OwnedCue cue;
			if (!me.Cues.TryGetValue (oid, out cue)) {
				link.Send (new Out (303).B (0).I32 (11015));
				return;
			}
			if (backup == 1)
				me.DressCue = oid;
			link.Send (new Out (303).B (1).I32 (oid).I32 (cue.Pnid).I32 (cue.Durable));
			if (link.Table != null)
				link.Table.CueChanged (link, cue, toRival == 1, backup);
		}

		private void Repair (Link link, PacketParser p)
		{
			int oid = p.ReadInt32 ();
			Player me = link.Player;
			OwnedCue cue;
			if (!me.Cues.TryGetValue (oid, out cue)) {
				link.Send (new Out (305).B (0).I32 (11009));
				return;
			}
			CueDef def = _world.Data.Cues [cue.Pnid];
			int cost = cue.Durable < def.Durable ? def.RepairCost : 0;
			if (def.Repairable != 1) {
				link.Send (new Out (305).B (0).I32 (11011));
			} else if (me.Money < cost) {
				link.Send (new Out (305).B (0).I32 (11012));
			} else {
				me.AddMoney (-cost);
				cue.Durable = def.Durable;
				link.Send (new Out (305).B (1).I32 (oid).I32 (0).I32 (cue.Durable).I32 (cost).I64 (me.Money));
			}
		}

		// ------------------------------------------------------------------ match places

		private void MatchEnter (Link link, PacketParser p)
		{
			int placeId = (byte)p.ReadSByte ();
			p.ReadSByte ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			p.ReadInt32 ();
			string mtkey = p.ReadString ();
			p.ReadString ();
			Player me = link.Player;
			Profile prof = new Profile (me);
			prof.ReadAll (p);
			PlaceDef place = _world.Data.Place (placeId);
			int err = mtkey != me.Mtkey ? ERR_MTKEY : place == null || place.Ptype != GameData.PTYPE_MATCH ? ERR_SERVER
				: !InRange (me, place) ? ERR_MORE_CHIP : 0;
			if (err != 0) {
				link.Send (new Out (4139).B (0).B (0).I32 (err).I64 (place != null ? place.Min : 0));
				return;
			}
			Leave (link);
			if (link.Hall != null)
				link.Hall.Quit (me, false);
			MatchHall hall = Halls.FirstOrDefault (h => h.Place == place && h.State == MatchHall.FORMING && h.Count < h.Size);
			if (hall == null) {
				hall = new MatchHall (_world, _nextHall++, place);
				Halls.Add (hall);
			}
			Halls.RemoveAll (h => h.State == MatchHall.OVER && h.Count == 0);
			hall.Enter (link, prof);
		}
	}
}
