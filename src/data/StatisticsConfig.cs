/*
 * Static date helpers. changeToDay turns a date into days since the 1970 epoch through
 * DateTimeToUTC. changeToYear adds days to a date and formats the result as "yyyy-MM-dd".
 */
using System;
using UnityEngine;

namespace data
{
public class StatisticsConfig
{
	public static int[] MONTH = new int[]{1,3,5,7,8,10,12};
public StatisticsConfig()
{
}

public static int changeToDay(int year,int month,int day)
{
	DateTime dt = new DateTime(year,month,day);
	int tt = dt.DayOfYear;

	// Convert.ToInt32 rounds the fractional day left by the time-zone shift to the nearest whole
	// number.
	return System.Convert.ToInt32(DateTimeToUTC(dt));
}

public static string changeToYear(int yearOld,int monthOld,int dayOld,int days)
{
	DateTime dt = new DateTime(yearOld,monthOld,dayOld);
	dt = dt.AddDays(days);

	string d = dt.ToString("yyyy-MM-dd");
	return d;
}

public static double DateTimeToUTC(DateTime vDate)
{
	TimeZone zone = TimeZone.CurrentTimeZone;//取出当前时区
	// A DateTime built from year, month and day has unspecified kind, which ToUniversalTime treats
	// as local, so the result depends on the machine's time zone.
	vDate = vDate.ToUniversalTime();//转为格标准时
	
	DateTime St = new DateTime(1970,1,1);//初始时间
	
	return vDate.Subtract(St).TotalDays;
}

public static DateTime UTCToDateTime (double l)
{
	DateTime time = new DateTime (1970, 1, 1, 0, 0, 0);
	// l is counted in seconds from the 1970 epoch, and the result is converted to local time.
	time = time.AddSeconds (l);
	return time.ToLocalTime ();
}
}
}
