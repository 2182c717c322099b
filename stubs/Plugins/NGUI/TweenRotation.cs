// Stand-in for NGUI 2.x TweenRotation: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Tweens the object's local rotation between the Euler angles "from" and "to".
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }

	override protected void OnUpdate (float factor, bool isFinished)
	{
		rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
