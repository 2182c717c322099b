// Stand-in for the game's servers (not the real server): the data files under data/ (cue.xml,
// pay.xml, tasks.xml, the two .atlas lists and lobby.json), read once at start. The bundles are
// built from the same files the rules read, so client and server agree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

namespace Server
{
	public class CueDef
	{
		public int Pnid, Unit, Status, Durable, Abrasion, Repairable, RepairCost, Recyclable, RecyclePrice, Repeat, MinLevel, MaxLevel;
		public float Price;
		public string Name;
	}

	public class TaskDef
	{
		public int Id, Type, GroupId, MinLevel;
		/// <summary>[condition, target, limitId, other]</summary>
		public List<int[]> Conditions = new List<int[]> ();
		/// <summary>[award, amount]</summary>
		public List<int[]> Awards = new List<int[]> ();
	}

	public class PlaceDef
	{
		public int Id, Ptype, Ante, Min, Max, MinLevel, MaxLevel, ChipsAward, Energy;
		public string Name;
		/// <summary>Position among the places of its type (matchStat p1..p3 use it).</summary>
		public int Index;
	}

	public class ProductDef
	{
		public int PayId;
		public string Name;
		public float Cost;
	}

	public class GameData
	{
		public const int PTYPE_MONEY = 2, PTYPE_MATCH = 3, PTYPE_EARNCHIP = 4, PTYPE_CHALLENGE = 5;

		public string PayXml, CueXml, TasksXml, CueSpriteAtlas, CueIconAtlas;
		public int VerPay, VerCue, VerCueRes, VerTasks, VerBulletin, VerRules;
		public Dictionary<int, CueDef> Cues = new Dictionary<int, CueDef> ();
		public List<TaskDef> Tasks = new List<TaskDef> ();
		public List<int> Groups = new List<int> ();
		public List<PlaceDef> Places = new List<PlaceDef> ();
		/// <summary>pay-centre product id → product</summary>
		public Dictionary<int, ProductDef> Products = new Dictionary<int, ProductDef> ();
		/// <summary>lobby.json as plain objects (dictionaries, lists, numbers, strings)</summary>
		public Dictionary<string, object> Lobby;
		public int HitTime;

		public static GameData Load (string dir)
		{
			GameData d = new GameData ();
			d.PayXml = File.ReadAllText (Path.Combine (dir, "pay.xml"));
			d.CueXml = File.ReadAllText (Path.Combine (dir, "cue.xml"));
			d.TasksXml = File.ReadAllText (Path.Combine (dir, "tasks.xml"));
			d.CueSpriteAtlas = File.ReadAllText (Path.Combine (dir, "CueSprite.atlas"));
			d.CueIconAtlas = File.ReadAllText (Path.Combine (dir, "CueIcon.atlas"));
			JsonDocumentOptions jo = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (Path.Combine (dir, "lobby.json")), jo)) {
				d.Lobby = (Dictionary<string, object>)Json.Plain (doc.RootElement);
			}
			d.VerPay = Version (d.PayXml);
			d.VerCue = Version (d.CueXml);
			d.VerCueRes = Version (d.CueSpriteAtlas + d.CueIconAtlas);
			d.VerTasks = Version (d.TasksXml);
			d.VerBulletin = Version (d.Text ("bulletin"));
			d.VerRules = Version (d.Text ("rules"));
			d.HitTime = d.Int ("hitTime");

			XElement cues = XElement.Parse (d.CueXml);
			foreach (XElement c in cues.Element ("cues").Elements ("cue")) {
				CueDef cue = new CueDef ();
				cue.Pnid = A (c, "pnid");
				cue.Name = (string)c.Attribute ("name");
				cue.Price = float.Parse ((string)c.Attribute ("price"), CultureInfo.InvariantCulture);
				cue.Unit = A (c, "unit");
				cue.Status = A (c, "status");
				cue.Durable = A (c, "durable");
				cue.Abrasion = A (c, "abrasion");
				cue.Repairable = A (c, "repairable");
				cue.RepairCost = A (c, "repairable_cost");
				cue.Recyclable = A (c, "recyclable");
				cue.RecyclePrice = A (c, "recyclable_price");
				cue.Repeat = A (c, "repeat");
				cue.MinLevel = A (c, "min_level");
				cue.MaxLevel = A (c, "max_level");
				d.Cues [cue.Pnid] = cue;
			}
			foreach (XElement p in cues.Element ("payments").Elements ("payment")) {
				d.AddProducts (p);
			}
			foreach (XElement p in XElement.Parse (d.PayXml).Elements ("payment")) {
				d.AddProducts (p);
			}

