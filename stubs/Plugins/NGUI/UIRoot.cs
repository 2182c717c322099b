// Stand-in for NGUI 2.x UIRoot: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Scales the UI so that activeHeight units fill the screen height, as NGUI 2.x does.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		PixelPerfect,
		FixedSize,
		FixedSizeOnMobiles,
	}

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	public int activeHeight
	{
		get
		{
			int height = Mathf.Max(2, Screen.height);
			if (scalingStyle == Scaling.FixedSize || scalingStyle == Scaling.FixedSizeOnMobiles) return manualHeight;
			if (height < minimumHeight) return minimumHeight;
			if (height > maximumHeight) return maximumHeight;
			return height;
		}
	}

	void Update ()
	{
		float size = activeHeight;
		if (size > 0f)
		{
			float s = 2f / size;
			Vector3 ls = transform.localScale;
			if (!(Mathf.Abs(ls.x - s) <= float.Epsilon) || !(Mathf.Abs(ls.y - s) <= float.Epsilon) || !(Mathf.Abs(ls.z - s) <= float.Epsilon))
			{
				transform.localScale = new Vector3(s, s, s);
			}
		}
	}
}
