/*
 * Static helpers for number and time text: comma grouping, digit counting and splitting,
 * dash-padded fields, key and MD5 building, clock-style durations, and epoch-based timestamps and
 * dates.
 */
using UnityEngine;
using System;
using System.Security.Cryptography; 
using System.Text.RegularExpressions;

public class NumberHand
{
	public NumberHand ()
	{

	}

	public static string getNumberStr (int num)
	{
		long value = num;
		return getNumberStr (value);
	}

	/// <summary>
	/// Inserts a comma before every third digit from the right, shifting each index one past a
	/// minus sign. Example: 1234567 gets commas at index 4 then 1, giving "1,234,567"; -1234 gives
	/// "-1,234".
	/// </summary>
	public static string getNumberStr (long num) 
	{
		if (num == 0) {
			return "0";
		}

		string tempStr = string.Empty;
		int str_length = 0;
		int count = 0;

		tempStr = num.ToString ();

		if (tempStr.Substring (0, 1) == "-") {
			str_length = tempStr.Length - 1;
		} 
		else {
			str_length = tempStr.Length;
		}
		count = str_length;

		for (; count > 0; count-=3) {
			if (count != str_length) {
				if (tempStr.Substring (0, 1) == "-") {
					tempStr = tempStr.Insert (count+1, ",");
				} 
				else {
					tempStr = tempStr.Insert (count, ",");
				}
			}
		}

		return tempStr;
	}

	/// <summary>
	/// Counts characters excluding a leading minus sign, so -305 gives 3.
	/// </summary>
	public static int getNumberDigit (int num)
	{
		string tempStr = string.Empty;
		tempStr = num.ToString ();

		int str_length;

		if (tempStr.Substring (0, 1) == "-") {
			str_length = tempStr.Length - 1;
		} 
		else {
			str_length = tempStr.Length;
		}

		return str_length;
	}

	/// <summary>
	/// Splits the absolute value into digits, most significant first, dividing by getWei's power of
	/// ten (built as "1" plus zeros) and subtracting. Example: 305 gives 3, then 0, then 5.
	/// </summary>
	public static int[] getNumberDigitNum (int num)
	{
		int numDigit = getNumberDigit (num);
		int tempLet = numDigit;

		int[] temArr = new int[numDigit];

		num = Mathf.Abs (num);

		int wei = 0;

		for (int i = 0; i < tempLet; i++) {
			wei = getWei (numDigit);
			temArr [i] = num / wei;
			numDigit--;
			num -= temArr [i] * wei;
		}

		return temArr;
	}

	private static int getWei (int digit)
	{
		string result = "1";
		for (; digit - 1 > 0; digit--) {
			result += "0";
		}

		int curValue = int.Parse (result);

		return curValue;
	}

	public static string getNumberSpecialStr (int num, int digits)
	{
		long value = num;
		return getNumberSpecialStr (value, digits);
	}

	/// <summary>
	/// Left-pads with '-' up to digits, then inserts commas at indexes digits-3, digits-6 and so
	/// on. Example: 42 with digits 5 becomes "---42", then "--,-42". A longer number gets no
	/// padding and commas still placed by digits.
	/// </summary>
	public static string getNumberSpecialStr (long num, int digits) 
	{
		string tempStr = string.Empty;
		int str_length = 0;
		int count = 0;

		tempStr = num.ToString ();
		str_length = tempStr.Length;
		
		if (str_length < digits) {
			int num1 = digits - str_length;
			count = 0;
			
			for (; count < num1; count++) {
				tempStr = tempStr.Insert (0, "-");
			}
			
		}
		
		count = digits;
		
		for (; count > 0; count-=3) {
			if (count != digits) {
				tempStr = tempStr.Insert (count, ",");
			}
		}
		
		return tempStr;
	}

	/// <summary>
	/// Starts the key with "B". A string or int adds "T", mtkey and its regex-filtered text; a bool
	/// adds nothing; a null arg fails the is-object test and returns "B". Anything else is cast to
	/// Dictionary&lt;string,string&gt;, throwing for other types, and each entry adds its key and a
	/// nested makeKey of its value: {a:"1"} with mtkey "k" gives "BaBTk1".
	/// </summary>
	public static string makeKey (object arg, string mtkey)
	{
		int deep = 0;
		if (++deep > 500) {
			Console.Write ("possible deep recursion attack!");
			return null;
		}
		string key = "B";

		if (arg is object) {
			if (arg == null || arg is bool) {
				key += string.Empty;
			}
			else if (arg is string || arg is int) {
				string pattern = @"/[^0-9a-z]/i";

				key = key + "T" + mtkey + Regex.Replace (arg.ToString (), pattern, string.Empty, RegexOptions.IgnoreCase);

			}

			else {
				var temDic = (System.Collections.Generic.Dictionary<string,string>)arg;
				foreach (var di in temDic) {
					key = key + di.Key + makeKey (di.Value, mtkey);
				}
			}
		}

		return key;
	}

