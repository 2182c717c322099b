// Stand-in for NGUI 2.x UIButtonColor: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Remembers the color of the widget on tweenTarget (by default its own object) so a button can
/// set it back.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	// Serialized as an Object: the engine stand-in makes up a child object for a null GameObject
	// or component field, and an empty one here would take the messages meant for this object.
	[SerializeField] Object mTweenTarget;

	public GameObject tweenTarget { get { return mTweenTarget as GameObject; } set { mTweenTarget = value; } }

	bool mInit = false;
	Color mColor = Color.white;

	public Color defaultColor
	{
		get { if (!mInit) Init(); return mColor; }
		set { if (!mInit) Init(); mColor = value; }
	}

	protected void Init ()
	{
		mInit = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) mColor = widget.color;
	}

	protected void SetTargetColor (Color c)
	{
		if (!mInit) Init();
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) widget.color = c;
	}
}
