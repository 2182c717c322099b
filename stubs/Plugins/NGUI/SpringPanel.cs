// Stand-in for NGUI 2.x SpringPanel: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Springs a panel's local position to target, moving its clip range the opposite way so the
/// view follows, and disables itself on arrival.
/// </summary>
public class SpringPanel : IgnoreTimeScale
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	float mThreshold = 0f;

	void Update ()
	{
		float delta = UpdateRealTimeDelta();
		Transform t = transform;

		if (mThreshold == 0f) mThreshold = (target - t.localPosition).magnitude * 0.005f;

		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);

		if (mThreshold >= Vector3.Magnitude(after - target))
		{
			after = target;
			enabled = false;
		}
		t.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector3 offset = after - before;
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
	}

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.mThreshold = 0f;
		sp.enabled = true;
		return sp;
	}
}
