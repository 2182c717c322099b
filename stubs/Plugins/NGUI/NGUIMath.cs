// Stand-in for NGUI 2.x NGUIMath: holds only what the game and these stand-ins call.
using UnityEngine;

static public class NGUIMath
{
	/// <summary>
	/// Fraction of the way a spring of this strength moves in deltaTime, stepped per millisecond.
	/// </summary>
	static public float SpringLerp (float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
		return cumulative;
	}

	static public Vector3 SpringLerp (Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	/// <summary>
	/// Offset that the velocity moves in deltaTime while it is dampened each millisecond by
	/// strength / 1000 (a 60 fps step per millisecond); the velocity is left dampened.
	/// </summary>
	static public Vector3 SpringDampen (ref Vector3 velocity, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float dampeningFactor = 1f - strength * 0.001f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		Vector3 offset = Vector3.zero;

		for (int i = 0; i < ms; ++i)
		{
			offset += velocity * 0.06f;
			velocity *= dampeningFactor;
		}
		return offset;
	}

	/// <summary>
	/// Bounds of the active widgets under content (each a local-scale-sized rectangle times its
	/// relativeSize, centred on its position) in root's local space. Returns false when there is
	/// no widget.
	/// </summary>
	static public bool CalculateRelativeWidgetBounds (Transform root, Transform content, out Vector3 min, out Vector3 max)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		if (widgets == null || widgets.Length == 0)
		{
			min = max = Vector3.zero;
			return false;
		}

		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			Vector2 size = w.relativeSize * 0.5f;
			Transform t = w.transform;

			for (int c = 0; c < 4; ++c)
			{
				Vector3 v = new Vector3((c & 1) == 0 ? -size.x : size.x, (c & 2) == 0 ? -size.y : size.y, 0f);
				v = root.InverseTransformPoint(t.TransformPoint(v));
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
		}
		return true;
	}
}
