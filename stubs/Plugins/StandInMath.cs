// Part of the stand-ins for NGUI and iTween: the small math they need that the engine stand-in
// does not carry (it holds only what the game itself calls).
using System;
using UnityEngine;

static internal class StandInMath
{
	public const float PI = (float)Math.PI;

	static public float Clamp01 (float value) { return value < 0f ? 0f : (value > 1f ? 1f : value); }

	static public float Lerp (float from, float to, float t) { return from + (to - from) * Clamp01(t); }

	static public float Sin (float f) { return (float)Math.Sin(f); }

	static public float Pow (float f, float p) { return (float)Math.Pow(f, p); }

	static public Vector3 Lerp (Vector3 from, Vector3 to, float t) { return from + (to - from) * Clamp01(t); }

	static public Vector3 Min (Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }

	static public Vector3 Max (Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }

	static public Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

	/// <summary>
	/// from + (to - from) * t, t not clamped.
	/// </summary>
	static public Color LerpUnclamped (Color from, Color to, float t)
	{
		return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
	}

	static public Quaternion Slerp (Quaternion a, Quaternion b, float t)
	{
		t = Clamp01(t);
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		if (dot < 0f)
		{
			b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			dot = -dot;
		}

		float wa, wb;
		if (dot > 0.9995f)
		{
			wa = 1f - t;
			wb = t;
		}
		else
		{
			double theta = Math.Acos(dot);
			double sin = Math.Sin(theta);
			wa = (float)(Math.Sin((1f - t) * theta) / sin);
			wb = (float)(Math.Sin(t * theta) / sin);
		}

		Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return (len > 0f) ? new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len) : Quaternion.identity;
	}

	/// <summary>
	/// A point in t's local space carried into ancestor's local space (world space when ancestor
	/// is not above t).
	/// </summary>
	static public Vector3 ToAncestor (Transform t, Transform ancestor, Vector3 p)
	{
		while (t != null && t != ancestor)
		{
			p = t.localPosition + t.localRotation * Scale(t.localScale, p);
			t = t.parent;
		}
		return p;
	}
}
