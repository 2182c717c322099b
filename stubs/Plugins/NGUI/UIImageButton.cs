// Stand-in for NGUI 2.x UIImageButton (with the game's isUnClick): holds only what the game calls.
using UnityEngine;

/// <summary>
/// Shows normalSprite, hoverSprite or pressedSprite on target as the pointer moves over and
/// presses it. While isUnClick is set the button takes no touches (its collider is off) and
/// stays on pressedSprite, as the current tab does.
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	bool mUnClick = false;

	public bool isUnClick
	{
		get { return mUnClick; }
		set
		{
			mUnClick = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = !value;
			SetSprite(value ? pressedSprite : normalSprite);
		}
	}

	void Awake ()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnEnable ()
	{
		SetSprite(mUnClick ? pressedSprite : normalSprite);
	}

	void OnHover (bool isOver)
	{
		if (enabled && !mUnClick) SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress (bool pressed)
	{
		if (enabled && !mUnClick) SetSprite(pressed ? pressedSprite : normalSprite);
	}

	void SetSprite (string sprite)
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}
