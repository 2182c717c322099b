// Stand-in for NGUI 2.x UIButton (with the game's setIsEnabled): holds only what the game calls.
using UnityEngine;

/// <summary>
/// A button is enabled while its collider is: disabled, it takes no touches and shows
/// disabledColor.
/// </summary>
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null && col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			SetTargetColor(value ? defaultColor : disabledColor);
		}
	}

	/// <summary>
	/// Enables or disables the button on go: its collider and, through its UIButton, its color.
	/// </summary>
	static public void setIsEnabled (GameObject go, bool isEnabled)
	{
		UIButton btn = go.GetComponent<UIButton>();

		if (btn != null)
		{
			btn.isEnabled = isEnabled;
		}
		else
		{
			Collider col = go.GetComponent<Collider>();
			if (col != null) col.enabled = isEnabled;
		}
	}
}
