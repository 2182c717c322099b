// Stand-in for NGUI 2.x IgnoreTimeScale: holds only what the game calls.
using UnityEngine;

/// <summary>
/// Base of the NGUI components that animate. The game never changes the time scale, so the
/// frame time is Time.deltaTime.
/// </summary>
public class IgnoreTimeScale : MonoBehaviour
{
	float mTimeDelta = 0f;

	protected float UpdateRealTimeDelta ()
	{
		mTimeDelta = Time.deltaTime;
		return mTimeDelta;
	}
}
