using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Small shared helpers: hashing, request signatures, Unix time, number text and colours.
/// </summary>
public class Helper
{
	private static readonly DateTime UnixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Lower-case hex MD5 of the UTF-8 bytes, e.g. "0" gives "cfcd208495d565ef66e7dff9f98764da".
	/// </summary>
	public static string MD5(string str)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(str));
		StringBuilder sb = new StringBuilder(32);
		foreach (byte b in hash)
		{
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// The text a request signature is made from: the params sorted by key as "key=value" joined
	/// with "&amp;", then the mtkey. For example {game:"g", appid:"1"} and "k" give "appid=1&amp;game=gk".
	/// </summary>
	public static string MakeKey(Dictionary<string, string> param, string mtkey)
	{
		List<string> keys = new List<string>(param.Keys);
		keys.Sort(string.CompareOrdinal);
		StringBuilder sb = new StringBuilder();
		foreach (string key in keys)
		{
			if (sb.Length > 0)
			{
				sb.Append("&");
			}
			sb.Append(key).Append("=").Append(param[key]);
		}
		sb.Append(mtkey);
		return sb.ToString();
	}

	/// <summary>
	/// Unix seconds to local time.
	/// </summary>
	public static DateTime UnixToDateTime(int time)
	{
		return UnixStart.AddSeconds(time).ToLocalTime();
	}

	public static long DateTimeToUnix(DateTime time)
	{
		return (long)(time.ToUniversalTime() - UnixStart).TotalSeconds;
	}

	/// <summary>
	/// A number of at most length digits is shown whole; a longer one is shown in 万 (10^4) or
	/// 亿 (10^8), e.g. 1234567 with 6 gives "123万" and 2345678901 gives "23.46亿".
	/// </summary>
	public static string getNumberStr(long number, long length = 6)
	{
		string str = number.ToString();
		if (Math.Abs(number).ToString().Length <= length)
		{
			return str;
		}
		if (Math.Abs(number) < 100000000)
		{
			return (number / 10000).ToString() + "万";
		}
		return (number / 100000000d).ToString("0.##") + "亿";
	}

	/// <summary>
	/// Colour from 0-255 channel values.
	/// </summary>
	public static Color getColor(int r, int g, int b)
	{
		return new Color(r / 255f, g / 255f, b / 255f);
	}

	/// <summary>
	/// True when the text is one or more digits.
	/// </summary>
	public static bool isNumberic(string str)
	{
		return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^[0-9]+$");
	}
}
