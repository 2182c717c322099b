/*
 * Wraps the game server's HTTP API and its versioned asset-bundle downloads behind one method per
 * request. Each Call/Send method joins AppConfig.HttpUrl with a query constant, takes a builder
 * already stamped with channel, version, mid and mtkey, adds its own fields and posts through the
 * shared HttpLoader, naming a handler for the reply. Most handlers act only when the reply's
 * "flag" is 1: they update AppController, AppConfig or PlayerCache state, show tips and then
 * re-announce the result through _loader.Boardcast, keyed by the same constant, so listeners
 * subscribe by URL constant. Resource methods build bundle paths from Http_Res and the channel,
 * then either parse an XML config or keep the UI atlases. Feedback bypasses the builder and posts
 * hand-built, MD5-signed JSON to its own URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public partial class HttpCaller
{
	/// <summary>
	/// Query strings appended to AppConfig.HttpUrl by GetUrl; each one also serves as the Boardcast
	/// key for its reply, so renaming a value changes the event that listeners receive.
	/// </summary>
	public const string Url_Login = "?m=member&p=login";
	public const string Url_Hall_Info = "?m=scenes&p=gateway&cmd=lobby";
	public const string Url_Get_UserInfo = "?m=member&p=gateway&cmd=info";
	public const string Url_Get_UserInfo_ByMid = "?m=member&p=gateway&cmd=getUserInfo";
	public const string Url_Modify_UserInfo = "?m=member&p=gateway&cmd=edit";
	public const string Url_System_Notice = "?m=notification&p=gateway&cmd=bulletin";
	public const string Url_Game_Roles = "?m=notification&p=gateway&cmd=rules";
	public const string Url_Sign_Award = "?m=member&p=rewards&cmd=login";
	public const string Url_Level_Up = "?m=member&p=gateway&cmd=levelup";
	public const string Url_Callback = "?m=member&p=gateway&cmd=callbackMtkey";
	public const string Url_Unusual = "?m=statis&p=bug&cmd=bugCount";
	public const string Url_Newhand = "?m=member&p=gateway&cmd=courseReward";
	public const string Url_Newer_Step = "?m=member&p=gateway&cmd=courseStatistic";
	public const string Url_Newer_Statistic = "?m=member&p=gateway&cmd=newerStatistic";
	public const string Url_StandAlone = "?m=singlemode&p=gateway&cmd=getSingle";
	public const string Url_StandAlone_Unlock = "?m=singlemode&p=gateway&cmd=unlockSingle";
	public const string Url_StandAlone_Sub = "?m=singlemode&p=gateway&cmd=subSingle";
	public const string Url_StandAlone_Statistics = "?m=singlemode&p=gateway&cmd=singleCount";
	public const string Url_StandAlone_OfflineSub = "?m=singlemode&p=gateway&cmd=offlineSingle";
	public const string Url_Upload_Photo = "?m=member&p=gateway&cmd=updateUserIcon";
	public const string Url_Player_Rank = "?m=member&p=rank&cmd=rank";
	public const string Url_Player_PropsData = "?m=props&p=action&cmd=getUserCue";
	public const string Url_Player_Report = "?m=statis&p=feedback&cmd=report";
	public const string Url_Exchange_Config = "?m=exchange&p=exchange&cmd=getExchangeConfig";
	public const string Url_Exchange_Item = "?m=exchange&p=exchange&cmd=newExchange";
	public const string Url_Exchange_Lottery = "?m=exchange&p=exchange&cmd=lotteryExchange";
	public const string Url_Shop_buy = "?m=props&p=action&cmd=buyCue";
	public const string Url_Shop_Recycle = "?m=props&p=action&cmd=recyclableCue";
	public const string Url_Shop_Repair = "?m=props&p=action&cmd=repairCue";
	public const string Url_Shop_DressUp = "?m=props&p=action&cmd=dressUp";
	public const string Url_Task_Progress = "?m=task&p=action&cmd=taskData";
	public const string Url_Task_Get_Reward = "?m=task&p=action&cmd=taskComplete";
	public const string Url_Friends_All_Mids = "?m=friend&p=action&cmd=getFriendMids";
	public const string Url_Friends_All_DataList = "?m=friend&p=action&cmd=getAllList";
	public const string Url_Friends_Search_By_Mid = "?m=friend&p=action&cmd=searchFriend";
	public const string Url_Friends_Add_Friend = "?m=friend&p=action&cmd=addFriend";
	public const string Url_Friends_Delete_Friend = "?m=friend&p=action&cmd=delFriend";
	public const string Url_Friends_Add_BlackList = "?m=friend&p=action&cmd=addBlack";
	public const string Url_Friends_Delete_BlackList = "?m=friend&p=action&cmd=delBlack";
	public const string Url_Friends_Delete_Msg = "?m=friend&p=action&cmd=delMsg";
	public const string Url_Login_Phone_SendCode = "?m=boyaalogin&p=gateway&cmd=sendCode";
	public const string Url_Login_Phone_Register = "?m=boyaalogin&p=gateway&cmd=register";
	public const string Url_Login_Phone_Login = "?m=boyaalogin&p=gateway&cmd=login";
	public const string Url_Login_Phone_Find = "?m=boyaalogin&p=gateway&cmd=retrieve";
	/// <summary>
	/// Read from AppConfig on every access rather than fixed at compile time, unlike the other
	/// endpoints, and used as a full URL without GetUrl.
	/// </summary>
	public static string Url_Feedback { get { return AppConfig.Instance.FEEDBACK_URL; } }
	/// <summary>
	/// Resource paths whose {0} GetCdnRes fills with the channel; the file name without extension
	/// is also the asset name looked up inside the bundle.
	/// </summary>
	public const string Res_StoreChip = "data/pay_{0}.assetbundle";
	public const string Res_CueIcon = "data/CueIcon_{0}.assetbundle";
	public const string Res_CueSprite = "data/CueSprite_{0}.assetbundle";
	public const string Res_Goods_Config = "data/cue_{0}.assetbundle";
	public const string Res_Tasks_Config = "data/tasks_{0}.assetbundle";
	public const string Url_CreateOrder = "?m=pay&p=order&cmd=createOrder";
	public const string Url_IOSPaySucc = "?m=pay&p=action&cmd=notice";

	public const string EK_LOAD_STAND_ALONE_COMPLETE = "ek_load_stand_alone_complete";

	/// <summary>
	/// CDN base that GetCdnRes prefixes to bundle paths; it must be assigned before any resource
	/// call, since string concatenation treats null as empty and would yield a bare relative path.
	/// </summary>
	public string Http_Res;

	public string Http_PayUrl;

	/// <summary>
	/// Single loader shared by every request; it both sends the requests and broadcasts the
	/// results.
	/// </summary>
	private HttpLoader _loader;

	public HttpCaller(HttpLoader loader)
	{
		_loader = loader;
	}

	/// <summary>
	/// Plain concatenation, so the base URL must already end where the "?m=..." query can follow.
	/// </summary>
	public string GetUrl(string target)
	{
		return AppConfig.Instance.HttpUrl + target;
	}

	/// <summary>
	/// For example, channel 5 turns Res_Goods_Config into "data/cue_5.assetbundle", and the result
	/// is Http_Res followed by that path.
	/// </summary>
	public string GetCdnRes(string target)
	{
		target = string.Format(target, AppConfig.Instance.Channel);
		return Http_Res + target;
	}

	/// <summary>
	/// Gives each request a fresh builder carrying the current login identity, so values changed in
	/// AppConfig (for example a new Mtkey) apply to the next call only.
	/// </summary>
	private HttpBuilder getBuilder()
	{
		HttpBuilder builder = new HttpBuilder();
		builder.Chn = AppConfig.Instance.Channel;
		builder.Version = AppConfig.Instance.VersionCode;
		builder.Mid = AppConfig.Instance.Mid;
		builder.Mtkey = AppConfig.Instance.Mtkey;
		builder.Reset();
		return builder;
	}

	public void CallUserLogin()
	{
		// Clears the stored key before getBuilder copies it, so the login request carries no old
		// mtkey.
		AppConfig.Instance.Mtkey = null;
		string url = GetUrl(Url_Login);
		HttpBuilder builder = getBuilder();
		builder.AddParams("puid", AppConfig.Instance.PlatId);
		builder.AddParams("udid", AppConfig.Instance.DeviceId);
		builder.AddParams("token", AppConfig.Instance.Token);
		builder.AddParams("ltype", AppConfig.Instance.LoginTarget);
		builder.AddParams("m_info", AppConfig.Instance.DeviceInfo);
		builder.AddParams("pushid", AppConfig.Instance.PushId);
		builder.AddParams("name", AppConfig.Instance.UserName);
		builder.AddParams("sex", AppConfig.Instance.UserSex);
		builder.AddParams("icon", AppConfig.Instance.UserPhoto);
		builder.AddParams("password", AppConfig.Instance.Password);
		// The reply is handled by onLoginHandler, which belongs to another part of this partial
		// class.
		_loader.HttpPostRequest(url, builder, onLoginHandler);
	}

	public void CallHallData()
	{
		string url = GetUrl(Url_Hall_Info);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onHallDataHandler);
	}

	private void onHallDataHandler(HttpParser parser)
	{
		// Stores the whole lobby reply and the server's Unix time without checking flag, then
		// always broadcasts 1.
		Dictionary<string, object> dictionary = parser.Success;
		AppController.Instance.XData.SetData(dictionary);
		AppController.Instance.XData.RecordTime(Helper.UnixToDateTime(parser.UnixTime));
		_loader.Boardcast(Url_Hall_Info, 1);
	}

    public void CallUserPropsData()
    {
        string url = GetUrl(Url_Player_PropsData);
        HttpBuilder builder = getBuilder();
        _loader.HttpPostRequest(url, builder, onUserPropsInfoHandler);
    }

    private void onUserPropsInfoHandler(HttpParser parser)
    {
        Dictionary<string, object> dictionary = parser.Success;
        // Player prop data is stored and announced only on flag 1; on any other reply listeners
        // hear nothing.
        if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
        {
            AppController.Instance.Player.SetPropData(dictionary);
                _loader.Boardcast(Url_Player_PropsData, 1);
        }
    }

	public void CallUserInfo()
	{
		string url = GetUrl(Url_Get_UserInfo);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onUserInfoHandler);
	}

	private void onUserInfoHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			AppController.Instance.Player.SetData(dictionary);
			// Broadcasts the shared Player object itself rather than a copy, so listeners see
			// later changes to it.
			_loader.Boardcast(Url_Get_UserInfo, AppController.Instance.Player);
		}
	}

	public void CallModifyUserInfo(string name, int sex)
	{
		string url = GetUrl(Url_Modify_UserInfo);
		HttpBuilder builder = getBuilder();
		builder.AddParams("name", name);
		builder.AddParams("sex", sex.ToString());
		_loader.HttpPostRequest(url, builder, onModifyUserInfoHandler);
	}

	private void onModifyUserInfoHandler(HttpParser parser)
	{
        object value;
        // Broadcasts true only when flag exists and unboxes to 1; on failure listeners still get
        // an event, with false.
        bool s = parser.Success.TryGetValue("flag", out value);
        //声明修改用户数据
        _loader.Boardcast(Url_Modify_UserInfo, s && (int)value == 1);
        //成功时发送任务请求   
        if (s && (int)value == 1)
        {
            // Task status 10 is advanced only after a successful profile edit.
            TaskZFunction.updateTaskStatus(new int[] { 10 }, null);
        }
	}

	public void GetUserInfoByMid(int mid)
	{
		string url = GetUrl(Url_Get_UserInfo_ByMid);
		HttpBuilder builder = getBuilder();
		// Asks about another player; the reply fills a new PlayerData and leaves
		// AppController.Instance.Player untouched.
		builder.AddParams("gmid", mid);
		_loader.HttpPostRequest(url, builder, onUserInfoByMidHandler);
	}

	private void onUserInfoByMidHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			PlayerData playerData = new PlayerData();
			// The player fields sit under "data" here, unlike onUserInfoHandler, which passes the
			// whole reply.
			playerData.SetData(dictionary["data"] as Dictionary<string, object>);
			_loader.Boardcast(Url_Get_UserInfo_ByMid, playerData);
		}
	}

	public void CallSysNotice()
	{
		string url = GetUrl(Url_System_Notice);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onSysNoticeHandler);
	}

	/// <summary>
	/// Notice and rules replies both carry plain text in "content", sent on only when flag is 1.
	/// </summary>
	private void onSysNoticeHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			string str = Convert.ToString(dictionary["content"]);
			_loader.Boardcast(Url_System_Notice, str);
		}
	}

	public void CallGameRoles()
	{
		string url = GetUrl(Url_Game_Roles);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onGameRolesHandler);
	}

	private void onGameRolesHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			string str = Convert.ToString(dictionary["content"]);
			_loader.Boardcast(Url_Game_Roles, str);
		}
	}

	public void CallNewhand()
	{
		string url = GetUrl(Url_Newhand);
		HttpBuilder builder = getBuilder();
		// Type 2 is fixed for this request.
		builder.AddParams("type", 2);
		_loader.HttpPostRequest(url, builder, onNewhandHandler);
	}

	private void onNewhandHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		// Only flag 1 has an effect; a missing flag or any other value returns silently and sends
		// no event.
		if (!dictionary.ContainsKey("flag"))
		{
			return;
		}
		int num = Convert.ToInt32(dictionary["flag"]);
		switch (num)
		{
		// Adds the server's money to the local balance, marks the course as done and advances task
		// 9, in that order.
		case 1:
			int num2 = Convert.ToInt32(dictionary["money"]);
			AppController.Instance.Player.Money += num2;
			UIManager.Instance.Message.Boardcast("update_player_info");
			AppController.Instance.Player.courseFlag = true;
                TaskZFunction.updateTaskStatus(new int[] { 9 }, null);
			break;
		}
	}

	public void CallSignInAward()
	{
		string url = GetUrl(Url_Sign_Award);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onSignInHandler);
	}

	private void onSignInHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			AppController.Instance.XData.SignDays = Convert.ToInt32(dictionary["days"]);
			// The day count is taken as sent; IsSign is the inverse of "recv", so a reply with
			// recv true leaves IsSign false.
			AppController.Instance.XData.IsSign = !(bool)dictionary["recv"];
			int num = Convert.ToInt32(dictionary["money"]);
			int num2 = Convert.ToInt32(dictionary["coupon"]);
			AppController.Instance.Player.Money += num;
			AppController.Instance.Player.Ticket += num2;
			// Picks a single tip: money 500 with coupon 0 skips the first branch and shows only
			// the chips message, while both zero shows no tip but still broadcasts 1.
			if (num > 0 && num2 > 0)
			{
				UIManager.ShowSystemTips(string.Format("您获得{0}筹码和{1}星贝币！", num, num2), UIManager.SystemTipType.CommonType, 2f);
			}else
			if (num > 0)
			{
				UIManager.ShowSystemTips(string.Format("您获得{0}筹码！", num), UIManager.SystemTipType.CommonType, 2f);
			}else
			if (num2 > 0)
			{
				UIManager.ShowSystemTips(string.Format("您获得{0}星贝币！", num2), UIManager.SystemTipType.CommonType, 2f);
			}
			_loader.Boardcast(Url_Sign_Award, 1);
		}
	}

	public void CallFeedBack(int mid)
	{
		string fEEDBACK_CODE = AppConfig.Instance.FEEDBACK_CODE;
		string fEEDBACK_NAME = AppConfig.Instance.FEEDBACK_NAME;
		string mtkey = AppConfig.Instance.Mtkey;
		string text = AppConfig.Instance.Channel.ToString();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("appid", fEEDBACK_CODE);
		dictionary.Add("game", fEEDBACK_NAME);
		// The signature is MD5 over Helper.MakeKey of the signed fields and mtkey; only appid and
		// game are signed here, and they must match the values placed in "param".
		string s = Helper.MakeKey(dictionary, mtkey);
		string value = Helper.MD5(s);
		// Doubled braces are literal JSON braces under string.Format; {0}..{5} map in order to
		// channel, mid, mtkey, appid, game and sig.
		string format = "{{\"method\":\"Feedback.mGetFeedback\",\"sid\":\"{0}\",\"mid\":\"{1}\",\"mtkey\":\"{2}\",\"param\":{{\"appid\":\"{3}\",\"game\":\"{4}\"}}," +
			"\"sig\":\"{5}\"}}";
		object[] args = new object[] { text, mid, mtkey, fEEDBACK_CODE, fEEDBACK_NAME, value };
		string param = string.Format(format, args);
		// The reply dictionary is sent on unchanged, whatever its flag.
		_loader.HttpPostRequest(Url_Feedback, param, delegate (HttpParser parser)
		{
			_loader.Boardcast("Feedback.mGetFeedback", parser.Success);
		});
	}

	public void SendFeedBack(int mid, string name, string content)
	{
		string fEEDBACK_CODE = AppConfig.Instance.FEEDBACK_CODE;
		string fEEDBACK_NAME = AppConfig.Instance.FEEDBACK_NAME;
		// The title is the version name with a "v" prefix, and it is signed in that form.
		string versionName = "v" + AppConfig.Instance.VersionName;
		string value = "1";
		string value2 = "cf";
		string mtkey = AppConfig.Instance.Mtkey;
		// Seconds since the Unix epoch, taken from local time through Helper.DateTimeToUnix.
		string value3 = Helper.DateTimeToUnix(DateTime.Now).ToString();
		string text = AppConfig.Instance.Channel.ToString();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("appid", fEEDBACK_CODE);
		dictionary.Add("game", fEEDBACK_NAME);
		dictionary.Add("title", versionName);
		dictionary.Add("ftype", value);
		dictionary.Add("fwords", content);
		dictionary.Add("fcontact", value2);
		// Signs the raw content, while the JSON carries the escaped form; decoding the JSON on the
		// server restores the raw text, so both sides hash the same string. The username is not
		// part of the signed set.
		string s = Helper.MakeKey(dictionary, mtkey);
		string value4 = Helper.MD5(s);
		string format = "{{\"method\":\"Feedback.sendFeedback\",\"sid\":\"{0}\",\"mid\":\"{1}\",\"username\":\"{2}\",\"mtkey\":\"{3}\",\"time\":\"{4}\"," +
			"\"param\":{{\"appid\":\"{5}\",\"game\":\"{6}\",\"title\":\"{7}\",\"ftype\":\"{8}\",\"fwords\":\"{9}\",\"fcontact\":\"{10}\"}},\"sig\":\"{11}\"}}";
		// Only name and content come from the user and go through escapeJsonString; the other
		// eleven arguments are inserted as they are.
		object[] args = new object[] { text, mid, escapeJsonString(name), mtkey, value3, fEEDBACK_CODE, fEEDBACK_NAME, versionName, value, escapeJsonString(content), value2, value4 };
		string param = string.Format(format, args);
		_loader.HttpPostRequest(Url_Feedback, param, delegate (HttpParser parser)
		{
			_loader.Boardcast("Feedback.sendFeedback", parser.Success);
		});
	}

	/// <summary>
	/// Escapes text for use inside a JSON string literal; null or empty input gives an empty
	/// string, never null.
	/// </summary>
	private static string escapeJsonString(string s)
	{
		if (string.IsNullOrEmpty(s))
		{
			return string.Empty;
		}
		// Eight extra characters of capacity leave room for a few escapes before the builder has
		// to grow.
		StringBuilder sb = new StringBuilder(s.Length + 8);
		foreach (char c in s)
		{
			switch (c)
			{
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			case '\b': sb.Append("\\b"); break;
			case '\f': sb.Append("\\f"); break;
			default:
				if (c < ' ' || c == '\u2028' || c == '\u2029')
				{
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else
				{
					sb.Append(c);
				}
				break;
			}
		}
		return sb.ToString();
	}

	public void CallStoreChip()
	{
		// The version is read when the call is made; HttpAssetBundle receives it along with the
		// URL.
		int versionNumber = AppController.Instance.XData.RVersions.VerChips;
		string url = GetCdnRes(Res_StoreChip);
		_loader.HttpAssetBundle(url, versionNumber, delegate(HttpParser parser)
		{
			bool flag = parser.assets != null;
			if (flag)
			{
				// Takes the file name between the last '/' and the last '.', so
				// ".../data/pay_3.assetbundle" gives the asset key "pay_3".
				int lhs = url.LastIndexOf('/') + 1;
				string key = url.Substring(lhs, url.LastIndexOf('.') - lhs);
				TextAsset asset = parser.assets.Load(key, typeof(TextAsset)) as TextAsset;
				AppController.Instance.XConfig.ChipConfig.SetConfig(XmlHelper.Parse(asset.bytes));
				// asset.bytes has already been parsed, so unloading with true, which also destroys
				// loaded assets, is safe at this point.
				parser.assets.Unload(true);
			}
			// Always broadcasts, with false when no bundle arrived, so listeners learn of failures
			// too.
			_loader.Boardcast(Res_StoreChip, flag);
		});
	}

	public void CallExchangeConfig()
	{
		string url = GetUrl(Url_Exchange_Config);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
			{
				_loader.Boardcast(Url_Exchange_Config, dictionary);
			}
		});
	}

	public void CallExchangeItem(int pid)
	{
		string url = GetUrl(Url_Exchange_Item);
		HttpBuilder builder = getBuilder();
		builder.AddParams("pid", pid);
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			// Reads flag without a ContainsKey check, so the reply must carry it; on any flag
			// other than 1, listeners get an empty dictionary.
			int num = Convert.ToInt32(dictionary["flag"]);
			Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
			if (num == 1)
			{
				PlayerData player = AppController.Instance.Player;
				int num2 = Convert.ToInt32(dictionary["type"]);
				int num3 = Convert.ToInt32(dictionary["money"]);
				int num4 = Convert.ToInt32(dictionary["coupon"]);
				CueGoodsOwned[] value = AppController.Instance.Player.myGoodsData.insertCue(dictionary["cues"] as Dictionary<string, object>);
				dictionary2.Add("type", num2);
				// The deltas are taken before the balances are overwritten: with 1000 held and
				// server money 1500, "money" is 500 and Money then becomes 1500.
				dictionary2.Add("money", num3 - player.Money);
				dictionary2.Add("ticket", num4 - player.Ticket);
				dictionary2.Add("cues", value);
				player.Money = num3;
				player.Ticket = num4;
				UIManager.Instance.Message.Boardcast("update_player_info");
			}
			// Listeners receive type, the money and ticket deltas and the inserted cues, or an
			// empty dictionary on failure.
			_loader.Boardcast(Url_Exchange_Item, dictionary2);
		});
	}

	/// <summary>
	/// Same reply handling as CallExchangeItem, with no item id sent and announced under the
	/// lottery key.
	/// </summary>
	public void CallExchangeLottery()
	{
		string url = GetUrl(Url_Exchange_Lottery);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> dictionary = parser.Success;
			int num = Convert.ToInt32(dictionary["flag"]);
			Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
			if (num == 1)
			{
				PlayerData player = AppController.Instance.Player;
				int num2 = Convert.ToInt32(dictionary["type"]);
				int num3 = Convert.ToInt32(dictionary["money"]);
				int num4 = Convert.ToInt32(dictionary["coupon"]);
				CueGoodsOwned[] value = AppController.Instance.Player.myGoodsData.insertCue(dictionary["cues"] as Dictionary<string, object>);
				dictionary2.Add("type", num2);
				dictionary2.Add("money", num3 - player.Money);
				dictionary2.Add("ticket", num4 - player.Ticket);
				dictionary2.Add("cues", value);
				player.Money = num3;
				player.Ticket = num4;
				UIManager.Instance.Message.Boardcast("update_player_info");
			}
			_loader.Boardcast(Url_Exchange_Lottery, dictionary2);
		});
	}

	public void CallCueSpriteResourse()
	{
		int versionNumber = AppController.Instance.XData.RVersions.VerCue;
		string url = GetCdnRes(Res_CueSprite);
		_loader.HttpAssetBundle(url, versionNumber, delegate(HttpParser parser)
		{
			bool flag = parser.assets != null;
			if (flag)
			{
				// Every UIAtlas in the bundle is cast and stored; unloading with false keeps those
				// atlas objects alive while releasing the bundle.
				UnityEngine.Object[] array = parser.assets.LoadAll(typeof(UIAtlas));
				OutResourse.Instance.CueSpriteAtlas = Array.ConvertAll(array, (Converter<UnityEngine.Object, UIAtlas>)((UnityEngine.Object value) => (UIAtlas)value));
				parser.assets.Unload(false);
			}
			_loader.Boardcast(Res_CueSprite, flag);
		});
	}

	public void CallCueIconResourse()
	{
		int versionNumber = AppController.Instance.XData.RVersions.VerCue;
		string url = GetCdnRes(Res_CueIcon);
		_loader.HttpAssetBundle(url, versionNumber, delegate(HttpParser parser)
		{
			bool flag = parser.assets != null;
			if (flag)
			{
				UnityEngine.Object[] array = parser.assets.LoadAll(typeof(UIAtlas));
				OutResourse.Instance.CueIconAtlas = Array.ConvertAll(array, (Converter<UnityEngine.Object, UIAtlas>)((UnityEngine.Object value) => (UIAtlas)value));
				parser.assets.Unload(false);
			}
			_loader.Boardcast(Res_CueIcon, flag);
		});
	}

	/// <summary>
	/// Same flow as CallStoreChip, but fills goodsConfig from the cue bundle versioned by VerGoods.
	/// </summary>
	public void CallGoodsConfig()
	{
		int versionNumber = AppController.Instance.XData.RVersions.VerGoods;
		string url = GetCdnRes(Res_Goods_Config);
		_loader.HttpAssetBundle(url, versionNumber, delegate(HttpParser parser)
		{
			bool flag = parser.assets != null;
			if (flag)
			{
				int lhs = url.LastIndexOf('/') + 1;
				string key = url.Substring(lhs, url.LastIndexOf('.') - lhs);
				TextAsset asset = parser.assets.Load(key, typeof(TextAsset)) as TextAsset;
				AppController.Instance.XConfig.goodsConfig.SetConfig(XmlHelper.Parse(asset.bytes));
				parser.assets.Unload(true);
			}
			_loader.Boardcast(Res_Goods_Config, flag);
		});
	}

	/// <summary>
	/// Same flow as CallStoreChip, filling tasksConfig from the tasks bundle versioned by VerTasks.
	/// </summary>
	public void CallTasksConfig()
	{
		int versionNumber = AppController.Instance.XData.RVersions.VerTasks;
		string url = GetCdnRes(Res_Tasks_Config);
		_loader.HttpAssetBundle(url, versionNumber, delegate(HttpParser parser)
		{
			bool flag = parser.assets != null;
			if (flag)
			{
				int lhs = url.LastIndexOf('/') + 1;
				string key = url.Substring(lhs, url.LastIndexOf('.') - lhs);
				TextAsset asset = parser.assets.Load(key, typeof(TextAsset)) as TextAsset;
				AppController.Instance.XConfig.tasksConfig.SetConfig(XmlHelper.Parse(asset.bytes));
				parser.assets.Unload(true);
			}
			_loader.Boardcast(Res_Tasks_Config, flag);
		});
	}

	public void CallLevelUp()
	{
		string url = GetUrl(Url_Level_Up);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onLevelUpHandler);
	}

	private void onLevelUpHandler(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		// Listeners always get an event: the reward money on flag 1, otherwise 0.
		int value = 0;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			value = Convert.ToInt32(dictionary["money"]);
		}
		_loader.Boardcast(Url_Level_Up, value);
	}

	public void CallbackOnline()
	{
		string url = GetUrl(Url_Callback);
		HttpBuilder builder = getBuilder();
		// No callback is given, so the reply is ignored.
		_loader.HttpPostRequest(url, builder, null);
	}

	public void SendUnusual(string logString, string stackTrace, string type)
	{
		string url = GetUrl(Url_Unusual);
		HttpBuilder builder = getBuilder();
		// client and starttime are sent as the constant 1; only the error type, message and stack
		// trace vary.
		builder.AddParams("client", 1);
		builder.AddParams("starttime", 1);
		builder.AddParams("error_type", type);
		builder.AddParams("desc", logString);
		builder.AddParams("redesc", stackTrace);
		_loader.HttpPostRequest(url, builder, null);
	}

	public void SendGetStandAlone()
	{
		string url = GetUrl(Url_StandAlone);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onBackStandAloneData);
	}

	private void onBackStandAloneData(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		Dictionary<string, object>[] value = null;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			// Converts the reply's object[] "singleData" into a typed array; each element must be
			// a dictionary or the foreach cast throws. Nothing is broadcast unless flag is 1.
			object[] array = (object[])dictionary["singleData"];
			value = new Dictionary<string, object>[array.Length];
			int num = 0;
			object[] array2 = array;
			foreach (Dictionary<string, object> dictionary2 in array2)
			{
				value[num] = dictionary2;
				num++;
			}
			_loader.Boardcast(Url_StandAlone, value);
		}
	}

	/// <summary>
	/// lid selects the stage to unlock and json carries the local single-mode data; the reply
	/// arrives in synStandAloneCom.
	/// </summary>
	public void SendAllStandAloneData(int lid, string json)
	{
		string url = GetUrl(Url_StandAlone_Unlock);
		HttpBuilder builder = getBuilder();
		builder.AddParams("lid", lid);
		builder.AddParams("single", json);
		_loader.HttpPostRequest(url, builder, synStandAloneCom);
	}

	private void synStandAloneCom(HttpParser parser)
	{
		int num = 0;
		Dictionary<string, object>[] value = null;
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag"))
		{
			num = Convert.ToInt32(dictionary["flag"]);
			if (num == 1)
			{
				int num2 = Convert.ToInt32(dictionary["money"]);
				// Same singleData copy as onBackStandAloneData; "money" is the price charged for
				// the unlock.
				object[] array = (object[])dictionary["singleData"];
				value = new Dictionary<string, object>[array.Length];
				int num3 = 0;
				object[] array2 = array;
				foreach (Dictionary<string, object> dictionary2 in array2)
				{
					value[num3] = dictionary2;
					num3++;
				}
				// The cost is subtracted locally and announced only when above 0; a free unlock
				// changes nothing and shows no tip.
				if (num2 > 0)
				{
					AppController.Instance.Player.Money -= num2;
					UIManager.ShowSystemTips(string.Format("解锁关卡成功，您消费{0}筹码", num2), UIManager.SystemTipType.CommonType, 2f);
					UIManager.Instance.Message.Boardcast("update_player_info");
				}
				// Announced under Url_StandAlone, not the unlock key, so listeners of the
				// single-mode fetch also get unlock results.
				_loader.Boardcast(Url_StandAlone, value);
			}
		}
	}

	public void SendSubStandAloneAllData(string json)
	{
		string url = GetUrl(Url_StandAlone_Sub);
		HttpBuilder builder = getBuilder();
		builder.AddParams("single", json);
		_loader.HttpPostRequest(url, builder, subStandAloneCom);
	}

	/// <summary>
	/// On flag 1 this shows a sync tip and advances task 8; it broadcasts nothing.
	/// </summary>
	private void subStandAloneCom(HttpParser parser)
	{
		int num = 0;
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag"))
		{
			num = Convert.ToInt32(dictionary["flag"]);
			if (num == 1)
			{
				UIManager.ShowSystemTips("同步单机数据成功", UIManager.SystemTipType.CommonType, 2f);
                TaskZFunction.updateTaskStatus(new int[] { 8 }, null);
			}
		}
	}

	public void SendOffLineSubStandAloneAllData(int mid, string json)
	{
		string url = GetUrl(Url_StandAlone_OfflineSub);
		HttpBuilder builder = getBuilder();
		builder.AddParams("mid", mid);
		builder.AddParams("single", json);
		_loader.HttpPostRequest(url, builder, synOffLineStandAloneCom);
	}

	/// <summary>
	/// Unlike the unlock handler, this sets Money to the server's value instead of subtracting; a
	/// missing "money" or a value of 0 or less leaves Money unchanged.
	/// </summary>
	private void synOffLineStandAloneCom(HttpParser parser)
	{
		int num = 0;
		Dictionary<string, object>[] value = null;
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag"))
		{
			num = Convert.ToInt32(dictionary["flag"]);
			if (num == 1 && dictionary.ContainsKey("money"))
			{
				int num2 = Convert.ToInt32(dictionary["money"]);
				if (num2 > 0)
				{
					AppController.Instance.Player.Money = num2;
					UIManager.Instance.Message.Boardcast("update_player_info");
				}
			}
		}
	}

	/// <summary>
	/// Sends a statistics event for one stage; the reply is only logged on success.
	/// </summary>
	public void SendStatisticsStandAlone(int type, int groupID, int levelID)
	{
		string url = GetUrl(Url_StandAlone_Statistics);
		HttpBuilder builder = getBuilder();
		builder.AddParams("type", type);
		builder.AddParams("gid", groupID);
		builder.AddParams("lid", levelID);
		_loader.HttpPostRequest(url, builder, StatisticsStandAloneCom);
	}

	private void StatisticsStandAloneCom(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			DebugUtils.Log("StandAlone Statistic", "Complete");
		}
	}

	public void CallPlayerRank(int page, int rankType)
	{
		string url = GetUrl(Url_Player_Rank);
		HttpBuilder builder = getBuilder();
		builder.AddParams("page", page);
		builder.AddParams("type", rankType);
		_loader.HttpPostRequest(url, builder, onCallPlayerRank);
	}

	/// <summary>
	/// Broadcasts the raw rank reply only on flag 1; page and rankType are sent as given.
	/// </summary>
	private void onCallPlayerRank(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			_loader.Boardcast(Url_Player_Rank, dictionary);
		}
	}

	public void DownloadImage(string path, Action<Texture2D> downloadImageHandler)
	{
		// A null or empty path sends no request, and the handler is then never called.
		if (!string.IsNullOrEmpty(path))
		{
			_loader.HttpDownloadBytes(path, delegate(HttpParser parser)
			{
				downloadImageHandler(parser.texture);
			});
		}
	}

	/// <summary>
	/// The image bytes go through HttpUploadBytes with the usual identity fields attached.
	/// </summary>
	public void UploadPlayerPhoto(byte[] bytes, Action<int> uploadPhotoHandler)
	{
		string url = GetUrl(Url_Upload_Photo);
		HttpBuilder builder = getBuilder();
		_loader.HttpUploadBytes(url, builder, bytes, delegate(HttpParser parser)
		{
			Dictionary<string, object> success = parser.Success;
			// Reads flag without a ContainsKey check; on flag 1 the icon becomes the "big" URL and
			// task 11 is advanced.
			int arg = Convert.ToInt32(success["flag"]);
			if (arg == 1)
			{
				AppController.Instance.Player.Icon = Convert.ToString(success["big"]);
				//用户上传头像成功时
                TaskZFunction.updateTaskStatus(new int[] { 11 }, null);
			}
			// The caller gets the raw flag value in every case, not only on success.
			uploadPhotoHandler(arg);
		});
	}

	public void CallCreateOrder(Dictionary<string, string> args, Action<Dictionary<string, object>> callbackHandler)
	{
		string url = GetUrl(Url_CreateOrder);
		HttpBuilder builder = getBuilder();
		// Every caller-supplied pair is added after the identity fields, in dictionary order.
		foreach (KeyValuePair<string, string> item in args)
		{
			builder.AddParams(item.Key, item.Value);
		}
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			Dictionary<string, object> success = parser.Success;
			// Success needs a non-null reply, flag 1 and a non-null "data"; && stops at the first
			// failed test, so later lookups run only if earlier ones pass.
			if (success != null && Convert.ToInt32(success["flag"]) == 1 && success["data"] != null)
			{
				Dictionary<string, object> dictionary = success["data"] as Dictionary<string, object>;
				// An "extend" entry from the top level is copied into the data dictionary before
				// the caller receives it.
				if (success.ContainsKey("extend"))
				{
					dictionary.Add("extend", success["extend"]);
				}
				callbackHandler(dictionary);
			}
			else
			{
				// Every failed case reaches the UI only as the "pay_order_failed" message;
				// callbackHandler is not called.
				UIManager.Instance.Message.Boardcast("pay_order_failed");
			}
		});
	}

	public void CallIOSPaySucc(string pid, string pdealno, string receipt, string key)
	{
		string url = GetUrl(Url_IOSPaySucc);
		HttpBuilder builder = getBuilder();
		builder.AddParams("pid", pid);
		builder.AddParams("pdealno", pdealno);
		builder.AddParams("receipt", receipt);
		builder.AddParams("key", key);
		_loader.HttpPostRequest(url, builder, onCallIOSPaySucc);
	}

	/// <summary>
	/// On flag 1 a four-second delivery tip is shown; on any other reply
	/// ExtendInterface.ReplacementOrder is called instead.
	/// </summary>
	private void onCallIOSPaySucc(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			UIManager.ShowSystemTips("您的商品即将发送给您，请耐心等待，如有疑问请联系相关客服！", UIManager.SystemTipType.CommonType, 4f);
		}else
        {
            ExtendInterface.ReplacementOrder();
        }
	}

	public void CallTaskProgress()
	{
		string url = GetUrl(Url_Task_Progress);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onCallTaskProgress);
	}

	/// <summary>
	/// Stores task progress on the player before announcing it, so listeners read updated task
	/// data.
	/// </summary>
	private void onCallTaskProgress(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			AppController.Instance.Player.SetTaskData(dictionary);
			_loader.Boardcast(Url_Task_Progress, dictionary);
		}
	}

	public void CallTaskGetReward(int id, int type)
	{
		string url = GetUrl(Url_Task_Get_Reward);
		HttpBuilder builder = getBuilder();
		builder.AddParams("tid", id);
		builder.AddParams("type", type);
		_loader.HttpPostRequest(url, builder, onCallTaskGetReward);
	}

	private void onCallTaskGetReward(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		// Reads flag without a ContainsKey check; the dictionary2 alias is the same object, and
		// the full reply is broadcast whatever the flag.
		int num = Convert.ToInt32(dictionary["flag"]);
		Dictionary<string, object> dictionary2 = dictionary;
		if (num == 1 && dictionary2 != null)
		{
			if (dictionary2.ContainsKey("coupon"))
			{
				AppController.Instance.Player.Ticket += Convert.ToInt32(dictionary2["coupon"]);
			}
			if (dictionary2.ContainsKey("money"))
			{
				AppController.Instance.Player.Money += Convert.ToInt32(dictionary2["money"]);
			}
			if (dictionary2.ContainsKey("cues"))
			{
				AppController.Instance.Player.myGoodsData.insertCue(dictionary2["cues"] as Dictionary<string, object>);
			}
			// Each reward field is optional and applied only if present: coupons and money add to
			// the balances, cues are inserted.
			if (dictionary2.ContainsKey("ctaskGroupId"))
			{
				AppController.Instance.Player.myTasksData.CurProTaskGroupId = Convert.ToInt32(dictionary2["ctaskGroupId"]);
			}
			if (dictionary2.ContainsKey("ctaskMedal"))
			{
				AppController.Instance.Player.CurTaskMedal = Convert.ToInt32(dictionary2["ctaskMedal"]);
			}
			//处理下一阶段任务面板数据
			if (dictionary2.ContainsKey("ctaskNewGroup") && Convert.ToInt32(dictionary2["ctaskNewGroup"]) == 1 && dictionary2.ContainsKey("ctaskinfo"))
			{
				// The next task group's data is loaded only when ctaskNewGroup is 1 and ctaskinfo
				// is present.
				AppController.Instance.Player.myTasksData.SetTaskProgressData(dictionary2["ctaskinfo"] as Dictionary<string, object>);

			}
			//处理领取成就后的任务数据
			if (dictionary2.ContainsKey("tid"))
			{
				// Marks the claimed task as received by its id.
				int id = Convert.ToInt32(dictionary2["tid"]);
				AppController.Instance.Player.myTasksData.SetTaskHasGetById(id);
			}
			UIManager.Instance.Message.Boardcast("update_player_info");
			// Runs after every update above, so the claimable count reflects the newly claimed
			// task and any new group.
			AppController.Instance.Player.myTasksData.setTaskCanGetNum();
			UIManager.ShowSystemTips("领取成功!",UIManager.SystemTipType.CommonType, 2f);
		}
		_loader.Boardcast(Url_Task_Get_Reward, dictionary);
	}

	public void CallShopBuy(int pnid)
	{
		string url = GetUrl(Url_Shop_buy);
		HttpBuilder builder = getBuilder();
		builder.AddParams("pnid", pnid);
		_loader.HttpPostRequest(url, builder, onCallShopBuy);
	}

	private void onCallShopBuy(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		// Needs flag 1 and a "cues" entry; otherwise only the final broadcast runs.
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1 && dictionary.ContainsKey("cues"))
		{
			Dictionary<string, object> data = dictionary["cues"] as Dictionary<string, object>;
			CueGoodsOwned[] array = AppController.Instance.Player.myGoodsData.insertCue(data);
			if (array != null && array.Length > 0)
			{
				// Only the first inserted cue is used; with unit 0 its price is taken from local
				// Money, while other units change no balance here.
				CueGoodsOwned cueGoodsOwned = array[0];
				if (cueGoodsOwned.unit == 0)
				{
					AppController.Instance.Player.Money -= (int)cueGoodsOwned.price;
					UIManager.Instance.Message.Boardcast("update_player_info");
				}
				UIManager.ShowSystemTips(string.Format("您获得[ffff00]{0}[-]球杆！请到[ffff00]'我的球杆'[-]使用！", cueGoodsOwned.name), UIManager.SystemTipType.CommonType, 2f);
				UIManager.Instance.Message.Boardcast("shop update cue data");
                // Task 13 is advanced with the bought item's pnid as its argument.
                TaskZFunction.updateTaskStatus(new int[] { 13 }, new object[] { cueGoodsOwned.pnid});
			}
		}
		// The raw reply is broadcast in every case, after any local updates.
		_loader.Boardcast(Url_Shop_buy, dictionary);
	}

	public void CallShopRecycle(int oid)
	{
		string url = GetUrl(Url_Shop_Recycle);
		HttpBuilder builder = getBuilder();
		builder.AddParams("id", oid);
		_loader.HttpPostRequest(url, builder, onCallShopRecycle);
	}

	/// <summary>
	/// On flag 1 the cue is removed, its recycle price added and the equipped cue possibly changed,
	/// each step only if its field is present.
	/// </summary>
	private void onCallShopRecycle(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			if (dictionary.ContainsKey("id"))
			{
				int oid = Convert.ToInt32(dictionary["id"]);
				AppController.Instance.Player.myGoodsData.deleteCueByOid(oid);
			}
			// Stays 0 when "recyclePrice" is missing, and the success tip then reports 0 chips.
			int value = 0;
			if (dictionary.ContainsKey("recyclePrice"))
			{
				value = Convert.ToInt32(dictionary["recyclePrice"]);
				AppController.Instance.Player.Money += value;
				UIManager.Instance.Message.Boardcast("update_player_info");
			}
			bool flag = false;
			if (dictionary.ContainsKey("dressUpChange"))
			{
				flag = (Convert.ToInt32(dictionary["dressUpChange"]) == 1);
			}
			if (flag && dictionary.ContainsKey("dressUp"))
			{
				Dictionary<string, object> dictionary2 = dictionary["dressUp"] as Dictionary<string, object>;
				if (dictionary2 != null)
				{
					CueGoodsOwned cueGoodsOwned = null;
					// The dressUp map is keyed by the string "1"; its value is the id of the owned
					// cue to equip.
					string key = 1.ToString();
					if (dictionary2.ContainsKey(key))
					{
						int oiid = Convert.ToInt32(dictionary2[key]);
						cueGoodsOwned = AppController.Instance.Player.myGoodsData.getCueByOid(oiid);
					}
					// If that id is not in the local goods data the current cue is left as it is.
					if (cueGoodsOwned != null)
					{
						AppController.Instance.Player.getCurrentCue = cueGoodsOwned;
					}
				}
			}
			UIManager.Instance.Message.Boardcast("shop update cue data");
			UIManager.ShowSystemTips(string.Format("回收成功！获得{0}筹码!", value), UIManager.SystemTipType.CommonType, 2f);
		}else
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 11009 && dictionary.ContainsKey("id"))
		{
			// For flag 11009 with an id, the cue is only removed locally and the shop refreshed;
			// no balance changes and no tip is shown.
			int oid2 = Convert.ToInt32(dictionary["id"]);
			AppController.Instance.Player.myGoodsData.deleteCueByOid(oid2);
			UIManager.Instance.Message.Boardcast("shop update cue data");
		}
		_loader.Boardcast(Url_Shop_Recycle, dictionary);
	}

	public void CallShopRepair(int oid)
	{
		string url = GetUrl(Url_Shop_Repair);
		HttpBuilder builder = getBuilder();
		builder.AddParams("id", oid);
		_loader.HttpPostRequest(url, builder, onCallShopRepair);
	}

	private void onCallShopRepair(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			if (dictionary.ContainsKey("id"))
			{
				int oid = Convert.ToInt32(dictionary["id"]);
				AppController.Instance.Player.myGoodsData.repairCueByOid(oid);
			}
			// The repair cost is taken from local Money only when the reply names it; the cue
			// itself is repaired by id.
			if (dictionary.ContainsKey("repairCost"))
			{
				int num = Convert.ToInt32(dictionary["repairCost"]);
				AppController.Instance.Player.Money -= num;
				UIManager.Instance.Message.Boardcast("update_player_info");
			}
			UIManager.ShowSystemTips("您的球杆修复成功，快用它来战斗吧！", UIManager.SystemTipType.CommonType, 2f);
		}else
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 11009 && dictionary.ContainsKey("id"))
		{
			// Same flag 11009 handling as in recycle: the cue is deleted locally.
			int oid2 = Convert.ToInt32(dictionary["id"]);
			AppController.Instance.Player.myGoodsData.deleteCueByOid(oid2);
			UIManager.Instance.Message.Boardcast("shop update cue data");
		}
		_loader.Boardcast(Url_Shop_Repair, dictionary);
	}

	public void CallShopDressUp(int type, int oid)
	{
		string url = GetUrl(Url_Shop_DressUp);
		HttpBuilder builder = getBuilder();
		builder.AddParams("type", type);
		builder.AddParams("id", oid);
		_loader.HttpPostRequest(url, builder, onCallShopDressUp);
	}

	/// <summary>
	/// Equips the cue named in dressUp["1"]; the refresh and tip happen only when that map is
	/// present.
	/// </summary>
	private void onCallShopDressUp(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			if (dictionary.ContainsKey("dressUp"))
			{
				Dictionary<string, object> dictionary2 = dictionary["dressUp"] as Dictionary<string, object>;
				if (dictionary2 != null)
				{
					CueGoodsOwned cueGoodsOwned = null;
					string key = 1.ToString();
					if (dictionary2.ContainsKey(key))
					{
						int oiid = Convert.ToInt32(dictionary2[key]);
						cueGoodsOwned = AppController.Instance.Player.myGoodsData.getCueByOid(oiid);
					}
					if (cueGoodsOwned != null)
					{
						AppController.Instance.Player.getCurrentCue = cueGoodsOwned;
					}
					// Refresh and tip run even if the named cue was not found locally.
					UIManager.Instance.Message.Boardcast("shop update cue data");
					UIManager.ShowSystemTips("装备成功!", UIManager.SystemTipType.CommonType, 2f);
                    
				}
			}
		}else
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 11009 && dictionary.ContainsKey("id"))
		{
			int oid2 = Convert.ToInt32(dictionary["id"]);
			AppController.Instance.Player.myGoodsData.deleteCueByOid(oid2);
			UIManager.Instance.Message.Boardcast("shop update cue data");
		}
		// Broadcast with the raw reply, as in the other shop handlers.
		_loader.Boardcast(Url_Shop_DressUp, dictionary);
	}

	public void CallFriendSystemData()
	{
		string url = GetUrl(Url_Friends_All_DataList);
		HttpBuilder builder = getBuilder();
		_loader.HttpPostRequest(url, builder, onCallFriendSystemData);
	}

	/// <summary>
	/// Stores the friend data only on flag 1 but always broadcasts 1, so listeners can't tell
	/// success from failure by the value.
	/// </summary>
	private void onCallFriendSystemData(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			AppController.Instance.Player.getMyFriendData.SetData(dictionary);
		}
		_loader.Boardcast(Url_Friends_All_DataList, 1);
	}

	public void CallSearchFriendByMid(string mid)
	{
		string url = GetUrl(Url_Friends_Search_By_Mid);
		HttpBuilder builder = getBuilder();
		builder.AddParams("smid", mid);
		_loader.HttpPostRequest(url, builder, onCallSearchFriendByMid);
	}

	private void onCallSearchFriendByMid(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1)
		{
			_loader.Boardcast(Url_Friends_Search_By_Mid, dictionary);
		}
	}

	public void CallAddFriendByMid(int mid)
	{
		string url = GetUrl(Url_Friends_Add_Friend);
		HttpBuilder builder = getBuilder();
		builder.AddParams("fmid", mid);
		_loader.HttpPostRequest(url, builder, onCallAddFriendByMid);
	}

	/// <summary>
	/// Broadcasts the inserted FriendData, or null when flag isn't 1 or "data" is missing.
	/// </summary>
	private void onCallAddFriendByMid(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		FriendData obj = null;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1 && dictionary.ContainsKey("data"))
		{
			obj = AppController.Instance.Player.getMyFriendData.insertFriend(dictionary["data"] as Dictionary<string, object>);
		}
		_loader.Boardcast(Url_Friends_Add_Friend, obj);
	}

	public void CallDeleteFriendByMid(int mid)
	{
		string url = GetUrl(Url_Friends_Delete_Friend);
		HttpBuilder builder = getBuilder();
		builder.AddParams("fmid", mid);
		_loader.HttpPostRequest(url, builder, onCallDeleteFriendByMid);
	}

	/// <summary>
	/// Removes the friend named by the reply's fmid, not the requested one; the event is 1 whatever
	/// the result.
	/// </summary>
	private void onCallDeleteFriendByMid(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1 && dictionary.ContainsKey("fmid"))
		{
			int fmid = Convert.ToInt32(dictionary["fmid"]);
			AppController.Instance.Player.getMyFriendData.deleteFriend(fmid);
		}
		_loader.Boardcast(Url_Friends_Delete_Friend, 1);
	}

	public void CallAddBlackByMid(string mid)
	{
		string url = GetUrl(Url_Friends_Add_BlackList);
		HttpBuilder builder = getBuilder();
		builder.AddParams("bmid", mid);
		_loader.HttpPostRequest(url, builder, onCallAddBlackByMid);
	}

	/// <summary>
	/// Same pattern as adding a friend, using insertBlack and broadcasting null on failure.
	/// </summary>
	private void onCallAddBlackByMid(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		FriendData obj = null;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1 && dictionary.ContainsKey("data"))
		{
			obj = AppController.Instance.Player.getMyFriendData.insertBlack(dictionary["data"] as Dictionary<string, object>);
		}
		_loader.Boardcast(Url_Friends_Add_BlackList, obj);
	}

	public void CallDeleteBlackByMid(int mid)
	{
		string url = GetUrl(Url_Friends_Delete_BlackList);
		HttpBuilder builder = getBuilder();
		builder.AddParams("bmid", mid);
		_loader.HttpPostRequest(url, builder, onCallDeleteBlackByMid);
	}

	/// <summary>
	/// Removes the blacklist entry named by the reply's bmid; always broadcasts 1.
	/// </summary>
	private void onCallDeleteBlackByMid(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1 && dictionary.ContainsKey("bmid"))
		{
			int bmid = Convert.ToInt32(dictionary["bmid"]);
			AppController.Instance.Player.getMyFriendData.deleteBlack(bmid);
		}
		_loader.Boardcast(Url_Friends_Delete_BlackList, 1);
	}

	public void CallDeleteFriendMsg(int id)
	{
		string url = GetUrl(Url_Friends_Delete_Msg);
		HttpBuilder builder = getBuilder();
		builder.AddParams("id", id);
		_loader.HttpPostRequest(url, builder, onCallDeleteFriendMsg);
	}

	/// <summary>
	/// Deletes the message named by the reply's id; always broadcasts 1.
	/// </summary>
	private void onCallDeleteFriendMsg(HttpParser parser)
	{
		Dictionary<string, object> dictionary = parser.Success;
		if (dictionary.ContainsKey("flag") && Convert.ToInt32(dictionary["flag"]) == 1 && dictionary.ContainsKey("id"))
		{
			int num = Convert.ToInt32(dictionary["id"]);
			AppController.Instance.Player.getMyFriendData.deleteMsg(num);
		}
		_loader.Boardcast(Url_Friends_Delete_Msg, 1);
	}

	public void CallPlayerReport(int mid, string content)
	{
		string url = GetUrl(Url_Player_Report);
		HttpBuilder builder = getBuilder();
		builder.AddParams("tomid", mid);
		builder.AddParams("content", content);
		builder.AddParams("type", "1");
		// The reply is not read; listeners get 1 whenever it arrives.
		_loader.HttpPostRequest(url, builder, delegate(HttpParser parser)
		{
			_loader.Boardcast(Url_Player_Report, 1);
		});
	}

	public void CallPhoneSendCode(string phone)
	{
		string url = GetUrl(Url_Login_Phone_SendCode);
		HttpBuilder builder = getBuilder();
		builder.AddParams("phone", phone);
		_loader.HttpPostRequest(url, builder, onPhoneSendCode);
	}

	private void onPhoneSendCode(HttpParser parser)
	{
		Dictionary<string, object> success = parser.Success;
		if (success.ContainsKey("flag") && Convert.ToInt32(success["flag"]) == 1)
		{
			// The code and phone come back as strings in a LoginPhoneCode; failure sends no event.
			LoginPhoneCode arg = new LoginPhoneCode();
			arg.code = success["code"].ToString();
			arg.phone = success["phone"].ToString();
			_loader.Boardcast(Url_Login_Phone_SendCode, arg);
		}
	}

	public void CallPhoneRegister(string phone, string code, string password)
	{
		string url = GetUrl(Url_Login_Phone_Register);
		HttpBuilder builder = getBuilder();
		builder.AddParams("phone", phone);
		builder.AddParams("code", code);
		builder.AddParams("password", password);
		// The account and password are cached before the request is sent, so they stay cached even
		// if registration fails.
		PlayerCache.UserPhoneAccount = phone;
		PlayerCache.UserPhonePassword = password;
		_loader.HttpPostRequest(url, builder, onPhoneRegister);
	}

	private void onPhoneRegister(HttpParser parser)
	{
		Dictionary<string, object> success = parser.Success;
		if (success.ContainsKey("flag") && Convert.ToInt32(success["flag"]) == 1)
		{
			string sitemid = success["phone"].ToString();
			string password = success["password"].ToString();
			string token = success["code"].ToString();
			AppConfig.Instance.Sitemid = sitemid;
			AppConfig.Instance.Token = token;
			AppConfig.Instance.Password = password;
			// Success stores the phone as Sitemid, the reply's code as Token, the password, and
			// the phone login type, then sends the UI "login_phone_success".
			AppConfig.Instance.LoginTarget = LoginType.phone.ToString();
			UIManager.Instance.Message.Boardcast("login_phone_success");
		}
		else
		{
			UIManager.Instance.Message.Boardcast("login_phone_fail");
		}
	}

	public void CallPhoneLogin(string phone, string password)
	{
		string url = GetUrl(Url_Login_Phone_Login);
		HttpBuilder builder = getBuilder();
		builder.AddParams("phone", phone);
		builder.AddParams("password", password);
		// Cached before sending, as in registration.
		PlayerCache.UserPhoneAccount = phone;
		PlayerCache.UserPhonePassword = password;
		_loader.HttpPostRequest(url, builder, onPhoneLogin);
	}

	private void onPhoneLogin(HttpParser parser)
	{
		Dictionary<string, object> success = parser.Success;
		if (success.ContainsKey("flag") && Convert.ToInt32(success["flag"]) == 1)
		{
			string sitemid = success["phone"].ToString();
			// Only Sitemid and the login type from "ltype" change; Token and Password in AppConfig
			// keep their earlier values.
			string loginTarget = success["ltype"].ToString();
			AppConfig.Instance.Sitemid = sitemid;
			AppConfig.Instance.LoginTarget = loginTarget;
			UIManager.Instance.Message.Boardcast("login_phone_success");
		}
		else
		{
			UIManager.Instance.Message.Boardcast("login_phone_fail");
		}
	}

	public void CallPhoneFind(string phone, string code, string password)
	{
		string url = GetUrl(Url_Login_Phone_Find);
		HttpBuilder builder = getBuilder();
		builder.AddParams("phone", phone);
		builder.AddParams("code", code);
		builder.AddParams("password", password);
		// Cached before sending, as in registration.
		PlayerCache.UserPhoneAccount = phone;
		PlayerCache.UserPhonePassword = password;
		_loader.HttpPostRequest(url, builder, onPhoneFind);
	}

	private void onPhoneFind(HttpParser parser)
	{
		Dictionary<string, object> success = parser.Success;
		if (success.ContainsKey("flag") && Convert.ToInt32(success["flag"]) == 1)
		{
			string sitemid = success["phone"].ToString();
			string password = success["password"].ToString();
			string token = success["code"].ToString();
			// Like registration, but the login type comes from the reply's "ltype" rather than
			// being fixed to phone.
			string loginTarget = success["ltype"].ToString();
			AppConfig.Instance.Sitemid = sitemid;
			AppConfig.Instance.Token = token;
			AppConfig.Instance.Password = password;
			AppConfig.Instance.LoginTarget = loginTarget;
			UIManager.Instance.Message.Boardcast("login_phone_success");
		}
		else
		{
			UIManager.Instance.Message.Boardcast("login_phone_fail");
		}
	}
}
