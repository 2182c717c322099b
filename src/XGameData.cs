/*
 * Session state received from the hall server: resource versions, sign-in data, room lists,
 * payment packages, first-pay state, ad switches and a server clock. SetData applies whichever
 * keys a payload contains and leaves the rest unchanged. Parts of it depend on other state: the
 * room lock table needs the player's level, and first-pay reads the first bankrupt package. The
 * room helpers check the player's level and money against each place to pick, lock or unlock
 * rooms.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using data;
public class XGameData
{
	private DateTime serverTime;
	private DateTime localTime;
	public HallLoginData hallLoginData;
	public int LevelUpAward = 0;
	public GamePlaceData PlaceData = null;
	public ChipData[] Payment;//礼包数据
	public ResVersion RVersions;//文件的版本
	public List<int> LstShield;//需要屏蔽掉的手机功能列表
	public ClientVersion CVersion;
	public int ApkReady;
	public int SignDays;
	public bool IsSign;
	public SignData[] Signs = null;
	public bool NoSign = false;
	public string TempPointName = string.Empty;

	public FirstPay mFirstPay;
	public bool userCancelEnterRoom =  false;
	
	public BackHallAutoEnterData backHallAutoEnterData;

	//已解锁的房间 key --- GamePlace 的minLv, value --- 对应的GamePlace。
	private Dictionary<int,GamePlace> _roomLockStatus ;

	public bool isNewerStatistics = false; //新手引导 统计
	double lastStatisticsTime; //新手引导 统计
	public List<int> FilterPayModes;
	public bool AdLogin;
	public bool AdQuite;
	public int AwardNext;//下次在线礼包时间(unix)
	private MyExchangeData _exchangeData;
	public XGameData()
	{
	}

	/// <summary>
	/// The exchange centre's task progress and records. Made on first use, so the exchange config
	/// must be loaded by then: it takes its tasks from there.
	/// </summary>
	public MyExchangeData exchangeData
	{
		get
		{
			if (_exchangeData == null)
			{
				_exchangeData = new MyExchangeData();
			}
			return _exchangeData;
		}
	}

	public DateTime CurrentTime
	{
		get
		{ 
			// Adds the local time elapsed since RecordTime to the recorded server time; if server
			// time T was recorded 90 seconds ago, this returns T plus 90 seconds.
			return serverTime.Add(DateTime.Now - localTime);
		}
	}

	/// <summary>
	/// Marks the local clock at the moment the server timestamp arrives, which is what CurrentTime
	/// measures from.
	/// </summary>
	public void RecordTime(DateTime server)
	{
		serverTime = server;
		localTime = DateTime.Now;
	}

	public bool IsLatestVersion
	{
		get
		{
			// True when the server's version code is at or below this app's, so an equal code
			// counts as latest.
			return CVersion.VersionCode <= AppConfig.Instance.VersionCode;
		}
	}

	public void SetData(Dictionary<string, object> data)
	{

		if (data.ContainsKey("bulletinver"))
		{
			RVersions.VerNotice = Convert.ToInt32(data["bulletinver"]);
		}
		if (data.ContainsKey("rulever"))
		{
			RVersions.VerRoles = Convert.ToInt32(data["rulever"]);
		}
		if (data.ContainsKey("payment"))
		{
			RVersions.VerChips = Convert.ToInt32(data["payment"]);
		}
		if (data.ContainsKey("propResourceVer"))
		{
			RVersions.VerCue = Convert.ToInt32(data["propResourceVer"]);
		}
		if (data.ContainsKey("propCueVer"))
		{
			RVersions.VerGoods = Convert.ToInt32(data["propCueVer"]);
		}
		if (data.ContainsKey("taskVer"))
		{
			RVersions.VerTasks = Convert.ToInt32(data["taskVer"]);

		}
		if (data.ContainsKey("loginstate"))
		{
			Dictionary<string, object> signDict = data["loginstate"] as Dictionary<string, object>;
			if (signDict.ContainsKey("days"))
			{
				this.SignDays = Convert.ToInt32(signDict["days"]);
			}
			if (signDict.ContainsKey("recv"))
			{
				// recv true means the award can still be received, so IsSign is the inverse.
				this.IsSign = !((bool)signDict["recv"]);
			}

		}
		if (data.ContainsKey("loginconf"))
		{
			object[] arr = data["loginconf"] as object[];
			int len = arr.Length;
			Signs = new SignData[len];
			for (int i = 0; i < len; i++)
			{
				Signs[i] = new SignData();
				Signs[i].SetData(arr[i] as Dictionary<string, object>);
			}
		}
		if (data.ContainsKey("games"))
		{
			object[] arr = data["games"] as object[];
			PlaceData = new GamePlaceData();
			PlaceData.SetPlaceData(arr);
			// AppController.Instance.Player must already be set, since the unlock table is built
			// from its current level.
			createRoomLockStatus(AppController.Instance.Player.Level);
		}


		//--------------------------------------------------
		if (data.ContainsKey("bankrupt"))
		{
			object[] arr = data["bankrupt"] as object[];
			int len = arr.Length;
			Payment = new ChipData[len];
			for (int i = 0; i < len; i++)
			{
				Payment[i] = new ChipData();
				// Payment[i] is an array element, so SetData on the struct writes into the array
				// rather than into a copy.
				Payment[i].SetData(arr[i] as Dictionary<string, object>);
			}

		}
		if (data.ContainsKey("levelCfg"))
		{
			Dictionary<string, object> itemDict = data["levelCfg"] as Dictionary<string, object>;
			if (itemDict != null)
			{
				if (itemDict.ContainsKey("money"))
				{
					LevelUpAward = Convert.ToInt32(itemDict["money"]);
				}
			}
		}
		if (data.ContainsKey("firstPayState"))
		{
			mFirstPay.SetData (data ["firstPayState"] as Dictionary<string, object>);
			// Relies on Payment being filled, which is why bankrupt is parsed above; without
			// bankrupt in this payload, Payment comes from an earlier call.
			mFirstPay.pay  = Payment[0];
		}

		if (data.ContainsKey("update")) 
		{
			this.CVersion.SetData(data["update"] as Dictionary<string,object>);
		}


        // 支付方式显示过滤
        if (data.ContainsKey("payModesFilter"))
        {
            FilterPayModes = new List<int>();
            var list = data["payModesFilter"] as object[];
            foreach (var payMode in list)
            {
                FilterPayModes.Add(Convert.ToInt32(payMode));
            }
        }

        if (data.ContainsKey("adControl")) 
        {
            var temp = data["adControl"] as Dictionary<string, object>;
            // Any nonzero value turns the switch on.
            AdLogin = Convert.ToInt32(temp["login"]) == 0 ? false : true;
            AdQuite = Convert.ToInt32(temp["quit"]) == 0 ? false : true;
        }


	}

	public int CheckGamePlace(GamePlace place)
	{
		PlayerData user = AppController.Instance.Player;
		// Checks run in this order and the first match wins. An earn-chip place with money at or
		// above MaxChips gives 6. Then come 4 for below MinLevel, 5 for above a nonzero MaxLevel,
		// 2 for below MinChips and 3 for above a nonzero MaxChips. Passing all of them gives 0.
		if (user.Money >= place.MaxChips && place.PlaceType == GameType.EarnChip)
		{
			return 6;
		}
		if (user.Level < place.MinLevel)
		{
			return 4;
		}
		if (place.MaxLevel != 0 && user.Level > place.MaxLevel)
		{
			return 5;
		}
		if (user.Money < place.MinChips)
		{
			return 2;
		}
		if (place.MaxChips != 0 && user.Money > place.MaxChips)
		{
			return 3;
		}
		return 0;
	}

	/// <summary>
	/// 智能推荐房间
	/// </summary>
	/// <returns>The fit game place.</returns>
	public GamePlace GetFitGamePlace()
	{
		List<GamePlace> lst = PlaceData.MoneyPlaces;
		GamePlace place;
		int count = lst.Count;
		// Walks MoneyPlaces from last to first and returns the first place that passes every
		// check, so later entries win; if none passes, it returns default(GamePlace).
		for (int i = count - 1; i >= 0; i--)
		{
			place = lst[i];
			if (CheckGamePlace(place) == 0)
			{
				return place;
			}
		}
		return default(GamePlace);

	}

	/// <summary>
	/// 选择合适的支付挡位
	/// </summary>
	/// <returns>The fit payment.</returns>
	/// <param name="chips">Chips.</param>
	public ChipData GetFitPaymentData(int chips)
	{
		int len = this.Payment.Length;
		ChipData itemData;
		// Picks the first package whose Amount is strictly above chips. With amounts 1000, 5000
		// and 20000, chips of 5000 give the 20000 package. If no amount exceeds chips, the first
		// package is returned.
		for (int i = 0; i < len; i++)
		{
			itemData = this.Payment[i];
			if (itemData.Amount > chips)
			{
				return itemData;
			}
		}
		return this.Payment[0];
	}


	/// <summary>
	/// 创建房间上锁状态集合
	/// </summary>
	/// <param name="level">等级</param>
	private void createRoomLockStatus(int level)
	{
		// Keyed by MinLevel, so places sharing a minimum level take a single slot.
		_roomLockStatus = new Dictionary<int, GamePlace>();


		foreach(GamePlace gp in PlaceData.PowerPlaces)
		{

			if (level >= gp.MinLevel)
			{
				_roomLockStatus[gp.MinLevel] = gp;

			}

		}

		// Money and match places are added after power places, so on a shared MinLevel the later
		// list's place wins.
		foreach(GamePlace gp in PlaceData.MoneyPlaces)
		{
			
			if (level >= gp.MinLevel)
			{
				_roomLockStatus[gp.MinLevel] = gp;
				
			}

		}

		foreach(GamePlace gp in PlaceData.MatchPlaces)
		{
			
			if (level >= gp.MinLevel)
			{
				_roomLockStatus[gp.MinLevel] = gp;
				
			}
			
		}
		
	}


	/// <summary>
	/// 检查房间开锁的情况，如果有开锁房间立即返回房间GamePlace
	/// </summary>
	/// <returns>The new unlock.</returns>
	/// <param name="level">Level.</param>
	public GamePlace CheckNewUnlock(int level)
	{
		// Returned as is when nothing new unlocks, so callers get a fresh GamePlace rather than
		// null.
		GamePlace newP = new GamePlace();

		foreach(GamePlace gp in PlaceData.PowerPlaces)
		{
			// Only places whose MinLevel is reached and not yet a key are added. When several
			// unlock at once, all are recorded and the last one found is returned.
			if (level >= gp.MinLevel && !_roomLockStatus.ContainsKey(gp.MinLevel))
			{
				_roomLockStatus[gp.MinLevel] = gp;
				newP = gp;
			}
		}
		foreach(GamePlace gp in PlaceData.MoneyPlaces)
		{
			if (level >= gp.MinLevel && !_roomLockStatus.ContainsKey(gp.MinLevel))
			{
				_roomLockStatus[gp.MinLevel] = gp;
				newP = gp;
			}
		}
		foreach(GamePlace gp in PlaceData.MatchPlaces)
		{
			if (level >= gp.MinLevel && !_roomLockStatus.ContainsKey(gp.MinLevel))
			{
				_roomLockStatus[gp.MinLevel] = gp;
				newP = gp;
			}
		}

		return newP;

	} 


	/// <summary>
	/// 新手引导统计
	/// </summary>
	/// <param name="stepName">Step name.</param>
	public void needStatistics(string stepName)
	{
		if (this.isNewerStatistics) 
		{
		
			double t = Time.time;

			this.lastStatisticsTime =  t;

			Dictionary<string,string> data = new Dictionary<string, string>();

			data.Add("guide_step",stepName);

			// Sends the step as a one-entry JSON object under guide_step; nothing is sent while
			// isNewerStatistics is false.
			ExtendInterface.CallAnalyticsEvent("new_player_guide",JSONFXControl.getJsonString(data));


		}


	}






}
