/*
 * Holds the player's profile and statistics, keeping the defaults until setData copies values from
 * a server dictionary. Most keys are read without a presence check and unboxed with direct casts.
 * A missing key therefore throws KeyNotFoundException, and a value of another type throws
 * InvalidCastException. Only mid, bid, type, uid, name, dailyEs, clearance, signature and address
 * are optional. setWhileData updates only the account id.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace data
{
	public class UserData
	{
		//是否成功上传证件信息
		public bool isRegIdCard = false;
		
		public int mid = 5;//玩家竞技状态ID
		public int level = 1;//玩家等级
		public int vip = 0;//玩家是否为vip（0不是，1是）
		public int viptime = 0;//vip天数
		public int mstatus = 0;//玩家竞技状态 (0未参加比赛，1已报名，2开始比赛,3已确定晋级,-1已淘汰)
		public int mactivetime = 0;//玩家在比赛中最近活跃时间（玩家选中是进入桌子的初始时间）
		public int mentercount = 1;//玩家在比赛中进入桌子的次数
		public int mtime = 0;//玩家报名比赛的时间
		public int invite_uid = 0;//用户推广者ID（邀请者）
		public int honor = 0;//玩家荣誉分
		public int sid = 0;//玩家游戏ID（赛果表）
		public int money = 8888;//玩家筹码
		public int exp = 0;//玩家经验值
		public int wintimes = 0;//赢得次数
		public int losetimes = 0;//输次数
		public int fleetimes = 0;//逃跑次数
		public string mtkey = string.Empty;//用户比赛唯一识别ID（用户登录比赛后产生的唯一编号）
		public int tid = 0;//玩法ID(1天天挑战)
		public int mtstatus = 0;//玩家拿去资格状态(大于0表示拿取资格)
		public int svid = 0;//最后进入的大厅ID
		public int mttime = 0;//玩家在上传比赛的时间
		public int type = 0;//玩家用户类型(实际ID)
		public string puid = string.Empty;//玩家对应ID
		public int uid = 0;//玩家ID
		public int allBallNum = 0;//清台所需的杆数
		public int allWinMoney = 0;
		
		public string name = "Loading...";//玩家姓名
		/// <summary>
		/// This initializer calls LangConfig.getString, so constructing a UserData loads the whole
		/// string table if it is not loaded yet. The default nick is the text at id 19.
		/// </summary>
		public string nick = LangConfig.getString(19);//玩家昵称
		public string icon = string.Empty;//玩家头像
		public int sex = 0;//玩家性别
		public int status = 0;//玩家状态
		public int bccoins = 0;// 玩家输赢筹码
		
		public int fld1 = 0;
		public int fld2 = 0;
		public int fld3 = 0;
		public int fld4 = 0;
		public int fld5 = 0;
		
		public string address = string.Empty;
		public string signature = string.Empty;
		public bool isOpenAddict = true;//是否使用防沉迷系统（第三方过审的不使用）
		public string boyaaid = string.Empty;
		public string email = string.Empty;
		public string phone = string.Empty;
		
		public int clearTableTimes = 0;	//清台次数
		
		public int dailyPlay = 0;//用户当日的总对局
		public int dailyWin = 0;//用户当日对局的胜利总数
		public int dailyflee = 0;//用户当日的逃跑总数
		public int onlineTime = 0;
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public void setData(Dictionary<string,object> data)
		{
			if(data.ContainsKey("mid")){
				mid = (int)data["mid"];
				// Logs the raw mid value to the Unity console on each call that carries it.
				Debug.Log(data["mid"]);}
			if(data.ContainsKey("bid")){boyaaid = (string)data["bid"];}
			level = (int)data["level"];
			vip = (int)data["vip"];
			viptime = (int)data["viptime"];
			mstatus = (int)data["mstatus"];
			mactivetime = (int)data["mactivetime"];
			mentercount = (int)data["mentercount"];
			mtime = (int)data["mtime"];
			invite_uid = (int)data["invite_uid"];
			honor = (int)data["honor"];
			sid = (int)data["sid"];
			money = (int)data["money"];
			exp = (int)data["exp"];
			wintimes = (int)data["wintimes"];
			losetimes = (int)data["losetimes"];
			fleetimes = (int)data["fleetimes"];
			mtkey = (string)data["mtkey"];
			tid = (int)data["tid"];
			mtstatus = (int)data["mtstatus"];
			svid = (int)data["svid"];
			mttime = (int)data["mttime"];
			if(data.ContainsKey("type")){type = (int)data["type"];}
			puid = (string)data["puid"];
			if(data.ContainsKey("uid"))
			{
				uid = (int)data["uid"];
			}
			if(data.ContainsKey("name"))
			{
				// ToString lets name, nick, icon, signature and address accept any value type, but
				// a null value throws NullReferenceException.
				name = data["name"].ToString();
			}
			nick = data["nick"].ToString();
			icon = data["icon"].ToString();
			// sex goes through ToString and Convert.ToInt32, so a numeric string such as "1" is
			// accepted as well as a number.
			sex = Convert.ToInt32(data["sex"].ToString());
			bccoins = (int)data["bccoins"];
			fld1 = (int)data["fld1"];
			fld2 = (int)data["fld2"];
			fld3 = (int)data["fld3"];
			fld4 = (int)data["fld4"];
			fld5 = (int)data["fld5"];
			
			dailyPlay  = (int)data["dailyPlay"];
			dailyWin  = (int)data["dailyWin"];
			// The server key dailyEs fills dailyflee. Without it the previous value stays.
			if(data.ContainsKey("dailyEs"))
			{
				dailyflee  = (int)data["dailyEs"];
			}
			allBallNum  = (int)data["allBallNum"];
			allWinMoney = (int)data["allWinMoney"];
			
			if(data.ContainsKey("clearance"))
			{
				clearTableTimes = (int)data["clearance"];
			}
			
			if(data.ContainsKey("signature"))
			{
				signature  = data["signature"].ToString();
			}
			if(data.ContainsKey("address"))
			{
				address  = data["address"].ToString();
			}
		}
		
		
		/// <summary>
		/// Refreshes only boyaaid, and only when bid is present. Every other field keeps its value.
		/// </summary>
		public void setWhileData(Dictionary<string,object> data)
		{
			if(data.ContainsKey("bid")){boyaaid = (string)data["bid"];}
		}
	}
}
