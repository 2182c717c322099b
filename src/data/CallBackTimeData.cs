/*
 * One countdown entry for CallBackTime: its name, callback, label, the counter value at which it
 * fires, and a state that run uses to decide how to treat it.
 */
using UnityEngine;

namespace data
{
	/**
	 * 封装倒计时的回调时间数据
	 * */
	public class CallBackTimeData
	{
		public CallBackFun fun;
		public int reachTime;
		public int state;
		public UILabel showLabel;
		public string name = string.Empty;
		
		public CallBackTimeData(){
			
		}
		
		//增加回调功能
		public delegate void CallBackFun();
	}
}
