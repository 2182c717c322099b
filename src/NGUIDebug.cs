/*
 * Keeps recent log text in play mode and shows it as yellow on-screen labels through one lazily
 * created persistent object; outside play mode it goes to the console. Also outlines bounds.
 */
using UnityEngine;
using System.Collections.Generic;



[AddComponentMenu("NGUI/Internal/Debug")]
public class NGUIDebug : MonoBehaviour
{
	static List<string> mLines = new List<string>();
	static NGUIDebug mInstance = null;

	static public void Log(string text)
	{
		if (Application.isPlaying)
		{
			// Drops the oldest line first, so the list peaks at 21: at 21, one is removed and the
			// new line restores 21.
			if (mLines.Count > 20)
			{
				mLines.RemoveAt(0);
			}

			mLines.Add(text);

			// Created on first use and kept across scene loads.
			if (mInstance == null)
			{
				GameObject go = new GameObject("_NGUI Debug");
				mInstance = go.AddComponent<NGUIDebug>();
				DontDestroyOnLoad(go);
			}
		}
		else
		{
			Debug.Log(text);
		}
	}

	static public void DrawBounds (Bounds b)
	{
		Vector3 min = b.center - b.extents;
		Vector3 max = b.center + b.extents;
		
		// Draws only the x-y rectangle, flattened at the center depth.
		float z = b.center.z;

		Debug.DrawLine(new Vector3(min.x, min.y, z), new Vector3(max.x, min.y, z), Color.red);
		Debug.DrawLine(new Vector3(min.x, min.y, z), new Vector3(min.x, max.y, z), Color.red);
		Debug.DrawLine(new Vector3(max.x, min.y, z), new Vector3(max.x, max.y, z), Color.red);
		Debug.DrawLine(new Vector3(min.x, max.y, z), new Vector3(max.x, max.y, z), Color.red);
	}

	void OnGUI ()
	{
		for (int i = 0, imax = mLines.Count; i < imax; ++i)
		{
			GUI.color = Color.yellow;
			GUILayout.Label(mLines[i]);
		}
	}
}