	/// <summary>
	/// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters, two per byte.
	/// </summary>
	public static string md5(string s)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		
		byte[] t = System.Text.Encoding.UTF8.GetBytes(s);
		t = md5.ComputeHash(t);
		md5.Clear();
		string str = "";
		for (int i = 0; i < t.Length; i++)
		{
			str += System.Convert.ToString(t[i], 16).PadLeft(2, '0');
		}
		return str.PadLeft(32, '0');
	}

	/// <summary>
	/// The argument fills the TimeSpan's seconds slot, so it is read as seconds. Hours are prefixed
	/// only when isShowHours is false, and whole days are dropped. Example: 3725 gives "02:05" by
	/// default and "01:02:05" with false.
	/// </summary>
	public static string minutesToTime (int minu, bool isShowHours = true)
	{
		string resultStr = string.Empty;
		
		TimeSpan time = new TimeSpan (0, 0, minu);
		
		int hour = time.Hours;
		int minute = time.Minutes;
		int second = time.Seconds;
		
		resultStr = (!isShowHours ? getTimeCompleteNum (hour, 10) + ":" : string.Empty) + getTimeCompleteNum (minute, 10) 
			+ ":" + getTimeCompleteNum  (second, 10);
		
		return resultStr;
	}

	public static string secondsToTime (int second, bool isShowHours = true)
	{
		string resultStr = string.Empty;
		
		TimeSpan time = new TimeSpan (0, 0, second);
		
		int hour = time.Hours;
		int minute = time.Minutes;
		int second_1 = time.Seconds;
		
		resultStr = (!isShowHours ? getTimeCompleteNum (hour, 10) + ":" : string.Empty) + getTimeCompleteNum (minute, 10) 
			+ ":" + getTimeCompleteNum  (second_1, 10);
		
		return resultStr;
	}

	/// <summary>
	/// Formats as minutes:seconds:milliseconds with milliseconds padded to three digits and hours
	/// dropped; 61005 gives "01:01:005".
	/// </summary>
	public static string miSecondsToTime (int milliseconds)
	{
		string resultStr = string.Empty;
		TimeSpan time = new TimeSpan (0, 0, 0, 0, milliseconds);
		
		int minute = time.Minutes;
		int second = time.Seconds;
		int mills = time.Milliseconds;
		
		resultStr = string.Empty + getTimeCompleteNum (minute, 10) + ":" + getTimeCompleteNum (second, 10) 
			+ ":" + getTimeCompleteNum (mills, 100);
		
		return resultStr;
	}

	/// <summary>
	/// Left-pads with zeros to the width of per, e.g. (7, 10) gives "07" and (5, 100) gives "005".
	/// </summary>
	public static string getTimeCompleteNum (int num, int per = 10)
	{
		string resultStr = string.Empty + num;
		
		if (num < per) {
			string tempStr = string.Empty;
			int countTem = per.ToString ().Length - num.ToString ().Length;
			for (int i = 0; i < countTem; i++) {
				tempStr += "0";
			}
			
			resultStr = tempStr + num + string.Empty;
		}

		return resultStr;
	}

	/// <summary>
	/// Subtracts the 1970 epoch, converted to local time, from the current local time, then drops
	/// the last seven digits of the tick count (ten million ticks a second) to get whole seconds.
	/// </summary>
	public static int getSeconds ()
	{
		DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
		DateTime time2 = DateTime.Parse (System.DateTime.Now.ToString ());
		
		TimeSpan t = time2.Subtract (time);
		
		string temS = t.Ticks.ToString ();
		temS = temS.Substring (0, temS.Length - 7);
		
		return System.Convert.ToInt32 (temS);
	}

	/// <summary>
	/// Builds the jar:file URL of a file inside the Android package's assets folder.
	/// </summary>
	public static String getUrl (String name)
	{
		String url = string.Empty;
		url = "jar:file://" + Application.dataPath + "!/assets/" + name;
		
		return url;
	}

	/// <summary>
	/// time is a count of seconds as text; appending seven zeros turns it into ticks, so "60" adds
	/// one minute to the local epoch. format is a composite format such as "{0:yyyy-MM-dd}".
	/// </summary>
	public static String getDataTime (String time, String format)
	{
		String tempTime = time;
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1)); // 当地时区
		
		long lTime = long.Parse (tempTime + "0000000");
		
		TimeSpan toNow = new TimeSpan (lTime); 
		DateTime targetDt = startTime.Add (toNow);
		
		return string.Format (format, targetDt); 
		
	}

	/// <summary>
	/// 621355968000000000 is the tick count of 1970-01-01; digits 1 gives milliseconds, any other
	/// value whole seconds.
	/// </summary>
	public static string getCurTimeStamp(int digits)
	{
		long timeStamp = 0;
		if(digits == 1){
			timeStamp = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000)/10000;   //精确到毫秒 
		}
		else if( digits == 2 ){
			timeStamp = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000)/10000000; //精确到秒 
		}
		else{
			timeStamp = (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000)/10000000; //精确到秒 
		}
			
		string timeStampStr = timeStamp.ToString();
		return timeStampStr;
	}

}
