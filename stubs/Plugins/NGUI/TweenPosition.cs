// Stand-in for NGUI 2.x TweenPosition: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Tweens the object's local position from "from" to "to".
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

	override protected void OnUpdate (float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
