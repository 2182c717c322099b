using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// JSON text to and from plain .NET values, over LitJson. Parsing gives objects as
/// Dictionary&lt;string, object&gt;, arrays as object[] (an array whose items are all objects is a
/// Dictionary&lt;string, object&gt;[], one whose items are all strings a string[]; both still cast
/// to object[]), whole numbers as int, or long when they do not fit an int, other numbers as
/// double, and true/false as bool.
/// </summary>
public class JSONFXControl
{
	public static Dictionary<string, object> getJsonDict(string json)
	{
		return parse(json) as Dictionary<string, object>;
	}

	/// <summary>
	/// Objects are written with their public fields and properties.
	/// </summary>
	public static string getJsonString(object obj)
	{
		return JsonMapper.ToJson(obj);
	}

	/// <summary>
	/// Parses and converts to T: a Dictionary&lt;string, string&gt; takes each value as text and a
	/// typed array converts each item.
	/// </summary>
	public static T getJsonStr<T>(string json)
	{
		return (T)convert(parse(json), typeof(T));
	}

	/// <summary>
	/// Parses and writes the value again, giving compact JSON text.
	/// </summary>
	public static string getJsonObToStr(string json)
	{
		return JsonMapper.ToJson(parse(json));
	}

	/// <summary>
	/// A JSON array as an ArrayList, nested arrays as ArrayLists too. With isInt32 every number
	/// becomes an int; otherwise numbers keep their parsed type.
	/// </summary>
	public static ArrayList getJsonInts(string json, bool isInt32)
	{
		return toArrayList(parse(json), isInt32) as ArrayList;
	}

	private static object parse(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		JsonReader reader = new JsonReader(json);
		if (!reader.Read())
		{
			return null;
		}
		return readValue(reader);
	}

	private static object readValue(JsonReader reader)
	{
		switch (reader.Token)
		{
		case JsonToken.ObjectStart:
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				while (reader.Read() && reader.Token != JsonToken.ObjectEnd)
				{
					string key = (string)reader.Value;
					reader.Read();
					dict[key] = readValue(reader);
				}
				return dict;
			}
		case JsonToken.ArrayStart:
			{
				List<object> list = new List<object>();
				while (reader.Read() && reader.Token != JsonToken.ArrayEnd)
				{
					list.Add(readValue(reader));
				}
				return toArray(list);
			}
		case JsonToken.Null:
			return null;
		default:
			return reader.Value;
		}
	}

	private static Array toArray(List<object> list)
	{
		bool allDict = list.Count > 0;
		bool allString = list.Count > 0;
		foreach (object item in list)
		{
			allDict = allDict && item is Dictionary<string, object>;
			allString = allString && item is string;
		}
		if (allDict)
		{
			return list.ConvertAll(item => (Dictionary<string, object>)item).ToArray();
		}
		if (allString)
		{
			return list.ConvertAll(item => (string)item).ToArray();
		}
		return list.ToArray();
	}

	private static object convert(object value, Type type)
	{
		if (value == null || type.IsInstanceOfType(value))
		{
			return value;
		}
		if (type == typeof(Dictionary<string, string>))
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> kvp in (Dictionary<string, object>)value)
			{
				dict[kvp.Key] = kvp.Value == null ? null : Convert.ToString(kvp.Value);
			}
			return dict;
		}
		if (type.IsArray)
		{
			Array source = (Array)value;
			Type elementType = type.GetElementType();
			Array array = Array.CreateInstance(elementType, source.Length);
			for (int i = 0; i < source.Length; i++)
			{
				array.SetValue(convert(source.GetValue(i), elementType), i);
			}
			return array;
		}
		return Convert.ChangeType(value, type);
	}

	private static object toArrayList(object value, bool isInt32)
	{
		Array array = value as Array;
		if (array != null)
		{
			ArrayList list = new ArrayList();
			foreach (object item in array)
			{
				list.Add(toArrayList(item, isInt32));
			}
			return list;
		}
		if (isInt32 && (value is int || value is long || value is double))
		{
			return Convert.ToInt32(value);
		}
		return value;
	}
}
