// Stand-in for NGUI 2.x UILabel: holds only what the game calls. Nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A text label. As in NGUI 2.x the local scale is the font size, and sizes are estimated: each
/// printed character (color codes such as [ff0000] and [-] take no room) is one font size wide,
/// and lines wrap at lineWidth pixels when it is set.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public int lineWidth = 0;

	[SerializeField] string mText = "";

	static Regex mColorCode = new Regex(@"\[[0-9a-fA-F]{6}\]|\[-\]");

	public string text
	{
		get { return mText; }
		set { mText = string.IsNullOrEmpty(value) ? "" : value; }
	}

	/// <summary>
	/// Printed size in font-size units: the longest line in characters by the number of lines.
	/// </summary>
	public override Vector2 relativeSize { get { return MeasureText(mText); } }

	/// <summary>
	/// Printed size in pixels: relativeSize times the local scale.
	/// </summary>
	public Vector2 sprite
	{
		get
		{
			Vector2 rs = relativeSize;
			Vector3 ls = transform.localScale;
			return new Vector2(rs.x * ls.x, rs.y * ls.y);
		}
	}

	/// <summary>
	/// Printed width of the label's text in pixels.
	/// </summary>
	public float GetSizeX ()
	{
		return GetSizeX(mText);
	}

	/// <summary>
	/// Printed width in pixels that the given text would take in this label.
	/// </summary>
	public float GetSizeX (string text)
	{
		return MeasureText(text).x * transform.localScale.x;
	}

	Vector2 MeasureText (string value)
	{
		if (string.IsNullOrEmpty(value)) return Vector2.zero;

		float fontSize = transform.localScale.x;
		int wrap = (lineWidth > 0 && fontSize > 0f) ? Mathf.Max(1, Mathf.FloorToInt(lineWidth / fontSize)) : 0;
		string[] lines = mColorCode.Replace(value, "").Replace("\r", "").Split('\n');
		int width = 0;
		int count = 0;

		for (int i = 0; i < lines.Length; ++i)
		{
			int len = lines[i].Length;
			if (wrap > 0 && len > wrap)
			{
				count += (len + wrap - 1) / wrap;
				len = wrap;
			}
			else
			{
				++count;
			}
			if (len > width) width = len;
		}
		return new Vector2(width, count);
	}
}
