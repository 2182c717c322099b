/*
 * Drives named countdown items from one shared seconds counter, timeTmp, which advances once per
 * accumulated second of frame time while the ticker is running. Each item fires its callback once
 * timeTmp reaches its reachTime, and it refreshes its label with the time remaining. start, pause,
 * continuation, stop, removeItem and setDataState change both the global runContral state and the
 * per-item state that run checks on every tick.
 */
using System;
using System.Collections;
using UnityEngine;
using data;

/**设计
 * 
 * 加入一个回调函数，项比较多的时候通过hastable进行item管理
 * 控制开始，暂停，恢复，停止的状态管理
 * 在开始，继续，停止中
 * hastable存储的是callbackData
 * */

/**
	 * 回调方面的时间器
	 * */
public class CallBackTime : MonoBehaviour
{
	/// <summary>
	/// Seconds counted while running, plus any time spent paused. Each item's reachTime is compared
	/// against this counter.
	/// </summary>
	private int timeTmp = 0;
	private float timeNum = 0;

	private Hashtable itemHash = new Hashtable();

	//正在运行状态=1，停止运行=2，暂停中=3
	private int runContral = 2; 

	private int pauseTime;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		run ();
	}
	private void OnApplicationPause (bool isGetFocus)
	{
        if (isGetFocus)
        {
			pauseTime = NumberHand.getSeconds();
        }//暂停时记录时间
        else
        {
            if (pauseTime != 0)
            {
				// Adds the seconds spent in the background to timeTmp, so countdowns include the
				// real time that passed while the app was paused.
				int internalTime = NumberHand.getSeconds()- pauseTime;
                timeTmp += internalTime;//获取暂停时间
				pauseTime = 0;
            }
        }
	}

	private void run(){
		// Values 1 and 4 tick. Values 2 (stop) and 3 (pause) freeze the counter and every item.
		if(runContral == 1 || runContral == 4){//定时器开始走或者继续走
			timeNum += Time.deltaTime;
			
			if(timeNum >= 1){
				timeNum = 0;
				timeTmp ++;
				
				foreach ( DictionaryEntry enty in itemHash)   {  
					CallBackTimeData temp = (CallBackTimeData)enty.Value;
					if(temp.state == 2){//暂停状态
						
					}else if(temp.state == 0){//正常走
						// State 0 moves reachTime forward in step with timeTmp, so the remaining
						// time shown stays fixed and the callback never fires.
						temp.reachTime ++;
						if(temp.showLabel){
							temp.showLabel.text = NumberHand.minutesToTime(temp.reachTime - timeTmp > 0 ? temp.reachTime - timeTmp : 0 , beSureShowHour(temp));
						}
					}else{//回调
						if(temp.showLabel){
							temp.showLabel.text = NumberHand.minutesToTime(temp.reachTime - timeTmp > 0 ? temp.reachTime - timeTmp : 0 , beSureShowHour(temp));
						}
						// Fires once when the counter reaches reachTime, then parks the item in
						// state 2 so it is not called again. Example: start with time 60 while
						// timeTmp is 10 gives reachTime 70; the label counts 60 down to 0 and fun
						// runs on the tick where timeTmp becomes 70.
						if(temp.reachTime <= timeTmp && temp.fun != null){
							temp.fun();
							temp.state = 2;
						}
					}
				}
			}
		}
		
	}

	/**
	 * 确定是否显示小时
	 * */
	private bool beSureShowHour(CallBackTimeData callBackTimeData){
		bool isShowHour = true;
		// Only an item named exactly twoHours is formatted without hours.
		if(callBackTimeData.name == "twoHours"){
			isShowHour = false;
		}
		return isShowHour;
	}
	
	/**
	 * 开始项
	 * */
	public void start(string itemName, int time, CallBackTimeData.CallBackFun fun, UILabel uiLabel){
		runContral = 1;
		// An existing name is not restarted: its reachTime is kept, and only its callback, label
		// and state are replaced.
		if(!itemHash.ContainsKey(itemName)){
			CallBackTimeData timeTemp = new CallBackTimeData();
			timeTemp.name = itemName;
			timeTemp.fun = fun;
			int time2 = time + timeTmp;
			timeTemp.reachTime = time2;
			timeTemp.state = 1;
			timeTemp.showLabel = uiLabel;

			itemHash.Add(itemName, timeTemp);
		}else{
			//如果写错了就想办法修改
			continuation(itemName, fun, uiLabel);
		}
		
	}

	/**
	 * 停止item的使用
	 * */
	public void stop(){
		runContral = 2;
	}

	/**
	 * 暂停回调项
	 * */
	public void pause(string itemName, bool isChangeContral){
		if(isChangeContral){
			runContral = 3;
		}
		if(itemHash.ContainsKey(itemName)){
			CallBackTimeData cbtd = (CallBackTimeData)itemHash[itemName];
			cbtd.showLabel = null;
		}
		
	}

	/**
	 * 继续回调项
	 * */
	public void continuation(string itemName, CallBackTimeData.CallBackFun fun, UILabel uiLabel){
		runContral = 4;
		if(itemHash.ContainsKey(itemName)){
			CallBackTimeData cbtd = (CallBackTimeData)itemHash[itemName];
			cbtd.showLabel = null;
			cbtd.showLabel = uiLabel;
			cbtd.fun = null;
			cbtd.fun = fun;
			cbtd.state = 1;
		}
		
	}

	/**
	 * 移除回调项
	 * */
	public void removeItem(string itemName){
		if(itemHash.ContainsKey(itemName)){
			CallBackTimeData cbtd = (CallBackTimeData)itemHash[itemName];
			cbtd.showLabel = null;
			cbtd.fun = null;
			cbtd.state = 3; //将其标记为remove状态，但是还是用其中的一些总能
			itemHash.Remove(itemName);
		}
			
		//删除完后十分由于itemHash中已经没有项了
		if(itemHash.Count <= 0){
			// With no items left the ticker stops. It runs again only after start or continuation.
			runContral = 2;
		}
	}

	/**
	 * 设置具体项的状态
	 * */
	public void setDataState(string itemName, int state){
		if(itemHash.ContainsKey (itemName)){
			CallBackTimeData cbtd = (CallBackTimeData)itemHash[itemName];
			cbtd.state = state;
		}
		
	}
	

}
