// Stand-in for NGUI 2.x UIButtonColor: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Remembers the color of the widget on tweenTarget (by default its own object) so a button can
/// set it back.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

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
