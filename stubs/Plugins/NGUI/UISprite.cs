// Stand-in for NGUI 2.x UISprite: holds only what the game calls. Nothing is drawn.
using UnityEngine;

/// <summary>
/// A sprite named spriteName in its atlas.
/// </summary>
public class UISprite : UIWidget
{
	// Serialized as an Object so Instantiate copies it while the engine stand-in, which makes up
	// a child object for a null component field, leaves it empty.
	[SerializeField] Object mAtlasRef;
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;
	UIAtlas.Sprite mSprite;
	UIAtlas.Sprite mNoData;

	UIAtlas mAtlas { get { return mAtlasRef as UIAtlas; } }

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlasRef = value;
				mSprite = null;

				if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
				{
					mSpriteName = mAtlas.spriteList[0].name;
				}
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				mSprite = null;
			}
		}
	}

	/// <summary>
	/// The atlas sprite named spriteName. When the atlas is missing or holds no data for that
	/// name, a sprite of that name with empty rectangles stands for it.
	/// </summary>
	public UIAtlas.Sprite sprite
	{
		get
		{
			if (mSprite == null && mAtlas != null) mSprite = mAtlas.GetSprite(mSpriteName);
			if (mSprite != null) return mSprite;

			if (mNoData == null) mNoData = new UIAtlas.Sprite();
			mNoData.name = mSpriteName;
			mNoData.outer = new Rect(0f, 0f, 0f, 0f);
			mNoData.inner = new Rect(0f, 0f, 0f, 0f);
			return mNoData;
		}
	}

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	/// <summary>
	/// Sets the scale to the sprite's size when the atlas knows it, then rounds as every widget.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		Rect outer = sprite.outer;
		if (outer.width > 0f && outer.height > 0f)
		{
			transform.localScale = new Vector3(Mathf.RoundToInt(outer.width), Mathf.RoundToInt(outer.height), 1f);
		}
		base.MakePixelPerfect();
	}
}
