// Stand-in for NGUI 2.x UIScrollBar: holds only what the game calls. Nothing is drawn.
using UnityEngine;

/// <summary>
/// A scroll value from 0 to 1; a change is told to onChange (a draggable panel listens there).
/// </summary>
public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange (UIScrollBar sb);

	public OnScrollBarChange onChange;

	[SerializeField] float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mScroll != val)
			{
				mScroll = val;
				if (onChange != null) onChange(this);
			}
		}
	}
}
