using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void LevelTableGivesLevelAndTitle()
	{
		// As AppController loads it: the shipped table through the game's XML parser.
		LevelConfig config = new LevelConfig();
		config.SetConfig(XmlHelper.Parse(File.ReadAllBytes(Scene.ResourceFile("LevelConfig.xml"))));
		LevelData[] levels = config.getLevelDataArr();
		Assert.Equal(20, levels.Length);
		Assert.Equal(1, config.GetLevelByExp(-1).Level);
		Assert.Equal(1, config.GetLevelByExp(levels[0].MaxExp - 1).Level);
		Assert.Equal(2, config.GetLevelByExp(levels[0].MaxExp).Level);
		Assert.Equal(20, config.GetLevelByExp(int.MaxValue).Level);
		// A title needs the level and the points of its row: the top level with no points has
		// the last title that asks none; points without the level give the level's own.
		Assert.Equal(levels[2].title, config.GetTitleByExpAndPoint(levels[19].MinExp, 0));
		Assert.Equal(levels[18].title, config.GetTitleByExpAndPoint(levels[19].MinExp, levels[19].point - 1));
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
}
