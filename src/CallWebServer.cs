/*
 * Drives every web-server request for the client: it builds JSON-like parameter strings from the
 * shared globalConfig, sends them through webServer, and has each callback copy the response into
 * globalConfig and then raise a dispatcher event. Startup runs Start, then changLevel, then
 * autoLoginElvevexID. That either logs in with a stored mid and mtkey or asks the server whether
 * the device has an account ID, and every successful path ends in guestLoginBack. guestLoginBack
 * fills selfData, server ports, statistics and tasks, then changePlatid settles the platid. It
 * swaps 208 and 221 inside platidArr and writes the matching entry of pay_appidArr, which the
 * pay-center request later reads by the same index.
 */
using UnityEngine;
using System.Collections.Generic;
using data;
using System;

public class CallWebServer : MonoBehaviour 
{
	/// <summary>
	/// Every request and upload in this class goes through this component, and its error event is
	/// hooked once in Start.
	/// </summary>
	public WebServer webServer;
	public GlobalConfig globalConfig;
	public XMLLoader xmlLoader;
	/// <summary>
	/// Set to the device's unique identifier in changLevel before any login request is built, since
	/// every login parameter string embeds it.
	/// </summary>
	public string mobid = string.Empty;
	string baseMid = string.Empty;
	// Use this for initialization
	void Start () 
	{
		// Keeps this object alive through the scene load in changLevel, so callbacks that arrive
		// after the switch still reach it.
		DontDestroyOnLoad(gameObject);
		// Any failed call clears isNetWork and raises phpCallFail through callServerError.
		webServer.callErrorFun+=new WebServer.callWebServerError(callServerError);
		// Startup always begins as a guest (platid 208 with elvevexIDUser 0); changePlatid may
		// switch this once the login response arrives.
		globalConfig.platid = 208;
        globalConfig.elvevexIDUser = 0;
        globalConfig.publishUISetting.LoadingFaceShow(true);
		changLevel();
	}
	//跳转到联网之后进入的页面（Login）
	void changLevel()
	{
        if (Debug.isDebugBuild) { Debug.Log(Application.platform); } 
		Application.LoadLevel(1);
		// Must be set before autoLoginElvevexID runs, because the request strings below include
		// mobid.
		mobid = SystemInfo.deviceUniqueIdentifier;
        autoLoginElvevexID();
		loadXML();
	}

