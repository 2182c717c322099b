/*
 * Holds one day's money figure. Setting date parses a "year-month-day" string into fields and a
 * day count, and reading it rebuilds the string without zero padding.
 */
using UnityEngine;

namespace data
{
public class EconomicGamItemData
{
public string id;
public int year;
public int month;
public int day;
public int num;
public int money;

public EconomicGamItemData()
{
}

public string date
{
	set
	{
		id = value;
		string[] dateArr = value.Split('-');
		year = System.Convert.ToInt32(dateArr[0]);
		month = System.Convert.ToInt32(dateArr[1]);
		day = System.Convert.ToInt32(dateArr[2]);
		num = StatisticsConfig.changeToDay(year,month,day);
	}
	get
	{
		return year+"-"+month+"-"+day;
	}
}
}
}
