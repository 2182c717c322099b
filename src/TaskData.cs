/*
 * Holds one task read from an XML config node: its text, its award list, and an AchieveCondition
 * built from its condition list. Each condition is an AchieveData with a kind (tcid), a target, a
 * limit id and a current amount; TaskData forwards progress updates to every condition whose kind
 * and limit match. A task is finished when each condition has reached its target, and its progress
 * is the mean of its conditions' progress.
 */
using System;
using UnityEngine;
using data;

public class TaskData
{
	public int type = TaskType.TYPE_1;
	public int id;
	public string tname=string.Empty;
	public string tdesc=string.Empty;
	public string adesc=string.Empty;
	public object[] tcontents;
	public object[] acontents;
	public int maxlevel;
	public int minlevel;
	public int groupId;
	public string groupName = string.Empty;
	private bool _has_get;
	
	private AchieveCondition _achieveCondition;	
	
	public TaskData(XMLNode obj)
	{
		id = Convert.ToInt32(obj["@id"]);
		type = Convert.ToInt32(obj["@type"]);
		tname = Convert.ToString(obj["@tname"]);
		tdesc = Convert.ToString(obj["@tdesc"]);
		adesc = Convert.ToString(obj["@adesc"]);
		
		// Both are JSON arrays of arrays: conditions as [kind, target, limitId, other] and awards
		// as [type, amount].
		tcontents = JSONFXControl.getJsonStr<object[]>(Convert.ToString(obj["@tcontents"]));
		acontents =JSONFXControl.getJsonStr<object[]>(Convert.ToString(obj["@acontents"]));
		
		maxlevel = Convert.ToInt32(obj["@maxlevel"]);
		minlevel = Convert.ToInt32(obj["@minlevel"]);
		groupId  = Convert.ToInt32(obj["@groupId"]);
		
		// The condition set is built only when tcontents parsed to a non-null array; SetAmount,
		// Has_get, finish and the progress members all go through it.
		if(tcontents!=null)
		{
			_achieveCondition = new AchieveCondition(tcontents);
		}
		
	}
	
	public void SetAmount(int type,float amount,int limitId=0,int other=0)
	{
		_achieveCondition.setData(type,amount,limitId,other);
	}
	
	public float GetAmountByType(int type)
	{
		if(hasThisType(type))
		{
			return _achieveCondition.getTypeAmount(type);
		}
		return 0;
	}
	
	public int GetLimitByType(int type)
	{
		if(hasThisType(type))
		{
			return _achieveCondition.getTypeLimitId(type);
		}
		return 0;
	}

	/// <summary>
	/// Setting this, to either value, fills every condition's amount to its target; that assignment
	/// bypasses Amount, so it doesn't set the conditions' finish flags.
	/// </summary>
	public bool Has_get {
		get {
			return _has_get;
		}
		set {
			_has_get = value;
			_achieveCondition.fullAmount();
		}
	}
	
	public bool finish
	{
		get{
			return _achieveCondition.checkAllFinish();
		}
	}

	public string[] curProgressTxt
	{
		get{
			// getContactStr gives a string such as "3/10-1/2", which splits into "3/10" and "1/2".
			return _achieveCondition.getContactStr().Split('-');
		}
	}
	
	public float cueProgress
	{
		get{
			return _achieveCondition.progress;
		}
	}
	
	public bool hasThisType(int type)
	{
		return _achieveCondition.hasThisType(type);
	}
	
	/// <summary>
	/// The first award entry of that type wins; the result is 0 when there is none.
	/// </summary>
	public int getAwardAmount(int type)
	{
		for(int i=0;i<acontents.Length;i++)
		{
			object[] content = acontents[i] as object[];
			int aType = Convert.ToInt32(content[0]);
			if(aType == type)
			{
				return Convert.ToInt32(content[1]);
			}
		}
		return 0;
	}
	
	public bool hasAwardByType(int type)
	{
		for(int i=0;i<acontents.Length;i++)
		{
			object[] content = acontents[i] as object[];
			int aType = Convert.ToInt32(content[0]);
			if(aType == type)
			{
				return true;
			}
		}
		return false;
	}
}

class AchieveCondition
{
	private AchieveData[] _achieveArr = null;

	public AchieveCondition(object[] arr)
	{
		
		_achieveArr = new AchieveData[arr.Length];
		for(int i=0;i<arr.Length;i++)
		{
			AchieveData ad = new AchieveData(arr[i] as object[]);
			_achieveArr[i] = ad;
		}
	}
	