			XElement tasks = XElement.Parse (d.TasksXml);
			foreach (XElement t in tasks.Element ("tasks").Elements ("task")
				.Concat (tasks.Element ("dailyTasks").Elements ("dailyTask"))
				.Concat (tasks.Element ("titleTasks").Elements ("titleTask"))) {
				TaskDef task = new TaskDef ();
				task.Id = A (t, "id");
				task.Type = A (t, "type");
				task.GroupId = A (t, "groupId");
				task.MinLevel = A (t, "minlevel");
				task.Conditions = Pairs ((string)t.Attribute ("tcontents"));
				task.Awards = Pairs ((string)t.Attribute ("acontents"));
				d.Tasks.Add (task);
			}
			foreach (XElement g in tasks.Element ("groups").Elements ("group")) {
				d.Groups.Add (A (g, "id"));
			}

			Dictionary<int, int> counts = new Dictionary<int, int> ();
			foreach (Dictionary<string, object> g in d.List ("games")) {
				PlaceDef place = new PlaceDef ();
				place.Id = Json.Int (g ["id"]);
				place.Ptype = Json.Int (g ["ptype"]);
				place.Name = (string)g ["name"];
				place.Ante = Json.Int (g ["ante"]);
				place.Min = Json.Int (g ["min"]);
				place.Max = Json.Int (g ["max"]);
				place.MinLevel = Json.Int (g ["minLevel"]);
				place.MaxLevel = Json.Int (g ["maxLevel"]);
				place.ChipsAward = Json.Int (g ["chipsAward"]);
				place.Energy = Json.Int (g ["energy"]);
				int n;
				counts.TryGetValue (place.Ptype, out n);
				place.Index = n;
				counts [place.Ptype] = n + 1;
				d.Places.Add (place);
			}
			return d;
		}

		private void AddProducts (XElement p)
		{
			string modes = (string)p.Attribute ("priodsToPmodes") ?? string.Empty;
			foreach (string pair in modes.Split ('|')) {
				string[] kv = pair.Split (':');
				if (kv.Length > 1) {
					ProductDef prod = new ProductDef ();
					prod.PayId = int.Parse (kv [1]);
					prod.Name = (string)p.Attribute ("name");
					prod.Cost = float.Parse ((string)p.Attribute ("cost"), CultureInfo.InvariantCulture);
					Products [prod.PayId] = prod;
				}
			}
		}

		public PlaceDef Place (int id)
		{
			return Places.FirstOrDefault (p => p.Id == id);
		}

		public TaskDef Task (int id)
		{
			return Tasks.FirstOrDefault (t => t.Id == id);
		}

		public int Int (string key)
		{
			return Json.Int (Lobby [key]);
		}

		public string Text (string key)
		{
			return (string)Lobby [key];
		}

		public List<object> List (string key)
		{
			return (List<object>)Lobby [key];
		}

		public Dictionary<string, object> Dict (string key)
		{
			return (Dictionary<string, object>)Lobby [key];
		}

		private static int A (XElement e, string name)
		{
			string v = (string)e.Attribute (name);
			return string.IsNullOrEmpty (v) ? 0 : (int)float.Parse (v, CultureInfo.InvariantCulture);
		}

		private static List<int[]> Pairs (string json)
		{
			List<int[]> list = new List<int[]> ();
			using (JsonDocument doc = JsonDocument.Parse (json)) {
				foreach (JsonElement item in doc.RootElement.EnumerateArray ()) {
					list.Add (item.EnumerateArray ().Select (x => (int)x.GetDouble ()).ToArray ());
				}
			}
			return list;
		}

		/// <summary>A positive number that changes when the content changes (the bundle versions).</summary>
		private static int Version (string content)
		{
			uint h = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes (content)) {
				h = (h ^ b) * 16777619;
			}
			return (int)(h % 1000000) + 1;
		}
	}
}
