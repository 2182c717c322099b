using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WebServer : MonoBehaviour {
	// The servers' addresses are settings pointing at the server stand-in on 127.0.0.1: HOST for
	// every URL below, SOCKET_IP for the hall and room sockets (CallWebServer).
	public static string HOST = "http://127.0.0.1:8080/";
	public static string SOCKET_IP = "127.0.0.1";
	/// <summary>
	/// Evaluated once when the class is initialised, so assigning HOST later does not change this
	/// or the other URLs built from HOST.
	/// </summary>
	private static string SERVER_URL = HOST + "?m=";
	private static string SERVER_URL_INNER = HOST + "?m=";
	
	/// <summary>
	/// 0 selects SERVER_URL and XML_URL; any other value selects the _INNER pair, which hold the
	/// same strings as written.
	/// </summary>
	public static int direction=0;
	
	public static string getServerURL(){
		if(direction==0) 
			return WebServer.SERVER_URL;
		else
			return WebServer.SERVER_URL_INNER;
	}
	
	//---------------------------php对应模块-------------------------
	public static string GUEST_LOGIN="core&p=index";//游客登录
	/// <summary>
	/// Module strings are appended to getServerURL(), so call(GET_USERINFO, ...) posts to HOST +
	/// "?m=core&amp;p=loadinit".
	/// </summary>
	public static string GET_USERINFO = "core&p=loadinit";
	public static string GET_SERVERINFO = "core&p=serverinfo";//获取服务器信息
	public static string GET_EVERYDAY_INFO = "login&p=action&cmd=loginstat";//每天领取奖励
	public static string GET_EVERYDAY_REWORD = "login&p=action&cmd=loginRewardSlot";//每天领取奖励 新
	public static string GET_BANKRUPTCY_SUBSIDY = "core&p=gateway&cmd=bankrup";//破产补助
	public static string GET_MONEY_EXP = "core&p=gateway&cmd=backMoneyExp";//银币经验换算
	public static string GET_CHANGE_USERDATA = "core&p=gateway&cmd=updateUserInfo";//修改用户信息
	public static string GET_CHANGE_USERICON = "core&p=gateway&cmd=updateUserIcon";//修改用户头像
	public static string GET_NOTICE = "message&p=gateway&cmd=getMessage";// 游戏公告
	public static string GET_ACTIVITY = "message&p=gateway&cmd=getActivity";//最新活动
	public static string GET_SEND_SURVEYS = "message&p=survey&cmd=insertSurvey";//发送调查
	public static string GET_RANE_ITEMS = "rank&p=server";//获取排行榜
	public static string GET_COMPLETE_TASK_ITEM = "task&p=gateway&cmd=getAllTasks";//获取已经完成任务
	public static string GET_TASK_AWARD = "task&p=gateway&cmd=awardTask";//领取奖励
	public static string GET_NEWHAND_TASK_AWARD = "task&p=gateway&cmd=receiveNoviceTask";//新手任务
	public static string GET_TIME_AWARD = "timeaward&p=gateway&cmd=getTimeAward";//单个在线奖励
	public static string GET_ONLINE_AWARD = "timeaward&p=gateway&cmd=getOnlineChest";//在线宝箱领取
	/// <summary>
	/// Unlike its neighbours this is a path with no query parameters.
	/// </summary>
	public static string GET_IMAGE_URL = "message/images/";//得到图的URL
	public static string GET_SINGLE_DATA = "singlemode&p=gateway&cmd=getSingle";//获得花红榜信息
	public static string SEND_SINGLE_DATA = "singlemode&p=gateway&cmd=subSingle";//提交花红榜信息
	public static string REGISTER_IDCARD_RUL = "idcard&p=idcard&cmd=InsertIdCard";// 注册实现制
	public static string ADDUP_ONLINETIME_URL = "idcard&p=idcard&cmd=addIdCard";// 登陆累计在线时间
	public static string GET_PLAY_BILLIARDS = "apkpromo&p=playbilliards";//下载充值赠送的桌球
	public static string BANKRUPT_STATISTICS = "core&p=gateway&cmd=bankruptStatistics";//破产统计接口
	/// <summary>
	/// A full URL built from HOST, unlike the module strings; callFeedback and callFeedbackSend
	/// take such a URL as is, without getServerURL.
	/// </summary>
	public static string FEEDBACK_URL_SEND = HOST + "api/api.php";// 反馈接口
	public static string UPDATE_VERSION = "core&p=version";// 更新游戏版本
	public static string STATISTICS_EVENT = "statistics&p=pay&cmd=statisticsPay";//统计充值
	public static string REFRESH_GOODSINFO = "core&p=meminfo";//刷新商店道具信息
	
	public static string LOGIN_IS_HAVE_BOYAAID="core&p=boyaaid&cmd=isElvevexId";//返回 1是有 0是没有
    public static string INSERT_BOYAAID="core&p=boyaaid&cmd=insertElvevexId";//绑定关联账户
	public static string LOGIN_AUTO_BOYAAID="core&p=indexmtkey";//用关联账户ID进入游戏大厅
	//---------------------------------------------------------------
	
	//--------------------------XML Url-------------------------------
	public static string SURVEY_XML="message/data/survey209.data";
	/// <summary>
	/// Ends in "?var=", so a value is expected to follow.
	/// </summary>
	public static string TASK_XML="task/data/tasks209.data?var=";
	public static string SYSTEM_XML = "versions/xml/system.data"; //系统更新XML
	public static string HORSE_RACE_LAMP_XML="core/data/horselamp209.data";
	public static string SINGLE_XML=string.Empty;

	private static string XML_URL=HOST + "billiards/iphoneth/";
	private static string XML_URL_INNER=HOST + "billiards/iphoneth/";
	public static string getXMLURL(){
		if(direction==0)
			return WebServer.XML_URL;
		else
			return WebServer.XML_URL_INNER;
	}
	//----------------------------------------------------------------
	
	public WebServer.callWebServerError callErrorFun =null; 
	public WebServer.upLoadPicWebServerErr upLoadPicErr =null; 
	
	/// <summary>
	/// Set from the reply's "time" field by callServer only, and only when a callback was given.
	/// </summary>
	public string date; //每次返回时间更新
	//支付中心
	public static string PAYCENTER_SHOPLIST = HOST + "get_product.php?";
	/// <summary>
	/// These end in "?" because callPayCenter joins type and param directly into a GET URL.
	/// </summary>
	public static string PAYCENTER_GET_ORDER = HOST + "create_order.php?";
	
	public delegate void callWebServerBack(Dictionary<string,object> data);
	public delegate void callWebServerError();
	public delegate void callWebServerFeedBack(Dictionary<string,object>[] datas);
	public delegate void upLoadPicWebServerSucc(Dictionary<string,object> data,Texture pic);
	public delegate void upLoadPicWebServerErr();
	public delegate void callWebServerPayCenterBack(string content);
	/// <summary>
	/// url, param and localpath are shared by all requests: each entry method overwrites them and
	/// its coroutine reads them. Coroutines that build their WWW before the first yield take the
	/// values at once. UploadPic reads param and url only after the local file loads, so a call
	/// made in between changes where and what it uploads.
	/// </summary>
	private string url;
	private string param;
	private string localpath;
	public void call(string type,string param,WebServer.callWebServerBack callbackFun){
		this.url=getServerURL()+type;
		this.param=JSONFXControl.getJsonObToStr(param);
		if(Debug.isDebugBuild) Debug.Log(param);
		StartCoroutine( "callServer",callbackFun);
	}
	private IEnumerator callServer(WebServer.callWebServerBack callbackFun)
    {
		Dictionary<string,object> data;
		WWWForm postForm = new WWWForm ();
		postForm.AddField("api",param);
		
		WWW callWebServer = new WWW (url,postForm);
		yield return callWebServer;
		
		if (callWebServer.error != null)  {
			if(Debug.isDebugBuild)Debug.LogError(string.Format("Fail Whale!\n{0}", callWebServer.error));
			if(callErrorFun!=null){
				callErrorFun();
			}
			yield break;
		}
		if(Debug.isDebugBuild) Debug.Log("phpBack:"+callWebServer.text);
		// With no callback the reply is not parsed, so neither date nor callErrorFun reacts to a
		// failing flag.
		if(callbackFun!=null){
				data=JSONFXControl.getJsonDict(callWebServer.text);
				//更新时间
			   date=data["time"].ToString();
                 
				// The unboxing cast needs the parser to return flag as an int; any other numeric
				// type throws InvalidCastException.
				if((int)data["flag"]==1){
					Dictionary<string,object> phpData=(Dictionary<string,object>)data["success"];
					callbackFun(phpData);
				}else{
					if(callErrorFun!=null){
						callErrorFun();
					}
				yield break;	
				}
		}
		postForm = null;
		callWebServer = null;
	}
	/// <summary>
	/// Posts to the given url unchanged and expects "ret" to hold an array of objects.
	/// </summary>
	public void callFeedback(string url,string param,WebServer.callWebServerFeedBack callbackFun){
		this.url=url;
		this.param = JSONFXControl.getJsonObToStr(param);
		StartCoroutine( "callServerFeedback",callbackFun);
	}
	private IEnumerator callServerFeedback(WebServer.callWebServerFeedBack callbackFun)
    {
		Dictionary<string,object> data;
		WWWForm postForm = new WWWForm ();
		postForm.AddField("api",param);
		
		WWW callWebServer = new WWW (url,postForm);
		yield return callWebServer;
		
		if (callWebServer.error != null)  {
			if(callErrorFun!=null){
				callErrorFun();
			}
			yield break;
		}
		if(Debug.isDebugBuild) Debug.Log(callWebServer.text);
		if(callbackFun!=null){
				data=JSONFXControl.getJsonDict(callWebServer.text);
				if((int)data["flag"]==1){
					Dictionary<string,object>[] phpData=new Dictionary<string, object>[0];
					object[] objs = (object[])data["ret"];
					// An empty "ret" array leaves phpData as a zero-length dictionary array, so
					// the callback receives an empty array rather than the raw object array.
					if(objs.Length>0)
					phpData=(Dictionary<string,object>[])data["ret"];
					callbackFun(phpData);
				}else{
					if(callErrorFun!=null){
						callErrorFun();
					}
				yield break;	
				}
		}
		postForm = null;
		callWebServer = null;
	}
	
	/// <summary>
	/// Like callFeedback, but "ret" is passed on as a single dictionary.
	/// </summary>
	public void callFeedbackSend(string url,string param,WebServer.callWebServerBack callbackFun){
		this.url=url;
		this.param=JSONFXControl.getJsonObToStr(param);
		StartCoroutine( "callServerFeedbackSend",callbackFun);
	}
	private IEnumerator callServerFeedbackSend(WebServer.callWebServerBack callbackFun)
    {
		Dictionary<string,object> data;
		WWWForm postForm = new WWWForm ();
		postForm.AddField("api",param);
		
		WWW callWebServer = new WWW (url,postForm);
		yield return callWebServer;
		
		if (callWebServer.error != null)  {
			if(callErrorFun!=null){
				callErrorFun();
			}
			yield break;
		}
		if(callbackFun!=null){
				data=JSONFXControl.getJsonDict(callWebServer.text);
				if((int)data["flag"]==1){
					Dictionary<string,object> phpData=(Dictionary<string,object>)data["ret"];
					callbackFun(phpData);
				}else{
					if(callErrorFun!=null){
						callErrorFun();
					}
				yield break;	
				}
		}
		postForm = null;
		callWebServer = null;
	}
	
	/// <summary>
	/// Two-step upload: loads the file at localpath through WWW, then posts its bytes as "icon"
	/// named 00001.png alongside the api field.
	/// </summary>
	public void StartUpLoadPic(string type, string param, string localpath, WebServer.upLoadPicWebServerSucc fun)
    {
		this.url = getServerURL() + type;
		this.param = JSONFXControl.getJsonObToStr(param);
		this.localpath = localpath;
		StartCoroutine( "UploadPic", fun);
	}
	private IEnumerator UploadPic(WebServer.upLoadPicWebServerSucc upLodPicFun )
    {
       
		WWW localFile = new WWW(localpath );
		yield return localFile;
		
		if (localFile.error != null)  {
			if(upLoadPicErr!=null)upLoadPicErr();		
			yield break;
            }
		WWWForm postForm = new WWWForm();
		//添加字段，用来替换服务器上面的文件
		postForm.AddField("api", param);
		postForm.AddBinaryData("icon", localFile.bytes, "00001.png", "image/png");
		WWW upload = new WWW(url, postForm);
		yield return upload;
		
		if (upload.error != null)  {
			if(upLoadPicErr!=null)upLoadPicErr();
			yield break;
		}
		if(upLodPicFun!=null){
			Dictionary<string, object> data=JSONFXControl.getJsonDict(upload.text);
            if ((int)data["flag"] == 1) {
					Dictionary<string,object> phpData=(Dictionary<string,object>)data["success"];
					// On success the caller gets both the "success" data and the texture decoded
					// from the loaded local file.
					upLodPicFun(phpData,localFile.texture);
		    } else {
                if(upLoadPicErr!=null)upLoadPicErr();
				yield break;
		    }

		}

	}
	
	/// <summary>
	/// 发送不回调数据返回 
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="param">Parameter.</param>
	public void callPhpNotBack(string type,string param){
		url=getServerURL()+type;
		this.param=JSONFXControl.getJsonObToStr(param);
		if(Debug.isDebugBuild) Debug.Log(param);
		StartCoroutine( "callPhpNotBackSeed");
	}
	/// <summary>
	/// Fire and forget: the reply is only logged in debug builds, and errors reach no handler.
	/// </summary>
	private IEnumerator callPhpNotBackSeed(){
		WWWForm postForm = new WWWForm ();
		postForm.AddField("api",param);
		
		WWW callWebServer = new WWW (url,postForm);
		yield return callWebServer;
		if(Debug.isDebugBuild) Debug.Log(callWebServer.text);
		
		postForm = null;
		callWebServer = null;
	}
	
	//支付中心
	public void callPayCenter(string type,string param,WebServer.callWebServerPayCenterBack callbackFun){
		this.url=type+param;
		if(Debug.isDebugBuild) Debug.Log(this.url);
		StartCoroutine( "callPayCenterSeed",callbackFun);
	}
	/// <summary>
	/// A plain GET with no form; the raw reply text goes to the callback without JSON parsing or a
	/// flag check.
	/// </summary>
	private IEnumerator callPayCenterSeed(WebServer.callWebServerPayCenterBack callbackFun)
    {
		WWW callWebServer = new WWW (url);
		yield return callWebServer;
		
		if (callWebServer.error != null)  {
			if(callErrorFun!=null) callErrorFun();
			yield break;
		}
		if(Debug.isDebugBuild) Debug.Log(callWebServer.text);
		if(callbackFun!=null)
			callbackFun(callWebServer.text);
		callWebServer = null;
	}
	
	/// <summary>
	/// Stopping by name works because each of these coroutines was started with its string name.
	/// </summary>
	void OnDestroy(){
		StopCoroutine("callServer");
		StopCoroutine("callServerFeedback");
		StopCoroutine("UploadPic");
		StopCoroutine("callPhpNotBackSeed");
		StopCoroutine("callPayCenterSeed");
	}
}