    //自动登陆BoyaaID
    public void autoLoginElvevexID()
    {
        // These two keys are written by changePlatid after a login with platid 221, so they are
        // empty or zero until such a login has happened.
        int mid = PlayerPrefs.GetInt("forElvevexIDMid");
        string key = PlayerPrefs.GetString("forElvevexIDMtkey");
        string store = PlayerPrefs.GetString("bidRegist");
        // The stored value is split as email_phone. For example "x_y" gives email "x" and phone
        // "y"; a value with no underscore gives one part, so both stay empty.
        string[] bidReg = store.Split('_');
        string emailStore = string.Empty;
        string phoneStore = string.Empty;
        if (bidReg.Length > 1)
        {
            emailStore = bidReg[0];
            phoneStore = bidReg[1];
        }
    
        if (Debug.isDebugBuild) { Debug.Log("store=" + store + " email=" + emailStore + " phone=" + phoneStore); } 
        // Auto login needs a stored key, a nonzero mid and at least one of email or phone;
        // otherwise the server is asked whether this device already has an account ID.
        if (string.IsNullOrEmpty(key) || mid == 0 || (string.IsNullOrEmpty(emailStore) && string.IsNullOrEmpty(phoneStore)))
        {
            callIsHaveElvevexID(SystemInfo.deviceUniqueIdentifier);
        }
        else
        {
            string param = "{'did':'" + globalConfig.did 
			+ "','param':{'mid':'" + mid.ToString() + "','mtkey':'" + key
                + "','appid':'" + globalConfig.appid
                + "','appkey':'" + globalConfig.appkey
                + "','mobid':'" + mobid + "'}}";
			webServer.call(WebServer.LOGIN_AUTO_BOYAAID,param,new WebServer.callWebServerBack(backAutoLogin));
        }
    }
    /// <summary>
    /// A missing flag becomes -1, so it takes the same path as any nonzero flag and is handed to
    /// guestLoginBack as a full login response. Only a flag of 0 falls back to the device lookup.
    /// </summary>
    void backAutoLogin(Dictionary<string, object> data)
    {
        int flag = 0;
        if (data.ContainsKey("flag"))
        {
            flag = (int)data["flag"]; 
        }
        else 
        {
            flag = -1;
        }
        if (flag != 0)
        {
            guestLoginBack(data);
        }
        else
        {
            if (Debug.isDebugBuild) { Debug.Log("callIsHaveElvevexID   flag=" + flag); } 
            callIsHaveElvevexID(SystemInfo.deviceUniqueIdentifier);
        }
    }
    //查看考虑用户是否登陆过BoyaaID
    public void callIsHaveElvevexID( string id)
    {
        string param = "{'sid':'" + globalConfig.platid 
		+"','did':'" + globalConfig.did + "','param':{'uid':'" + id
            +"','appid':'" + globalConfig.appid +"','appkey':'" + globalConfig.appkey
            +"','mobid':'" + mobid  + "'}}";
		webServer.call(WebServer.LOGIN_IS_HAVE_BOYAAID,param,new WebServer.callWebServerBack(getPhpBackIsElvevexID));
    }
    /// <summary>
    /// Handles the device lookup. A nonzero flag means the server has a record, and the record's
    /// userInfo decides between the account-ID path and a guest login. A zero or missing flag
    /// builds a local guest profile and logs in as a guest.
    /// </summary>
    void getPhpBackIsElvevexID(Dictionary<string, object> data)
    {
        // The flag stays false until guestLoginBack sets it to true on a successful login.
        globalConfig.isNetWork = false;
        UserData newData = globalConfig.selfWhileData;
        newData = new UserData();
        int flag = 0;
        string id = SystemInfo.deviceUniqueIdentifier;
        string bid = string.Empty;
        if (data.ContainsKey("flag"))
        {
            flag = (int)data["flag"];   
        }
        if (flag != 0)
        {
            Dictionary<string, object> info = (Dictionary<string, object>)data["userInfo"];
            newData.setWhileData(info);
            //如果登陆过BoyaaID
            if (!string.IsNullOrEmpty(newData.boyaaid))
			{
				//修改已经游客登陆过  然而又进行BoyaaID初始化的情况
				int isGuestIndex = Array.IndexOf(globalConfig.platidArr, 208);
				if (isGuestIndex >= 0)
				{
					globalConfig.platidArr[isGuestIndex] = 221;
                    // This bound check keeps the write inside pay_appidArr when that array is
                    // shorter than platidArr.
                    if (isGuestIndex <= globalConfig.pay_appidArr.Length - 1)
                    {
                        globalConfig.pay_appidArr[isGuestIndex] = globalConfig.elvevex_pay_appid;
                    }
				}
                // No login request is sent on this branch, and newData is not stored in
                // globalConfig here; the listener of elvevexIDHadLogin takes over.
                events.ProcessEventDispatcher.Instance().elvevexIDHadLogin();
			}
            else
            {
                bid = string.Empty;
                globalConfig.selfWhileData = newData;
                callGuest(id, bid);
            }
        }
        else
        {
            bid = string.Empty;
            // The default guest name is the device name on iPhone and a localized guest label
            // elsewhere, and the default starting money is 2000.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                newData.name = SystemInfo.deviceName;
            }
            else
            {
                newData.name = LangConfig.getString((int)LangType.Account_Guest);
            }
            newData.money = 2000;
            newData.boyaaid = string.Empty;
            globalConfig.selfWhileData = newData;
            callGuest(id, bid);
        }
    }
	//用户如果登陆的是手机……游戏中心则需要插入这边数据
	public void callPhpInsertElvevexID(string bid, string id) 
	{
		string param = "{'sid':'" + globalConfig.platid 
		+ "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" + id + "','param':{'bid':'" + bid
            + "','appid':'" + globalConfig.appid + "','appkey':'" + globalConfig.appkey
            + "','mobid':'" + mobid  + "'}}";
		webServer.call(WebServer.INSERT_BOYAAID,param,new WebServer.callWebServerBack(getPhpBackInsertElvevexID));
	}
	/// <summary>
	/// Both outcomes end as an account-ID user (platid 221) followed by a fresh login through
	/// callPhp. Flags -2 (already bound) and -1 (system error) reuse the existing selfWhileData.
	/// Any other result first replaces selfWhileData from the returned userInfo.
	/// </summary>
	void getPhpBackInsertElvevexID(Dictionary<string, object> data)
	{
		int flag = 0;
		if(data.ContainsKey("flag"))
		{
			flag = (int)data["flag"];
		}
		else
		{
			if (Debug.isDebugBuild) { Debug.Log("php wrong!"); } 
		}
        //插入之前要登出游戏之旅单机的账号
        if (globalConfig.platid == 209)
        {
            NativeInterface.Logout91();
        }
        else if (globalConfig.platid == 211)
        {
            NativeInterface.LogoutQQ();
        }
        if (flag == -2 || flag == -1)//-2.该BOYAAID已被绑定，-1.系统错误
        {
			globalConfig.platid = 221;
			int isGuestIndex = Array.IndexOf(globalConfig.platidArr, 208);
			if (isGuestIndex >= 0)
			{
				globalConfig.platidArr[isGuestIndex] = 221;
                if (isGuestIndex <= globalConfig.pay_appidArr.Length - 1)
                {
                    globalConfig.pay_appidArr[isGuestIndex] = globalConfig.elvevex_pay_appid;
                }
			}
            globalConfig.elvevexIDUser = 1;
            callPhp(SystemInfo.deviceUniqueIdentifier, globalConfig.selfWhileData.boyaaid);
        }
        else 
        {
			//修改标记内容
			globalConfig.elvevexIDUser = 1;
            globalConfig.platid = 221;
			int isGuestIndex = Array.IndexOf(globalConfig.platidArr, 208);
			if (isGuestIndex >= 0)
			{
				globalConfig.platidArr[isGuestIndex] = 221;
                if (isGuestIndex <= globalConfig.pay_appidArr.Length - 1)
                {
                    globalConfig.pay_appidArr[isGuestIndex] = globalConfig.elvevex_pay_appid;
                }
			}
			
            UserData newData = globalConfig.selfWhileData;
            newData = new UserData();
            Dictionary<string, object> info = (Dictionary<string, object>)data["userInfo"];
            newData.setWhileData(info);
            globalConfig.selfWhileData = newData;
            callPhp(SystemInfo.deviceUniqueIdentifier, globalConfig.selfWhileData.boyaaid);
        }
	}
    /// <summary>
    /// Hooked to webServer's error event in Start, so it runs for every failed call made by this
    /// class.
    /// </summary>
    private void callServerError()
    {
        globalConfig.isNetWork = false;
		events.ProcessEventDispatcher.Instance().phpCallFail();
    }
    /// <summary>
    /// Forces guest mode before logging in. It sets platid to 208, clears elvevexIDUser, and turns
    /// any 221 slot in platidArr back into 208 with the guest pay appid. The boyaaid argument is
    /// passed on unchanged to callPhp.
    /// </summary>
    public void callGuest(string id, string boyaaid = "")
	{
		globalConfig.platid = 208;
        globalConfig.elvevexIDUser = 0;
		int isElvevexIndex = Array.IndexOf(globalConfig.platidArr, 221);
		if (isElvevexIndex >= 0)
		{
			globalConfig.platidArr[isElvevexIndex] = 208;
            if (isElvevexIndex <= globalConfig.pay_appidArr.Length - 1)
            {
                globalConfig.pay_appidArr[isElvevexIndex] = globalConfig.guest_pay_appid;
            }
		}
		
        callPhp(id, boyaaid);
	}

	/// <summary>
	/// Starts the main login request, whose answer goes to guestLoginBack. isUserDataCompelte is
	/// cleared first so that other code can see that user data is being reloaded.
	/// </summary>
	public void callPhp(string id, string bid="")
	{
		globalConfig.isUserDataCompelte = false;
		baseMid = id;
        string param = "{'sid':'" + globalConfig.platid 
		+ "','did':'" + globalConfig.did + "','param':{'uid':'" + id + "','bid':'"+bid
            + "','appid':'" + globalConfig.appid + "','appkey':'" + globalConfig.appkey
            + "','mobid':'" + mobid  + "'}}";
		webServer.call(WebServer.GUEST_LOGIN,param,new WebServer.callWebServerBack(guestLoginBack));
	}

	/// <summary>
	/// Completes every login path. The response must contain aUser and ServerInfo, and aVersion as
	/// well, because updateVersionComplete is called directly with this same dictionary. aMessage,
	/// openStatus, dataVar and idcard are optional, and each one is applied only when it is
	/// present.
	/// </summary>
	void guestLoginBack(Dictionary<string, object> data)
	{
		globalConfig.isNetWork = true;
		Dictionary<string, object> userData = (Dictionary<string, object>)data["aUser"];
		globalConfig.selfData = new UserData();
		globalConfig.selfData.setData(userData);

		if(data.ContainsKey("aMessage")){
			Dictionary<string, object> aMessage = (Dictionary<string, object>)data["aMessage"];
			globalConfig.uiData.setData(aMessage);
		}
		if(data.ContainsKey("openStatus")){
			Dictionary<string, object> openStatus = (Dictionary<string, object>)data["openStatus"];
			globalConfig.statusData.setData(openStatus);
		}
		if(data.ContainsKey("dataVar")){
			Dictionary<string, object> dataVar = (Dictionary<string, object>)data["dataVar"];
			globalConfig.varData.setData(dataVar);
		}
        if (data.ContainsKey("idcard"))
        {
            Dictionary<string, object> idcardDic = (Dictionary<string, object>)data["idcard"];
            // Each idcard value is converted with Convert.ToInt32, so it may arrive as either a
            // number or a numeric string. A value of 1 turns the flag on and anything else turns
            // it off.
            globalConfig.selfData.isOpenAddict =  Convert.ToInt32(idcardDic["open"])==1;
            globalConfig.selfData.isRegIdCard =  Convert.ToInt32(idcardDic["getIdCard"])==1;
            globalConfig.selfData.onlineTime = Convert.ToInt32(idcardDic["getIdCardTime"]);
        }
		//游客用户获得系统昵称
		if (globalConfig.platid == 208 || globalConfig.platid == 221)
		{
			// On these platforms an empty name becomes the localized system nickname; on any other
			// platform nick simply copies name, even when it is empty.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (globalConfig.selfData.name.Length <= 0)
				{
					string nicheng = LangConfig.getString((int)LangType.StringManagerSystemNickName);
					globalConfig.selfData.nick = nicheng;
				}
				else
				{
					globalConfig.selfData.nick = globalConfig.selfData.name;
				}
			}
			else
			{
				globalConfig.selfData.nick = globalConfig.selfData.name;
			}
		}
		else
		{
			// Platids other than 208 and 221 fall back to globalConfig.nickName when the server
			// name is empty.
			if (globalConfig.selfData.name.Length <= 0)
			{
				globalConfig.selfData.nick = globalConfig.nickName;
			}
			else 
			{
				globalConfig.selfData.nick = globalConfig.selfData.name;
			}
		}
		
		//用户统计信息
		StatisticsManager sguan = globalConfig.statisticsManager;
		// Statistics and tasks are reset before the new mid is assigned, so nothing carries over
		// from a previous account.
		sguan.reset();
		sguan.mid = globalConfig.selfData.mid;
		sguan.name = globalConfig.selfData.nick;
		EconomicGamItemData zhouguan = new EconomicGamItemData();
		zhouguan.date = webServer.date;
		zhouguan.money = globalConfig.selfData.money;
		sguan.setEconomicGamItemData(zhouguan);
		
		//任务
		TaskManager tManage = globalConfig.taskManager;
		tManage.resert();
		tManage.selfMid = globalConfig.selfData.mid;
		tManage.level = globalConfig.selfData.level;
		
		//单机今日情况
		globalConfig.curDate = webServer.date;
		
		//大厅和房间的IP端口
		Dictionary<string, object> serverInfo = (Dictionary<string, object>)data["ServerInfo"];
		Dictionary<string, object> hall = (Dictionary<string, object>)serverInfo["hallServer"];
		// Both IPs come from the fixed WebServer.SOCKET_IP, and only the ports are taken from the
		// response. The room server gets a port range from port_s to port_e.
		globalConfig.HallIP = WebServer.SOCKET_IP;
		globalConfig.HallPort = (int)hall["port"];
		Dictionary<string, object> room = (Dictionary<string, object>)serverInfo["roomServer"];
		globalConfig.RoomIP = WebServer.SOCKET_IP;
		globalConfig.RoomPort_s = (int)room["port_s"];
		globalConfig.RoomPort_e = (int)room["port_e"];
		globalConfig.roomServerInfo = room;
		
		// Clears old activity data so that callActivityData fills it again for the new user.
		globalConfig.activityManager.deleData();
		globalConfig.isChangeUserData = true;
		//请求版本更新
        updateVersionComplete(data);
        //获得跑马灯
        loadHRLamp();
        //判断platid变换游客和boyaaID
        changePlatid();
		events.ProcessEventDispatcher.Instance().phpCallComlete();
		//数据传输
		globalConfig.staEventControl.sendPhpNow();
	}

    //检查PHP传回的platid与userData，切换游客和boyaaID
    void changePlatid()
    {
        // The variable named date holds the sid returned by the server: 221 switches to account-ID
        // mode, 208 switches to guest mode, and any other value leaves platid as it is.
        int date = globalConfig.selfData.sid;
        if (date == 221)
        {
            globalConfig.elvevexIDUser = 1;
            globalConfig.platid = 221;
            int isGuestIndex = Array.IndexOf(globalConfig.platidArr, 208);
            if (isGuestIndex >= 0)
            {
                globalConfig.platidArr[isGuestIndex] = 221;
                if (isGuestIndex <= globalConfig.pay_appidArr.Length - 1)
                {
                    globalConfig.pay_appidArr[isGuestIndex] = globalConfig.elvevex_pay_appid;
                }
            }
            // When no account-ID data exists, selfWhileData becomes the same object as selfData,
            // so the email and phone set below also appear on selfData.
            if (globalConfig.selfWhileData == null)//从未登陆过boyaaID
            {
                globalConfig.selfWhileData = globalConfig.selfData;
                string store = PlayerPrefs.GetString("bidRegist");
                string[] bidReg = store.Split('_');
                string emailStore = string.Empty;
                string phoneStore = string.Empty;
                if (bidReg.Length > 1)
                {
                    emailStore = bidReg[0];
                    phoneStore = bidReg[1];
                }
                globalConfig.selfWhileData.email = emailStore;
                globalConfig.selfWhileData.phone = phoneStore;
            }
        }
        else if (date == 208)
        {
            globalConfig.elvevexIDUser = 0;
            globalConfig.platid = 208;
            int isElvevexIndex = Array.IndexOf(globalConfig.platidArr, 221);
            if (isElvevexIndex >= 0)
            {
                globalConfig.platidArr[isElvevexIndex] = 208;
                if (isElvevexIndex <= globalConfig.pay_appidArr.Length - 1)
                {
                    globalConfig.pay_appidArr[isElvevexIndex] = globalConfig.guest_pay_appid;
                }
            }
        }
        //首次得到boyaaID存到本地
        if (globalConfig.platid == 221)
        {
            PlayerPrefs.SetInt("forElvevexIDMid", globalConfig.selfData.mid);
            PlayerPrefs.SetString("forElvevexIDMtkey", globalConfig.selfData.mtkey);
        }
    }
	//请求资讯
	public void callNotice(string id)
	{
		string param = "{'sid':'" + globalConfig.platid 
		+ "','did':'" + globalConfig.did 
			+ "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" 
			+ id + "'}";	
		webServer.call(WebServer.GET_NOTICE,param,new WebServer.callWebServerBack(notice));
	}
	/// <summary>
	/// The flag must be stored as an int, because it is cast directly. Only flag 1 fills the notice
	/// fields, with id parsed from a string. A fresh NoticeData is created on every reply, and its
	/// isHadCallPhp is always set to true.
	/// </summary>
	void notice(Dictionary<string, object> data)
	{
		globalConfig.noticeData = new NoticeData();
		globalConfig.noticeData.isHadCallPhp = true;
		int falg = (int)data["flag"];
		globalConfig.noticeData.flag = falg;
		if (falg == 1)
		{
			globalConfig.noticeData.id = Convert.ToInt32((string)data["id"]);
			globalConfig.noticeData.title = (string)data["title"];
			globalConfig.noticeData.date = (string)data["ctime"];
			globalConfig.noticeData.summary = (string)data["content1"];
			globalConfig.noticeData.mainBody = (string)data["content2"];
			globalConfig.noticeData.organization = (string)data["author"];
		}
		events.LoginEventDispatcher.Instance().showNotice(globalConfig.noticeData);
	}
	//请求活动数据
	public void callActivityData(string mid, string id)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" 
			+ mid + "','param':{'id':'" + id + "'}}";
		webServer.call(WebServer.GET_ACTIVITY,param,new WebServer.callWebServerBack(activity));
	}
	/// <summary>
	/// A flag of 0 sends a null activity and false to showActivity. Otherwise the activity id
	/// becomes id, smallId and bigId alike. Each comma-separated entry in ids becomes a sign-in
	/// item, so "3,5" adds items 3 and 5 and sets isHadSign to true.
	/// </summary>
	void activity(Dictionary<string, object> data)
	{
		ActivityManager activity = globalConfig.activityManager;
		bool isHadSign = false;
		int flag = System.Convert.ToInt32(data["flag"]);
		ActivityData aData = null;
		if (flag == 0)
		{
		}
		else
		{
			aData = new ActivityData();
			
			aData.id = Convert.ToInt32((string)data["id"]);
			
			aData.smallId = aData.bigId = aData.id;
			globalConfig.activityManager.setActivity(aData);
			
			string strs = (string)data["ids"];
			// An empty ids string skips the split, so isHadSign stays false even though the
			// activity itself was stored.
			if (strs.Length > 0)
			{
				string[] dates = strs.Split(',');
				SmallSignItemData sSData ;
				foreach (string str in dates)
                {
					sSData = new SmallSignItemData();
					sSData.id = sSData.smallId = Convert.ToInt32(str);
					activity.setSmallSignItem(sSData);
				}
				globalConfig.activityManager = activity;
				isHadSign = true;
			}
		}
		
        events.LoginEventDispatcher.Instance().showActivity(aData, isHadSign);
	}
	//签到
	public void callGetEverydayAwardInfo()
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'"+globalConfig.selfData.mid+"'}";
        webServer.call(WebServer.GET_EVERYDAY_INFO, param, new WebServer.callWebServerBack(GetEverydayAwardInfoComplete));
    }

    /// <summary>
    /// Only reports status (days so far, whether a reward can be claimed, and the amount). It does
    /// not change money; GetEverydayAwardComplete does.
    /// </summary>
    void GetEverydayAwardInfoComplete(Dictionary<string, object> data)
    {
        Dictionary<string, object> winner = (Dictionary<string, object>)data["data"];
        int isAward = (int)winner["isrewards"];     // 是否可以领取奖励
        int times = (int)winner["times"];           // 累计天数 
        int awardMoney = 0;
       	if (winner.ContainsKey("money"))
        {                 
			awardMoney = (int)winner["money"];
        }
        events.ProcessEventDispatcher.Instance().callEverydayAwardInfo(times, isAward, awardMoney);
    }

    //实用签到和领取功能
	public void callGetEverydayAward()
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'"+globalConfig.selfData.mid+"'}";
		webServer.call(WebServer.GET_EVERYDAY_REWORD,param,new WebServer.callWebServerBack(GetEverydayAwardComplete));
	}
	
	void GetEverydayAwardComplete(Dictionary<string, object> data)
	{
        Dictionary<string, object> winner = (Dictionary<string, object>)data["data"];
		int isAward = (int)winner["isrewards"];       // 本次是否可以领取奖励                                   
		int times = (int)winner["times"];             // 累计天数
		int awardMoney = 0;
		if (winner.ContainsKey("money"))
        {                  
			awardMoney = (int)winner["money"];
        }
		// Money is added on the client only when the server reports a claim with a positive
		// amount, so a zero or missing money value leaves the balance as it is.
		if (isAward == 1 && awardMoney > 0)
		{
		   	globalConfig.selfData.money += awardMoney;
		}
		events.ProcessEventDispatcher.Instance().callEverydayAwardComplete(times, isAward, awardMoney);
	}
	
	//失业补助
	public void callBankruptcy(string id)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'"+id+"'}";
		webServer.call(WebServer.GET_BANKRUPTCY_SUBSIDY,param,new WebServer.callWebServerBack(bankruptcy));
	}
	
	/// <summary>
	/// fmoney and smoney are cached in globalConfig, so a reply that omits them reuses the last
	/// known amounts. current == 1 picks the first subsidy, and any other value, including a
	/// missing one (0), picks the second.
	/// </summary>
	void bankruptcy(Dictionary<string, object> data)
	{
		int flag = 0;
		int current = 0;
		int money = 0;
        string shopguide = string.Empty;
		if (data.ContainsKey("flag"))
        {                                   
			flag = System.Convert.ToInt32(data["flag"]);
        }
		if (data.ContainsKey("current"))
        {
			current = (int)data["current"];
        }
        if (data.ContainsKey("fmoney"))
        {
            globalConfig.fstMoney = (int)data["fmoney"];
        }
        if (data.ContainsKey("smoney"))
        {
            globalConfig.sndMoney = (int)data["smoney"];
        }
		if (current == 1)
		{
			money = globalConfig.fstMoney;
		}
		else 
		{
			money = globalConfig.sndMoney;
		}
        if (data.ContainsKey("shopguide"))
        {                              
            shopguide = data["shopguide"].ToString();
        }

        events.ProcessEventDispatcher.Instance().phpCallBankruptcyComlete(flag, money, shopguide);
	}

	//获得奖励之后更新金币和经验
	public void callMoneyAndExp(string id)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" + id+"'}";
		webServer.call(WebServer.GET_MONEY_EXP,param,new WebServer.callWebServerBack(refreshMoneyAndExp));
	}
	
	/// <summary>
	/// The server sends totals after the claim as strings, so these values replace money and exp
	/// instead of being added to them.
	/// </summary>
	void refreshMoneyAndExp(Dictionary<string, object> data)
	{
        Dictionary<string, object> winner = (Dictionary<string, object>)data["data"];
		int money = Convert.ToInt32((string)winner["money"]);           // 领取后总金钱
		int exp = Convert.ToInt32((string)winner["exp"]);             // 领取后总经验
		globalConfig.selfData.money = money;
		globalConfig.selfData.exp = exp;
		events.LoginEventDispatcher.Instance().refreshSelfMoney(globalConfig.selfData.money);
	}
	
	//修改用户信息
	public void callChangeUserData(string id, string name, string sex, string icon,string address, string signature)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" 
			+ id + "','param':{'name':'" + escapeParam(name) + "','sex':'" + sex + "','icon':'" + icon + "','address':'" + escapeParam(address) + "','signature':'" + escapeParam(signature) + "'}}";
		webServer.call(WebServer.GET_CHANGE_USERDATA,param,new WebServer.callWebServerBack(changeUserData));
	}

	/// <summary>
	/// Escapes backslashes first, then single and double quotes, so the quoting characters of the
	/// hand-built parameter string are not doubled again. For example O'Neil becomes O\'Neil. Null
	/// or empty input is returned as it is.
	/// </summary>
	private static string escapeParam(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return s;
		}
		return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
	}
	
	/// <summary>
	/// A flag of -1 leaves all local data untouched. Otherwise each field present in data updates
	/// selfData: name sets both nick and name, and the big icon URL becomes icon.
	/// </summary>
	void changeUserData(Dictionary<string, object> data)
	{
        Dictionary<string, object> winner = (Dictionary<string, object>)data["data"];
		int flag = Convert.ToInt32((string)data["flag"]);
		if (flag == -1)
		{
			return;
		}
		if (winner.ContainsKey("name"))
        {
            globalConfig.selfData.nick = (string)winner["name"];
        }
		if (winner.ContainsKey("name"))
        {
            globalConfig.selfData.name = (string)winner["name"];
        }
        if (winner.ContainsKey("sex"))
        {
            globalConfig.selfData.sex = (int)winner["sex"];
        }
        if (winner.ContainsKey("big"))
        {
            globalConfig.selfData.icon = (string)winner["big"];
        }
        if (winner.ContainsKey("signature"))
        {
            globalConfig.selfData.signature = (string)winner["signature"];
        }
        if (winner.ContainsKey("address"))
        {
            globalConfig.selfData.address = (string)winner["address"];
        }
		
		events.ProcessEventDispatcher.Instance().onNameChange(globalConfig.selfData.nick);
	}
	
	//修改个人头像
	public void callChangeUserIcon(string id, string path)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" 
			+ id +"'}";
		webServer.StartUpLoadPic(WebServer.GET_CHANGE_USERICON,param,path, new WebServer.upLoadPicWebServerSucc(changeUserIcon));
		// The error handler is added on every upload request and removes itself when it fires.
		webServer.upLoadPicErr+=new WebServer.upLoadPicWebServerErr(changeUserIconErr);
	}
	
	void changeUserIcon(Dictionary<string, object> data, Texture icon)
	{
        Dictionary<string, object> winner = (Dictionary<string, object>)data["data"];
		events.LoginEventDispatcher.Instance().upLoadIconComplete(winner, icon);
	}
	
	void changeUserIconErr()
	{
		webServer.upLoadPicErr -= new WebServer.upLoadPicWebServerErr(changeUserIconErr);
		events.LoginEventDispatcher.Instance().upLoadIconErr();
	}
   
	public void CallRankItems(string mid)
    {
        string param = "{'sid':'" + globalConfig.platid+"','did':'"+globalConfig.did+"','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'"+mid+"'}";
        webServer.call(WebServer.GET_RANE_ITEMS,param,new WebServer.callWebServerBack(getRankItemsBack));
    }

	//post问卷结果
	public void sendSurvyes(string mid, string info, string eid)
    {
        string param = "{'sid':'" + globalConfig.platid
            + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey
                + "','mid':'" + mid + "','param':{'result':'" + info 
                    + "','eid':'" + eid + "'}}";
        webServer.call(WebServer.GET_SEND_SURVEYS, param, new WebServer.callWebServerBack(backSurveyComplete));
    }

    void backSurveyComplete(Dictionary<string, object> data)
    {
        int flag = (int)data["flag"];
        events.ProcessEventDispatcher.Instance().surveysSendComplete(flag);
    }

    /// <summary>
    /// The rank manager parses the raw response itself; isCallRankPhp is set to true before the
    /// parse.
    /// </summary>
    void getRankItemsBack(Dictionary<string, object> data)
    {
        RankManager rm = globalConfig.rankManager;
		rm.isCallRankPhp = true;
        rm.selfMid = globalConfig.selfData.mid;
        rm.setPhpData(data,globalConfig);
        events.ProcessEventDispatcher.Instance().rankBackComplete();
    }

    /*
     * 发送意见内容
     */
    public void callFeedbackSend(string mid, string username, Dictionary<string, string> param, string mtKey) 
	{
        string timestamp = string.Empty;
        // The timestamp is counted in seconds since local midnight on 1 Jan 1970. Ticks are
        // 100-nanosecond units, so dropping the last seven digits divides by ten million; for
        // example "12345678901234567" becomes "1234567890".
        DateTime dt1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        DateTime dtNow = DateTime.Parse(DateTime.Now.ToString());
        TimeSpan tsdt = dtNow.Subtract(dt1970);
        string a = tsdt.Ticks.ToString();
        int len = a.Length;
        a = a.Substring(0, len - 7);
        timestamp = a;
		// The signature is the MD5 of a key that NumberHand builds from the feedback params and
		// the mtkey, and it is sent as sig with the request.
		string settingsStr = NumberHand.makeKey(param, mtKey);
        string sig = NumberHand.md5(settingsStr);
        string PostData = "{" +
            "'method':'Feedback.sendFeedback'," +
            "'sid':'" + globalConfig.platid + "'," +
            "'did':'" + globalConfig.did + "'," +
            "'mid':'" + mid + "'," +
            "'username':'" + escapeParam(username) + "'," +
            "'mtkey':'" + mtKey + "'," +
            "'time':'" + timestamp + "'," +
            "'param':{" +
                "'appid':'YOUR_FEEDBACK_APPID'," +
                "'game':'zq'," +
                "'title':'" + escapeParam(param["title"]) + "'," +
                "'ftype':'1'," +
                "'fwords':'" + escapeParam(param["fwords"]) + "'," +
                "'fcontact':'cf'" +
            "}," +
            "'sig':'" + sig + "'" +
            "}";
        webServer.callFeedbackSend(WebServer.FEEDBACK_URL_SEND, PostData, new WebServer.callWebServerBack(feedbackSend));
    }

    /// <summary>
    /// The server returns the new feedback id as fid. A fid of 0 counts as failure, and any other
    /// number counts as success.
    /// </summary>
    void feedbackSend(Dictionary<string, object> data)
    {
        int flag = Convert.ToInt32(data["fid"].ToString());
        bool isSccuess = true;
        if (flag == 0)
        {
            isSccuess = false;
        }
        events.ProcessEventDispatcher.Instance().suggestSendComplete(isSccuess);
    }

    /*
     * 获得意见反馈
     */
    public void callFeedbackBack(string mid, string mtkey, Dictionary<string, string> param) 
	{
		string settingsStr = NumberHand.makeKey(param, mtkey);
        string sig = NumberHand.md5(settingsStr);
        string PostData = "{" + 
			"'method':'Feedback.mGetFeedback'," + 
			"'sid':'" + globalConfig.platid + "'," + 
			"'did':'" + globalConfig.did + "'," +
            "'mtkey':'" + globalConfig.selfData.mtkey + "'," +
		    "'mid':'" + mid + "'," + 
            "'mtkey':'" + mtkey +"',"+
            "'param':{" + 
               "'appid':'YOUR_FEEDBACK_APPID'," + 
		       "'game':'zq'" + 
		    "}," + 
		    "'sig':'" + sig + "'" + 
		    "}";
        webServer.callFeedback(WebServer.FEEDBACK_URL_SEND, PostData, new WebServer.callWebServerFeedBack(feedbackSendBack));
    }

    /// <summary>
    /// Each entry in the returned array becomes one SuggestData in suggestManager. An empty array
    /// still sets isRequestFeedBack and still raises the completion event.
    /// </summary>
    void feedbackSendBack(Dictionary<string, object>[] pas)
    {
        globalConfig.suggestManager.isRequestFeedBack = true;
        SuggestData adata;
        foreach (Dictionary<string, object> dict in pas)
        {
            adata = new SuggestData();
            adata.setDictData(dict);
            globalConfig.suggestManager.setData(adata);
        }
        events.ProcessEventDispatcher.Instance().suggestBackComplete();
    }

	//版本更新Account.checkVersion
	public void callUpdateVersion(string mid)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" 
			+ mid + "','param':{'appid':'" + globalConfig.appid + "','appkey':'" + globalConfig.appkey + "','mobid':'" 
			+ mobid + "'}}";
		
		webServer.call(WebServer.UPDATE_VERSION,param,new WebServer.callWebServerBack(updateVersionComplete));
	}
	
	/// <summary>
	/// The version string is min_max. For "3_5" with a local versionCode of 4, an update is shown
	/// because 5 &gt; 4, and it is forced only if forceup is nonzero. With local versionCode 2 the
	/// update is forced because 2 &lt; 3. Nothing is flagged when max does not exceed the local
	/// version.
	/// </summary>
	void updateVersionComplete(Dictionary<string, object> data)
	{
        Dictionary<string, object> winner = (Dictionary<string, object>)data["aVersion"];
		string versionCode = (string)winner["version"];
		int versionMin = int.Parse(versionCode.Split('_')[0]);
		int versionMax = int.Parse(versionCode.Split('_')[1]);
		string versionUrl = (string)winner["dlink"];
		bool isForceUp = false;
		if (!string.IsNullOrEmpty((string)winner["forceup"]))
        {
			// forceup is an integer string, and any nonzero value means the update is mandatory.
			isForceUp = Convert.ToBoolean(int.Parse((string)winner["forceup"]));
        }
		string versionDec = (string)winner["vcontents"];
		if (versionMax > globalConfig.versionCode)
		{
			if (isForceUp || globalConfig.versionCode < versionMin)
			{
				StateEventDispatcher.isForce = true;
			}
			else 
			{
				StateEventDispatcher.isForce = false;
			}
			StateEventDispatcher.newVersionUrl = versionUrl;
			StateEventDispatcher.newVersionDec = versionDec;
			StateEventDispatcher.isHaveVersionUpDate = true;
		}
	}

	//新手引导完成后发送的信息
	public void callNewHandAward(string mid, string skip)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" 
			+ mid + "','param':{'type':'4',"
				+ "'tid':'1000','skip':'"+skip+"'}}";
		webServer.call(WebServer.GET_NEWHAND_TASK_AWARD,param,new WebServer.callWebServerBack(newHandAwardComplete));
	}
	
	/// <summary>
	/// The novice task is marked as shown whatever the result. The sound, tip and money and exp
	/// update happen only when win is 1 and money is positive.
	/// </summary>
	void newHandAwardComplete(Dictionary<string, object> data)
	{
		globalConfig.statusData.showNoviceTask = 1;
		int win = Convert.ToInt32(data["win"].ToString());
		if (win == 1)
		{
			int money = Convert.ToInt32(data["money"].ToString());
			int exp = Convert.ToInt32(data["exp"].ToString());
			if ( money > 0)
			{
				globalConfig.soundManager.PlaySound(globalConfig.soundManager.taskSuccese.clip, 0.4f);
                globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getStringWithParam((int)LangType.Get_Chouma, money), string.Empty);
                globalConfig.selfData.money += money;
                globalConfig.selfData.exp += exp;
                events.LoginEventDispatcher.Instance().refreshSelfMoney(globalConfig.selfData.money);
			}
		}		
	}
		
	/// <summary>
	/// Sends the event without waiting for an answer, so no callback or completion event follows.
	/// </summary>
	public void callStatisticsEvent(string eventStr)
	{
		string mid = globalConfig.selfData.mid.ToString();
		string szData = "{'sid':'" + globalConfig.platid + "'," + "'did':'" + globalConfig.did + "'," + "'mtkey':'" + globalConfig.selfData.mtkey + "'," +
			 "'mid':'" + mid + "'," + "'param':{'statistics':'" + eventStr + "','type':'4'," 
			+ "'tid':'1000'}}";
		webServer.callPhpNotBack(WebServer.STATISTICS_EVENT, szData);
	}

	/// <summary>
	/// 手机客户端使用临时用户id来请求筹码和BCCoins道具信息
	/// </summary>
	/// <param name='mid'>用户id</param>
	/// <param name='goodstype'>物品的类型</param>
	public void callRefreshGoodsInfo(string mid, string goodstype)
	{
		string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "',"
			+ "'mtkey':'"+globalConfig.selfData.mtkey+"','mid':'" + mid + "','param':{'goodstype':'"
			+ goodstype + "'}}";
		webServer.call(WebServer.REFRESH_GOODSINFO, param, new WebServer.callWebServerBack(refreshGoodsInfoComplete));
	}

	void refreshGoodsInfoComplete(Dictionary<string, object> data)
	{
		// Chip and BCCoins replies read different keys. Any other goodstype sends an empty value
		// to refreshGoodsInfo.
		int goodstype = Convert.ToInt32(data["goodstype"].ToString());
		string value = string.Empty;
		if (goodstype == GlobalStaticConfig.GOODSTYPE_CHIP)
		{
			value = data["money"].ToString();
		}
		else if (goodstype == GlobalStaticConfig.GOODSTYPE_BCCOINS)
		{
			value = data["bccoins"].ToString();
		}
		events.ProcessEventDispatcher.Instance().refreshGoodsInfo(goodstype, value);
	}

    /// <summary>
    /// Loads the system XML at most once per session, because getServerXml sets isXmlComplete to
    /// true.
    /// </summary>
    public void loadXML()
    {
        if (globalConfig.isXmlComplete)
        {
            return;
        }
		xmlLoader.StartLoadXML(WebServer.getXMLURL() + WebServer.SYSTEM_XML , new LoadXMLComplete(getServerXml));
    }
    
    public void loadSurveysXML()
    {
        if (globalConfig.isSurveyXmlComplete)
        {
            return;
        }
        xmlLoader.StartLoadXML(WebServer.getXMLURL() + WebServer.SURVEY_XML, new LoadXMLComplete(getServerSurveysXml));
    }

    //加载每日任务
    public void loadTaskXML()
    {
        if (globalConfig.taskManager.isXmlComplete)
        {
            return;
        }

        // When the inspector reference is missing, the loader is looked up on the GlobalHall
        // object.
        if (xmlLoader == null) 
		{
			xmlLoader = GameObject.Find("GlobalHall").GetComponent<XMLLoader>();
		}
        
        // The URL appends varData.taskVar, which comes from the dataVar block of the login
        // response, so this normally runs after guestLoginBack.
        xmlLoader.StartLoadXML(WebServer.getXMLURL() + WebServer.TASK_XML + globalConfig.varData.taskVar, new LoadXMLComplete(getTaskXml));
    }
	
	public void loadHRLamp()
	{
		if (globalConfig.hrLampManager.isXmlComplete)
        {
            return;
        }

        if (xmlLoader == null) 
		{
			xmlLoader = GameObject.Find("GlobalHall").GetComponent<XMLLoader>();
		}
		xmlLoader.StartLoadXML(WebServer.getXMLURL() + WebServer.HORSE_RACE_LAMP_XML, new LoadXMLComplete(getHRLamp));
	}

    //加载单机配置
    public void loadSingleXML(int plat)
    {
        if (xmlLoader == null)
        {
            xmlLoader = GameObject.Find("GlobalHall").GetComponent<XMLLoader>();
        }
        string url = WebServer.getXMLURL() + WebServer.SINGLE_XML;
        // plat 1 reads the single-player config from a URL that NumberHand builds for the file
        // singleconfig.data; any other value uses the server copy.
        if (plat == 1)
        {
            url = NumberHand.getUrl("singleconfig.data");
        }
        xmlLoader.StartLoadXML(url, new LoadXMLComplete(getSingleXml));
    }

    private void getServerXml(XMLNode obj)
    {
		globalConfig.xmlconfig.setXmlConfig(obj);
		globalConfig.isXmlComplete = true;
		events.ProcessEventDispatcher.Instance().xmlLoadComplete(globalConfig.xmlconfig);
    }
    
    private void getServerSurveysXml(XMLNode obj)
    {
        globalConfig.surveyXMLManager.setXml(obj);
		globalConfig.isSurveyXmlComplete = true;
        events.ProcessEventDispatcher.Instance().surveysXmlLoadCom();
    }

    /// <summary>
    /// Loading the task XML chains straight into the request for completed tasks, using the current
    /// selfData mid.
    /// </summary>
    private void getTaskXml(XMLNode obj)
    {
        TaskManager tMan = globalConfig.taskManager;
        
        tMan.setTaskXml(obj);
        CallCompleteTaskItems(globalConfig.selfData.mid.ToString());
    }
	
	private void getHRLamp(XMLNode obj)
	{
		globalConfig.hrLampManager.setHRLarmXml(obj);
	}

    private void getSingleXml(XMLNode obj)
    {
        globalConfig.singleModeManager.setXML(obj);
        events.ProcessEventDispatcher.Instance().singleXmlLoadCom();
    }
    //请求任务奖励
    public void CallTaskAward(string mid, string type, string tid)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'"
            + mid + "','param':{'type':'" + type + "'"
            + ",'tid':'" + tid + "'}}";
        webServer.call(WebServer.GET_TASK_AWARD, param, new WebServer.callWebServerBack(getTaskAward));
    }

    void getTaskAward(Dictionary<string, object> data)
    {
        int win = Convert.ToInt32(data["win"].ToString());
        events.ProcessEventDispatcher.Instance().taskBackAward(win);
    }

    //请求任务完成情况
    public void CallCompleteTaskItems(string mid)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'"
            + mid + "'}";
        webServer.call(WebServer.GET_COMPLETE_TASK_ITEM, param, new WebServer.callWebServerBack(getCompleteTaskItemsBack));
    }

    /// <summary>
    /// All six task strings must be present in the response. The completion event fires only when
    /// the task XML is loaded and isAccountCall is false.
    /// </summary>
    void getCompleteTaskItemsBack(Dictionary<string, object> data)
    {
        globalConfig.taskManager.setCompleteTask((string)data["CompletedTask"], (string)data["CompletedDaiTask"], (string)data["CompletedChallengeTask"],
            (string)data["ProgressTask"], (string)data["ProgressDaiTask"], (string)data["ProgressChallengeTask"]);
        if (globalConfig.taskManager.isXmlComplete && !globalConfig.taskManager.isAccountCall)
        {
            events.ProcessEventDispatcher.Instance().taskBackComplete();
            globalConfig.taskManager.isAccountCall = false;
        }
    }

    //请求至尊礼包
    public void CallTimeAward(string mid)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'"+mid+"'}" ; 
        webServer.call(WebServer.GET_TIME_AWARD, param, new WebServer.callWebServerBack(timeAwardBack));
    }

    void timeAwardBack(Dictionary<string, object> data)
    {
        int flag = Convert.ToInt32(data["flag"].ToString());
        int money = 0;
        if (flag == 1)
        {
            money = Convert.ToInt32(data["money"].ToString());
            globalConfig.selfData.money += money;
        }
        
        events.ProcessEventDispatcher.Instance().timeAwardBack(flag, money);
    }

    //请求定时奖励
    public void CallOnlineAward(string mid)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'" + mid + "'}";
        webServer.call(WebServer.GET_ONLINE_AWARD, param, new WebServer.callWebServerBack(onlinAwardBack));
    }
    
    void onlinAwardBack(Dictionary<string, object> data)
    {
        int flag = Convert.ToInt32(data["flag"].ToString());
        int money = 0;
        int time = 0;
        if (flag == 1)
        {
            money = Convert.ToInt32(data["money"].ToString());
            time = Convert.ToInt32(data["time"].ToString());
            // The server returns time, and the client keeps 6 - time as the number of remaining
            // online rewards; for example time 2 leaves 4. On any flag other than 1, time stays 0,
            // so the event reports 6.
            globalConfig.uiData.onlineAwardTimes = 6 - time;
            globalConfig.selfData.money += money;
        }
        events.ProcessEventDispatcher.Instance().timeRoomAwardBack(flag, money, 6 - time);
    }
    //单机数据获取与发送
    public void callSingleModeData(string mid)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'" + mid + "'}";
        webServer.call(WebServer.GET_SINGLE_DATA, param, new WebServer.callWebServerBack(backSingleData));
    }

    /// <summary>
    /// A flag of 1 feeds each single-mode entry to singleModeManager. The event fires whether or
    /// not the flag is 1.
    /// </summary>
    void backSingleData(Dictionary<string, object> data)
    {
		int flag = 0;
		if (data.ContainsKey("flag"))
        {
			flag = Convert.ToInt32(data["flag"].ToString());
        }
		if (flag == 1)
		{
	        Dictionary<string, object>[] pas = new Dictionary<string, object>[0];
            // The length is checked through an object[] cast first; an empty list leaves pas as a
            // zero-length array, so the loop does nothing.
            if (((object[])data["singleData"]).Length>0)
            {
                pas = (Dictionary<string, object>[])data["singleData"];
            }
	        foreach (Dictionary<string, object> dict in pas)
	        {
	            globalConfig.singleModeManager.setPhpData(dict);
	        }
		}
        events.ProcessEventDispatcher.Instance().singleModeBackData();
    }

    public void sendSingleModeData(string mid, string sendData)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'" + mid
            + "','param':{'single':'" + sendData + "'}}";
        webServer.call(WebServer.SEND_SINGLE_DATA, param, new WebServer.callWebServerBack(sendBackSingleData));
    }

    /// <summary>
    /// Same parsing as backSingleData but without a flag check, so singleData must always be
    /// present in the reply.
    /// </summary>
    void sendBackSingleData(Dictionary<string, object> data)
    {
        Dictionary<string, object>[] pas = new Dictionary<string, object>[0];
        if (((object[])data["singleData"]).Length > 0)
        {
            pas = (Dictionary<string, object>[])data["singleData"];
        }
        foreach (Dictionary<string, object> dict in pas)
        {
            globalConfig.singleModeManager.setPhpData(dict);
        }
        events.ProcessEventDispatcher.Instance().singleModeBackData();
    }

    /// <summary>
    /// Reports the start of an online game without waiting for an answer.
    /// </summary>
    public void callPHPStartOnlineGame(string mid)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'" + mid
            + "','param':{'appid':'" + globalConfig.appid + "','appkey':'" + globalConfig.appkey + "','mobid':'" + mobid + "'}}}";
        webServer.callPhpNotBack(WebServer.GET_PLAY_BILLIARDS, param);
    }

    public void callBankruptStatistics(int mid, int bMoney)
    {
    }

    //请求更新在线时间
    public void callOnlineTime()
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey + "','mid':'"+globalConfig.selfData.mid+"'}";
        webServer.call(WebServer.ADDUP_ONLINETIME_URL, param, new WebServer.callWebServerBack(onlineTimeBack));
    }

    void onlineTimeBack(Dictionary<string, object> data)
    {
        if (data.ContainsKey("getIdCardTime"))
        {
            globalConfig.selfData.onlineTime = Convert.ToInt32(data["getIdCardTime"]);
        }
    }

    //请求更新防沉迷
    public void callRegisterIdCard(string name ,string idcard)
    {
        string param = "{'sid':'" + globalConfig.platid + "','did':'" + globalConfig.did + "','mtkey':'" + globalConfig.selfData.mtkey 
            + "','mid':'" + globalConfig.selfData.mid + "','param':{'name':'" + escapeParam(name) +"','cid':'"+escapeParam(idcard)+"'}}"; ;
        webServer.call(WebServer.REGISTER_IDCARD_RUL, param, new WebServer.callWebServerBack(registerIdCardBack));
    }

    /// <summary>
    /// Flag 1 marks the ID card as registered, and any other flag clears that mark. With no flag at
    /// all, nothing changes and no event is raised.
    /// </summary>
    void registerIdCardBack(Dictionary<string, object> data)
    {
        if (data.ContainsKey("flag"))
        {
            int winer = Convert.ToInt16(data["flag"]);
            globalConfig.selfData.isRegIdCard = winer == 1?true:false;
            events.ProcessEventDispatcher.Instance().registerIdCardComplete(winer);
        }
    }

    //请求购物中心数据
    public void callPayCenterShopList()
    {
        // Finds the current platid in platidArr and uses the same index in pay_appidArr. For
        // example, platidArr {208, 7} with platid 208 gives index 0 and so pay_appidArr[0]. If
        // platid is not found, or the index is past the end of pay_appidArr, no request is sent.
        int id = Array.IndexOf(globalConfig.platidArr, globalConfig.platid);
        if (id < 0 || id > globalConfig.pay_appidArr.Length - 1)
        {
            return;
        }
        // The pay center takes form-encoded key=value pairs, not the quoted JSON-like text used by
        // the other calls.
        string param = "sid=" + globalConfig.pay_sid
            + "&appid=" + globalConfig.pay_appidArr[id] + "&pmode=" + globalConfig.pay_pmode;
          
        webServer.callPayCenter(WebServer.PAYCENTER_SHOPLIST, param, new WebServer.callWebServerPayCenterBack(events.ProcessEventDispatcher.Instance().shopListBack));
    }
    //请求商品详情
    public void callPayCenterOrder(string id, string itemid)
    {
        // The result goes straight to the dispatcher's goodsOrderInfoBack; this class keeps no
        // state for it.
        string param = "id=" + id + "&sitemid=" + itemid;
        webServer.callPayCenter(WebServer.PAYCENTER_GET_ORDER, param, new WebServer.callWebServerPayCenterBack(events.ProcessEventDispatcher.Instance().goodsOrderInfoBack));
    }
}
