// Stand-in for NGUI 2.x UIAtlas: holds only what the game calls. No texture is kept.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named list of sprites. An atlas loaded from an AssetBundle gets one sprite per name through
/// SetSpriteNames; such sprites have no size.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] List<Sprite> mSprites = new List<Sprite>();

	public List<Sprite> spriteList { get { return mSprites; } }

	public Sprite GetSprite (string name)
	{
		if (!string.IsNullOrEmpty(name))
		{
			for (int i = 0, imax = mSprites.Count; i < imax; ++i)
			{
				Sprite s = mSprites[i];
				if (!string.IsNullOrEmpty(s.name) && name == s.name) return s;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces the sprite list with one sprite per name. The engine stand-in calls this when it
	/// loads a NAME.atlas entry (one sprite name a line) from an AssetBundle.
	/// </summary>
	public void SetSpriteNames (string[] names)
	{
		mSprites.Clear();
		if (names == null) return;

		for (int i = 0; i < names.Length; ++i)
		{
			string n = (names[i] == null) ? null : names[i].Trim();
			if (string.IsNullOrEmpty(n)) continue;
			Sprite s = new Sprite();
			s.name = n;
			s.outer = new Rect(0f, 0f, 0f, 0f);
			s.inner = new Rect(0f, 0f, 0f, 0f);
			mSprites.Add(s);
		}
	}
}
