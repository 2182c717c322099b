// Stand-in for the phone side: the Android player class the game reaches through
// new AndroidJavaClass("com.unity3d.player.UnityPlayer"). It holds the current activity and, like
// the Android player, delivers UnitySendMessage calls to scene objects on the main thread.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

		private static readonly Queue<string[]> messages = new Queue<string[]>();
		private static GameObject pump;

		/// <summary>
		/// Queues the message; it reaches GameObject.Find(objectName).SendMessage(methodName, message)
		/// in a later frame.
		/// </summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			lock (messages)
			{
				messages.Enqueue(new string[] { objectName, methodName, message });
			}
			if (pump == null)
			{
				pump = new GameObject("UnityPlayerMessages");
				pump.AddComponent<UnityPlayerMessages>();
			}
		}

		/// <summary>
		/// Delivers the queued messages; called by UnityPlayerMessages each frame.
		/// </summary>
		internal static void Deliver()
		{
			while (true)
			{
				string[] message;
				lock (messages)
				{
					if (messages.Count == 0)
					{
						return;
					}
					message = messages.Dequeue();
				}
				GameObject target = GameObject.Find(message[0]);
				if (target != null)
				{
					target.SendMessage(message[1], message[2]);
				}
				else
				{
					Debug.Log("UnitySendMessage: object " + message[0] + " not found");
				}
			}
		}
	}
}
