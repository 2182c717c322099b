using UnityEngine;

/// <summary>
/// Log helpers: the parts are joined with spaces and passed to the engine log.
/// </summary>
public class DebugUtils
{
	public static void Log(params object[] msgs)
	{
		Debug.Log(join(msgs));
	}

	public static void LogError(params object[] msgs)
	{
		Debug.LogError(join(msgs));
	}

	public static void LogWarning(params object[] msgs)
	{
		Debug.LogWarning(join(msgs));
	}

	private static string join(object[] msgs)
	{
		if (msgs == null)
		{
			return "null";
		}
		return string.Join(" ", msgs);
	}
}
