using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Login reply, the timed online gift and the exchange-centre requests.
/// </summary>
public partial class HttpCaller
{
	public const string Url_Offline_Award = "?m=member&p=rewards&cmd=active";
	public const string Url_Exchange_Daily_Task = "?m=exchange&p=exchange&cmd=dailyTask";
	public const string Url_Exchange_Task_Reward = "?m=exchange&p=exchange&cmd=completeDailyTask";
	public const string Url_Exchange_Left_Count = "?m=exchange&p=exchange&cmd=propsInfo";
	public const string Url_Exchange_Do = "?m=exchange&p=exchange&cmd=exchange";
	public const string Url_Exchange_Log = "?m=exchange&p=exchange&cmd=exchangeLog";

	/// <summary>
	/// success holds the PlayerData keys plus "isNewer" (1 for a new account), "cdn" (the base
	/// of the resource files) and "awardNext" (Unix time of the next online gift). The new player
	/// is broadcast under Url_Login; AppController takes it from there (level, cache, lobby).
	/// </summary>
	private void onLoginHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			PlayerData player = new PlayerData();
			player.SetData(dictionary);
			if (dictionary.ContainsKey("isNewer"))
			{
				player.IsNewer = Convert.ToInt32(dictionary["isNewer"]) == 1;
			}
			if (dictionary.ContainsKey("cdn"))
			{
				Http_Res = Convert.ToString(dictionary["cdn"]);
			}
			if (dictionary.ContainsKey("awardNext"))
			{
				AppController.Instance.XData.AwardNext = Convert.ToInt32(dictionary["awardNext"]);
			}
			AppConfig.Instance.Mid = player.Mid;
			AppConfig.Instance.Mtkey = player.Mtkey;
			// Set before the broadcast: LoginView's listener runs first and reads it.
			AppController.Instance.Player = player;
			_loader.Boardcast(Url_Login, player);
		}
	}

	/// <summary>
	/// Claims the timed online gift: success {money (the gift), next (Unix time of the next
	/// gift)}. Broadcasts the gift amount.
	/// </summary>
	public void CallOfflineAward()
	{
		string url = GetUrl(Url_Offline_Award);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onOfflineAwardHandler);
	}

	private void onOfflineAwardHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			int money = Convert.ToInt32(dictionary["money"]);
			AppController.Instance.Player.Money += money;
			AppController.Instance.XData.AwardNext = Convert.ToInt32(dictionary["next"]);
			_loader.Boardcast(Url_Offline_Award, money);
		}
	}

	/// <summary>
	/// Daily exchange-task progress: success {progress {tid: count}, complete {tid: 1}, ver}.
	/// Broadcasts the exchange config version (0 when the reply failed).
	/// </summary>
	public void CallExchangeTaskProgress()
	{
		string url = GetUrl(Url_Exchange_Daily_Task);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			int ver = 0;
			if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
			{
				AppController.Instance.XData.exchangeData.setExchangeTaskData(dictionary["progress"] as Dictionary<string, object>, dictionary["complete"] as Dictionary<string, object>);
				ver = Convert.ToInt32(dictionary["ver"]);
			}
			_loader.Boardcast(Url_Exchange_Daily_Task, ver);
		});
	}

	/// <summary>
	/// Goods left to exchange: success {props {eid: left}, ver}. Broadcasts the config version.
	/// </summary>
	public void CallLeftCount()
	{
		string url = GetUrl(Url_Exchange_Left_Count);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			int ver = 0;
			if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
			{
				AppController.Instance.XConfig.exchangeConfig.setLeftCount(dictionary["props"] as Dictionary<string, object>);
				ver = Convert.ToInt32(dictionary["ver"]);
			}
			_loader.Boardcast(Url_Exchange_Left_Count, ver);
		});
	}

	/// <summary>
	/// Exchanges one item: success {flag, money (prize chips), log {id, mid, eid, mark, status,
	/// mtime}}. The whole reply is broadcast; flag 302-305 are the ExchangeErrorCode refusals.
	/// </summary>
	public void CallDoExchange(int eid)
	{
		string url = GetUrl(Url_Exchange_Do);
		HttpBuilder builder = getBuilder();
		builder.AddParams("eid", eid);
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			_loader.Boardcast(Url_Exchange_Do, parser.Success);
		});
	}

	/// <summary>
	/// Exchange records: success {log [record], ver}. Broadcasts the config version.
	/// </summary>
	public void CallExchangeLog()
	{
		string url = GetUrl(Url_Exchange_Log);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			int ver = 0;
			if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
			{
				AppController.Instance.XData.exchangeData.setRecordData(dictionary["log"] as object[]);
				ver = Convert.ToInt32(dictionary["ver"]);
			}
			_loader.Boardcast(Url_Exchange_Log, ver);
		});
	}

	/// <summary>
	/// Claims a daily exchange task's coupons. Broadcasts the reply flag (1, or 300/301).
	/// </summary>
	public void CallExchangeTaskReward(int tid)
	{
		string url = GetUrl(Url_Exchange_Task_Reward);
		HttpBuilder builder = getBuilder();
		builder.AddParams("tid", tid);
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			int flag = dictionary.ContainsKey("flag") ? Convert.ToInt32(dictionary["flag"]) : 0;
			_loader.Boardcast(Url_Exchange_Task_Reward, flag);
		});
	}
}
