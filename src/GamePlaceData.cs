using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The places of the lobby reply ("games"), sorted by kind in the server's order. The battle hall
/// lists MoneyPlaces, which holds the chip rooms followed by the earn-chip rooms.
/// </summary>
public class GamePlaceData
{
	public List<GamePlace> MoneyPlaces;
	public List<GamePlace> MatchPlaces;
	public List<GamePlace> PowerPlaces;
	public List<GamePlace> ChallengePlaces;

	public GamePlaceData()
	{
		MoneyPlaces = new List<GamePlace>();
		MatchPlaces = new List<GamePlace>();
		PowerPlaces = new List<GamePlace>();
		ChallengePlaces = new List<GamePlace>();
	}

	/// <summary>
	/// Each entry is one place dictionary (id, ptype, name, energy, ante, min, max, ...).
	/// </summary>
	public void SetPlaceData(object[] arr)
	{
		MoneyPlaces.Clear();
		MatchPlaces.Clear();
		PowerPlaces.Clear();
		ChallengePlaces.Clear();
		foreach (object obj in arr)
		{
			GamePlace place = new GamePlace();
			place.SetData(obj as Dictionary<string, object>);
			switch (place.PlaceType)
			{
				case GameType.Money:
				case GameType.EarnChip:
					MoneyPlaces.Add(place);
					break;
				case GameType.Match:
					MatchPlaces.Add(place);
					break;
				case GameType.Power:
					PowerPlaces.Add(place);
					break;
				case GameType.Challenge:
					ChallengePlaces.Add(place);
					break;
			}
		}
	}

	/// <summary>
	/// A place id unknown to the lobby gives a default GamePlace (PlaceId 0).
	/// </summary>
	public GamePlace GetPlaceById(int id)
	{
		foreach (List<GamePlace> lst in getAllPlaces())
		{
			foreach (GamePlace place in lst)
			{
				if (place.PlaceId == id)
				{
					return place;
				}
			}
		}
		return default(GamePlace);
	}

	/// <summary>
	/// The position of the place among the places of its kind, or -1.
	/// </summary>
	public int GetIndexByPlace(GamePlace place)
	{
		foreach (List<GamePlace> lst in getAllPlaces())
		{
			for (int i = 0; i < lst.Count; i++)
			{
				if (lst[i].PlaceId == place.PlaceId)
				{
					return i;
				}
			}
		}
		return -1;
	}

	private List<GamePlace>[] getAllPlaces()
	{
		return new List<GamePlace>[] { MoneyPlaces, MatchPlaces, PowerPlaces, ChallengePlaces };
	}
}
