// Stand-in for the game's servers (not the real server): the three profile blocks of the room
// protocol (INFO, VALUE, EQUIP). They are read in the form the client sends (EQUIP's cue count
// as i16, then the device byte) and written in the form the client reads (the count as one byte,
// no device). Chips, exp, points and results come from the server's own record of the player.
using System;
using Elvevex.Net;

namespace Server
{
	public class Profile
	{
		public Player P;
		// INFO (client's own)
		public string Sitemid = string.Empty, Homepage = string.Empty;
		public int Vip;
		// VALUE (client's own)
		public int Level = 1, Skin, Avatar, Rate;
		// EQUIP
		public int Cue, Ornament, TableBg, TableFigure, TableEdge;
		public int[] CueList = new int[0];

		public Profile (Player p)
		{
			P = p;
			Sitemid = p.Puid;
			Level = p.Level;
		}

		private static PacketParser Sub (PacketParser p)
		{
			int len = p.ReadInt32 ();
			PacketParser q = new PacketParser ();
			q.ParseOnlyBody (len > 0 ? p.ReadBinary (len) : new byte[0]);
			return q;
		}

		/// <summary>A block is read on its own bytes, so a short one leaves the rest of the packet in step.</summary>
		private static void Safely (Action read)
		{
			try {
				read ();
			} catch (IndexOutOfRangeException) {
			} catch (ArgumentException) {
			}
		}

		/// <summary>Reads the three blocks that follow in the packet.</summary>
		public void ReadAll (PacketParser p)
		{
			ReadInfo (p);
			ReadValue (p);
			ReadEquip (p);
		}

		public void ReadInfo (PacketParser p)
		{
			PacketParser q = Sub (p);
			Safely (() => ReadInfo2 (q));
		}

		private void ReadInfo2 (PacketParser q)
		{
			q.ReadInt32 ();
			Sitemid = q.ReadString ();
			q.ReadString ();
			q.ReadString ();
			Homepage = q.ReadString ();
			q.ReadSByte ();
			Vip = q.ReadSByte ();
		}

		public void ReadValue (PacketParser p)
		{
			PacketParser q = Sub (p);
			Safely (() => ReadValue2 (q));
		}

		private void ReadValue2 (PacketParser q)
		{
			Level = (byte)q.ReadSByte ();
			P.Level = Math.Max (1, Level);
			q.ReadInt32 ();
			q.ReadInt32 ();
			q.ReadInt64 ();
			q.ReadInt32 ();
			Skin = q.ReadInt16 ();
			Avatar = q.ReadInt16 ();
			Rate = q.ReadInt32 ();
		}

		public void ReadEquip (PacketParser p)
		{
			PacketParser q = Sub (p);
			Safely (() => ReadEquip2 (q));
		}

		private void ReadEquip2 (PacketParser q)
		{
			Cue = q.ReadInt32 ();
			Ornament = q.ReadInt32 ();
			TableBg = q.ReadInt32 ();
			TableFigure = q.ReadInt32 ();
			TableEdge = q.ReadInt32 ();
			int n = q.isReadLenEnd (2) ? 0 : q.ReadInt16 ();
			CueList = new int[Math.Max (0, n)];
			for (int i = 0; i < CueList.Length && !q.isReadLenEnd (4); i++) {
				CueList [i] = q.ReadInt32 ();
			}
		}

		public Out Info ()
		{
			return new Out (0).I32 (P.Mid).Str (Sitemid).Str (P.Name).Str (P.Icon).Str (Homepage).B (P.Sex).B (Vip);
		}

		public Out Value ()
		{
			return new Out (0).B (Level).I32 (P.Exp).I32 (P.Point).I64 (P.Money).I32 (P.Coupon)
				.I16 (Skin).I16 (Avatar).I32 (Rate).I32 (P.WinTimes).I32 (P.LoseTimes)
				.I32 (P.Clearup).I32 (P.Bankrupt).I32 (P.MakeBankrupt).I32 (P.Medal);
		}

		public Out Equip ()
		{
			Out o = new Out (0).I32 (Cue).I32 (Ornament).I32 (TableBg).I32 (TableFigure).I32 (TableEdge);
			int n = Math.Min (CueList.Length, 127);
			o.B (n);
			for (int i = 0; i < n; i++) {
				o.I32 (CueList [i]);
			}
			return o;
		}

		/// <summary>INFO, VALUE and EQUIP blocks one after another.</summary>
		public Out WriteAll (Out o)
		{
			return o.Block (Info ()).Block (Value ()).Block (Equip ());
		}
	}
}
