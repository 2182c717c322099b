using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class ConfigTests
{
	static string ResourceFile(string name)
	{
		return Path.Combine(AppContext.BaseDirectory, "Resources", name);
	}

	// The XMLNode shape the game's parser gives: a node per element, "@attr" strings, one
	// XMLNodeList per child tag, and the document root under its tag in a top node.
	static XMLNode ToNode(XElement e)
	{
		XMLNode node = new XMLNode();
		node["_text"] = string.Empty;
		foreach (XAttribute a in e.Attributes())
			node["@" + a.Name.LocalName] = a.Value;
		foreach (XElement c in e.Elements())
		{
			XMLNodeList list = node[c.Name.LocalName] as XMLNodeList;
			if (list == null)
			{
				list = new XMLNodeList();
				node[c.Name.LocalName] = list;
			}
			list.Push(ToNode(c));
		}
		return node;
	}

	static XMLNode Load(string name)
	{
		XElement root = XDocument.Load(ResourceFile(name)).Root;
		XMLNode top = new XMLNode();
		XMLNodeList list = new XMLNodeList();
		list.Push(ToNode(root));
		top[root.Name.LocalName] = list;
		return top;
	}

	[Fact]
	public void LevelTableGivesLevelAndTitle()
	{
		LevelConfig config = new LevelConfig();
		config.SetConfig(Load("LevelConfig.xml"));
		LevelData[] levels = config.getLevelDataArr();
		Assert.Equal(20, levels.Length);
		for (int i = 0; i < levels.Length; i++)
		{
			Assert.Equal(i + 1, levels[i].Level);
			Assert.True(levels[i].MaxExp > levels[i].MinExp);
			if (i > 0)
				Assert.Equal(levels[i - 1].MaxExp, levels[i].MinExp);
		}
		Assert.Equal(1, config.GetLevelByExp(-1).Level);
		Assert.Equal(1, config.GetLevelByExp(99).Level);
		Assert.Equal(2, config.GetLevelByExp(100).Level);
		Assert.Equal(20, config.GetLevelByExp(int.MaxValue).Level);
		// A title needs the level and the points of its row.
		Assert.Equal(levels[2].title, config.GetTitleByExpAndPoint(levels[19].MinExp, 0));
		Assert.Equal(levels[19].title, config.GetTitleByExpAndPoint(levels[19].MinExp, levels[19].point));
		Assert.Equal(levels[0].title, config.GetTitleByExpAndPoint(0, 100000));
	}

	[Fact]
	public void PlacesAreSortedByKind()
	{
		object[] games = new object[] {
			Place(11, GameType.Money), Place(12, GameType.Money), Place(41, GameType.EarnChip),
			Place(31, GameType.Match), Place(32, GameType.Match), Place(51, GameType.Challenge), Place(21, GameType.Power)
		};
		GamePlaceData data = new GamePlaceData();
		data.SetPlaceData(games);
		Assert.Equal(new[] { 11, 12, 41 }, data.MoneyPlaces.Select(p => p.PlaceId));
		Assert.Equal(new[] { 31, 32 }, data.MatchPlaces.Select(p => p.PlaceId));
		Assert.Single(data.ChallengePlaces);
		Assert.Single(data.PowerPlaces);
		Assert.Equal(GameType.Match, data.GetPlaceById(32).PlaceType);
		Assert.Equal(0, data.GetPlaceById(99).PlaceId);
		Assert.Equal(1, data.GetIndexByPlace(data.GetPlaceById(32)));
		Assert.Equal(2, data.GetIndexByPlace(data.GetPlaceById(41)));
		Assert.Equal(-1, data.GetIndexByPlace(new GamePlace()));
	}

	static Dictionary<string, object> Place(int id, GameType type)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		d["id"] = id;
		d["ptype"] = (int)type;
		d["name"] = "place" + id;
		d["min"] = 100;
		d["max"] = 0;
		return d;
	}

	[Fact]
	public void ChallengeLevelsFitTheViews()
	{
		XElement root = XDocument.Load(ResourceFile("StandAloneConfig.xml")).Root;
		List<XElement> groups = root.Elements("groupitem").ToList();
		// The overview shows four group cards and a group ten level buttons of up to six half stars.
		Assert.Equal(4, groups.Count);
		for (int g = 0; g < groups.Count; g++)
		{
			XElement group = groups[g];
			Assert.Equal(g + 1, (int)group.Attribute("groupid"));
			List<XElement> levels = group.Elements("levelitem").ToList();
			Assert.Equal(10, levels.Count);
			Assert.Equal(6 * levels.Count, (int)group.Attribute("groupmaxstar"));
			for (int l = 0; l < levels.Count; l++)
			{
				XElement level = levels[l];
				Assert.Equal(g + 1, (int)level.Attribute("groupid"));
				Assert.Equal(l + 1, (int)level.Attribute("levelid"));
				// The cue ball is on the table; no ball overlaps another or leaves the cloth.
				List<double[]> balls = ((string)level.Attribute("ballinfoconditions")).Split(new[] { "@@" }, StringSplitOptions.None)
					.Select(s => s.Trim('(', ')').Split(',').Select(double.Parse).ToArray()).ToList();
				Assert.Contains(balls, b => b[0] == 0);
				Assert.Equal(balls.Count, balls.Select(b => b[0]).Distinct().Count());
				foreach (double[] b in balls)
				{
					Assert.InRange(b[1], -295, 295);
					Assert.InRange(b[2], -142, 142);
					foreach (double[] o in balls)
					{
						if (o != b)
							Assert.True(Math.Sqrt((b[1] - o[1]) * (b[1] - o[1]) + (b[2] - o[2]) * (b[2] - o[2])) >= 20);
					}
				}
				foreach (string s in ((string)level.Attribute("starconditions")).Split(new[] { "@@" }, StringSplitOptions.None))
					Assert.Equal(4, s.Trim('(', ')').Split(',').Length);
				// A potted cue ball comes back only through a punish rule on ball 0.
				Assert.Contains("(2,0,0,", (string)level.Attribute("punishconditions"));
			}
		}
	}
}
