// Stand-in for the phone side: runs on the engine's main thread and hands the queued
// UnitySendMessage calls to their scene objects once per frame.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayerMessages : MonoBehaviour
	{
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		private void Update()
		{
			UnityPlayer.Deliver();
		}
	}
}