	public void setData(int type,float num,int limitId,int other)
	{
		for(int i=0;i<_achieveArr.Length;i++)
		{
			AchieveData ad = _achieveArr[i];
			if(ad.tcid == type)
			{
				// A condition with limitId 0 accepts any limit; otherwise the ids must match, so a
				// condition with limitId 3 takes SetAmount(type, n, 3) but not SetAmount(type, n,
				// 2).
				if(ad.limitId == 0 || ad.limitId == limitId)
				{
					ad.Amount = num;
				}
			}
		}
	}
	
	public void fullAmount()
	{
		foreach(AchieveData ad in _achieveArr)
		{
			ad.fullAmount();
		}
	}
	
	//构造后面显示的字符串
	public string getContactStr()
	{
		string str = string.Empty;
		
		for(int i=0;i<_achieveArr.Length;i++)
		{
			AchieveData ad = parseIndexData(i);
			if(i==0)
			{
				str += (ad.Amount + "/" +ad.target_amount);
			}
			else
			{
				str += ("-"+ad.Amount + "/" +ad.target_amount);
			}
		}
		return str;
	}
	
	public bool hasThisType(int type)
	{
		bool has = false;
		
		foreach(AchieveData ad in _achieveArr)
		{
			if(ad.tcid == type)
			{
				has = true;
				break;
			}
		}
		
		return has;
		
		
	}
	
	/// <summary>
	/// Returns the first matching condition's amount, or 0 if no condition matches.
	/// </summary>
	public float getTypeAmount(int type)
	{
		float amount =0;
		for(int i=0;i<_achieveArr.Length;i++)
		{
			AchieveData ad = _achieveArr[i];
			if(ad.tcid == type)
			{
				amount = ad.Amount;
				break;
			}
		}
		return amount;
	}
	
	public int getTypeLimitId(int type)
	{
		int tl =0;
		for(int i=0;i<_achieveArr.Length;i++)
		{
			AchieveData ad = _achieveArr[i];
			if(ad.tcid == type)
			{
				tl = ad.limitId;
				break;
			}
		}
		return tl;
	}
	
	public bool checkAllFinish()
	{
		bool isFinish = true;
		for(int i=0;i<_achieveArr.Length;i++)
		{		
			AchieveData ad = parseIndexData(i);
			if(ad != null)
			{
				if(!ad.finish)
				{
					isFinish = false;
					break;
				}
			}
		}
		
		return isFinish;
	}
	
	public float progress
	{
		get{
			float total = _achieveArr.Length;
			float p=0;
			for(int i=0;i<_achieveArr.Length;i++)
			{
				AchieveData ad = _achieveArr[i];
				p+=ad.progress;
			}
			// The mean of per-condition progress, capped at 1: conditions at 0.5 and 1 give 0.75.
			return Mathf.Min(p/total,1);
		}
	}

	private AchieveData parseIndexData(int index)
	{
		AchieveData a = null;
		if(_achieveArr !=null)
		{
			a = _achieveArr[index];
		}
		return a;
	}
}

class AchieveData
{
	public int tcid=0;
	public float target_amount=0; 
	public int limitId =0;
	public int other=0;
	private float _amount=0f;
	public bool finish=false;
	
	public AchieveData(object[] arr)
	{
		for(int i=0;i<arr.Length;i++)
		{
			tcid = Convert.ToInt32(arr[0]);
			target_amount = Convert.ToSingle(arr[1]);
			limitId = Convert.ToInt32(arr[2]);
			other = Convert.ToInt32(arr[3]);
			
			_amount = 0;
		}
	}
	
	public void fullAmount()
	{
		_amount = target_amount;
	}
	
	public float Amount
	{
		get
		{
			return _amount;
		}
		
		set
		{
			_amount = value;
			// Clamps to the target and latches finish: with target 10, setting 12 stores 10, and a
			// later lower value leaves finish true.
			if(_amount >= target_amount)
			{
				_amount = target_amount;
				finish = true;
			}
		}
	}
	
	
	public float progress
	{
		get{
			if(finish)
			{
				return 1;
			}
			else
			{
				// Before finishing, progress is amount over target, so 4 of 10 gives 0.4.
				return Mathf.Min(_amount/target_amount,1);
			}
		}
	}
	
	
}
