using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 等级配置: the level table (Resources/LevelConfig.xml, "levels>0>level"). A level runs from its
/// exp up to exp2, where the next level starts; each level also names the title (称号) a player of
/// at least that level earns once his points reach the level's point value.
/// </summary>
public class LevelConfig
{
	private List<LevelData> _levels;

	public LevelConfig()
	{
		_levels = new List<LevelData>();
	}

	public void SetConfig(XMLNode xml)
	{
		_levels.Clear();
		XMLNodeList node_list = xml.GetNodeList("levels>0>level");
		LevelData levelData;
		foreach (XMLNode node in node_list)
		{
			levelData = new LevelData();
			levelData.SetData(node);
			_levels.Add(levelData);
		}
		_levels.Sort(delegate(LevelData a, LevelData b) { return a.Level.CompareTo(b.Level); });
	}

	/// <summary>
	/// Exp below the first level gives the first level, exp past the table the last one.
	/// </summary>
	public LevelData GetLevelByExp(int exp)
	{
		int count = _levels.Count;
		if (count == 0)
		{
			return new LevelData();
		}
		for (int i = 0; i < count; i++)
		{
			if (exp < _levels[i].MaxExp)
			{
				return _levels[i];
			}
		}
		return _levels[count - 1];
	}

	/// <summary>
	/// The title of the highest level row the player has reached by exp and by points; the first
	/// row's title when none.
	/// </summary>
	public string GetTitleByExpAndPoint(int exp, int point)
	{
		if (_levels.Count == 0)
		{
			return string.Empty;
		}
		int level = GetLevelByExp(exp).Level;
		string title = _levels[0].title;
		foreach (LevelData data in _levels)
		{
			if (data.Level <= level && data.point <= point)
			{
				title = data.title;
			}
		}
		return title;
	}

	public LevelData[] getLevelDataArr()
	{
		return _levels.ToArray();
	}
}
