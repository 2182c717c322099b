using UnityEngine;
using System;

/// A static class that wrapped Unity's PlayerPrefs class.
public static class PlayerPrefsX
{
	/// Sets the vector3.
	/// 
	/// Returns if the PlayerPrefs is edited successfully.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="vector">The value of the key</param>
	public static bool SetVector3(string key, Vector3 vector)
	{
		// Stored as a float array "x|y|z", so the same key can also be read with GetFloatArray.
		return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
	}
	
	/// Gets the Vector3 type value with key specified.
	/// 
	/// Returns Vector.zero when key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	public static Vector3 GetVector3(string key)
	{
		float[] temp = GetFloatArray(key);
		
		// A missing key yields an empty array and so Vector3.zero; values past the third are
		// ignored.
		if (temp.Length < 3)
			return Vector3.zero;
		
		return new Vector3(temp[0], temp[1], temp[2]);
	}
	
	/// Sets the bool array.
	/// 
	/// Returns if the PlayerPrefs is edited successfully.
	/// Returns false while the boolArray is empty.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="boolArray">Bool array</param>
	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		if (boolArray.Length == 0)
			return false;
		
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		
		// The last element is appended outside the loop so no separator trails, e.g. {true, false}
		// is stored as "True|False".
		for (int i=0; i < boolArray.Length - 1; i++)
		{
			stringBuilder.Append(boolArray[i]).Append("|");
		}
		
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		
		try
		{
			// Any exception from PlayerPrefs is reported as false instead of being thrown.
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch(Exception)
		{
			return false;
		}
		
		return true;
	}
	
	/// Gets the bool array with key specified.
	/// 
	/// Returns an empty array while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// "|"[0] is the char '|'. A piece that is not "True" or "False" makes
			// Convert.ToBoolean throw.
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			
			bool[] boolArray = new bool[stringArray.Length];
			
			for (int i=0; i < stringArray.Length; i++)
			{
				boolArray[i] = Convert.ToBoolean(stringArray[i]);
			}
			
			return boolArray;
		}
		
		return new bool[0];
	}
	
	/// Gets the bool array with key specified.
	/// 
	/// Returns an array filled with defaultValue while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="defaultValue">The default value of bool</param>
	/// <param name="defaultSize">The size of the default array</param>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		// A stored array is returned as it is, whatever its length compared with defaultSize.
		if (PlayerPrefs.HasKey(key))
			return GetBoolArray(key);
		
		bool[] boolArray = new bool[defaultSize];
		
		for (int i=0; i < defaultSize; i++)
		{
			boolArray[i] = defaultValue;
		}
		
		return boolArray;
	}
	
	/// Sets the int array.
	/// 
	/// Returns if the PlayerPrefs is edited successfully.
	/// Returns false while the intArray is empty.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="intArray">Int array</param>
	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
			return false;
		
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		
		for (int i=0; i < intArray.Length - 1; i++)
		{
			stringBuilder.Append(intArray[i]).Append("|");
		}
		
		stringBuilder.Append(intArray[intArray.Length - 1]);
		
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch(Exception)
		{
			return false;
		}
		
		return true;
	}
	
	/// Gets the int array with key specified.
	/// 
	/// Returns an empty array while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			
			int[] intArray = new int[stringArray.Length];
			
			for (int i=0; i < stringArray.Length; i++)
			{
				// A stored empty string splits into one empty piece, and Convert.ToInt32 throws
				// FormatException on it.
				intArray[i] = Convert.ToInt32(stringArray[i]);
			}
			
			return intArray;
		}
		
		return new int[0];
	}
	
	/// Gets the int array with key specified.
	/// 
	/// Returns an array filled with defaultValue while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="defaultValue">The default value of int</param>
	/// <param name="defaultSize">The size of the default array</param>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return GetIntArray(key);
		
		int[] intArray = new int[defaultSize];
		
		for (int i=0; i < defaultSize; i++)
		{
			intArray[i] = defaultValue;
		}
		
		return intArray;
	}
	
	/// Sets the float array.
	/// 
	/// Returns if the PlayerPrefs is edited successfully.
	/// Returns false while the floatArray is empty.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="floatArray">Float array</param>
	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
			return false;
		
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		
		for (int i=0; i < floatArray.Length - 1; i++)
		{
			// Append(float) formats with the current culture and Convert.ToSingle parses with it.
			// Values round-trip only while the number format stays the same.
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch(Exception)
		{
			return false;
		}
		
		return true;
	}
	
	/// Gets the float array with key specified.
	/// 
	/// Returns an empty array while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			
			float[] floatArray = new float[stringArray.Length];
			
			for (int i=0; i < stringArray.Length; i++)
			{
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			}
			
			return floatArray;
		}
		
		return new float[0];
	}
	
	/// Gets the float array with key specified.
	/// 
	/// Returns an array filled with defaultValue while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="defaultValue">The default value of float</param>
	/// <param name="defaultSize">The size of the default array</param>
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
			return GetFloatArray(key);
		
		float[] floatArray = new float[defaultSize];
		
		for (int i=0; i < defaultSize; i++)
		{
			floatArray[i] = defaultValue;
		}
		
		return floatArray;
	}
	
	/// Sets the string array.
	/// 
	/// Returns if the PlayerPrefs is edited successfully.
	/// Returns false while the stringArray is empty.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="separator">Separator</param>
	/// <param name="stringArray">String array</param>
	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		// An element containing the separator comes back as extra elements, e.g. {"a|b"} with '|'
		// reads as {"a","b"}.
		if (stringArray.Length == 0)
			return false;
		
		try
		{
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch(Exception)
		{
			return false;
		}
		
		return true;
	}
	
	/// Sets the string array with the default character '\n' as separator.
	/// 
	/// Returns if the PlayerPrefs is edited successfully.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="stringArray">String array</param>
	public static bool SetStringArray(string key, params string[] stringArray)
	{
		if(!SetStringArray(key, '\n', stringArray))
			return false;
		
		return true;
	}
	
	/// Gets the string array with key specified.
	/// 
	/// Returns an empty array while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="separator">Separator</param>
	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// A stored empty string reads back as one empty element, not as an empty array.
			return PlayerPrefs.GetString(key).Split(separator);
		}
		
		return new string[0];
	}
	
	/// Gets the string array with key specified.
	/// 
	/// Returns an empty array while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split('\n');
		}
		
		return new string[0];
	}
	
	/// Gets the string array with key specified.
	/// 
	/// Returns an array filled with defaultValue while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="separator">Separator</param>
	/// <param name="defaultValue">The default value of bool</param>
	/// <param name="defaultSize">The size of the default array</param>
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		// Defaults are used only when the key is absent; a stored value is split whatever its
		// length.
		if (PlayerPrefs.HasKey(key))
			return PlayerPrefs.GetString(key).Split(separator);
		
		string[] stringArray = new string[defaultSize];
		
		for (int i=0; i < defaultSize; i++)
		{
			stringArray[i] = defaultValue;
		}
		
		return stringArray;
	}
	
	/// Gets the string array with key specified.
	/// 
	/// Returns an array filled with defaultValue while the key does not exist.
	/// 
	/// <param name="key">The key of PlayerPrefs</param>
	/// <param name="defaultValue">The default value of bool</param>
	/// <param name="defaultSize">The size of the default array</param>
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	}
}
