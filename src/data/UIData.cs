/*
 * Keeps UI notification flags for the mailbox, activities, survey and online-time reward, derived
 * from a server dictionary and values saved in PlayerPrefs. Activity ids the player has seen are
 * persisted as a string array. ReadActivities is true only when every id in the server list is
 * among them, and setReadActivities adds an id and recomputes the flag. arrListNew and arrListOld
 * are never cleared, so repeated setData calls append to them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace data
{
	public class UIData
	{
		//信箱新消息开关
		public bool ReadNoticeId = false;
		
		//活动新消息开关
		public bool ReadActivities = false;
		/// <summary>
		/// Activity ids from the server list. They are compared against arrListOld, which mirrors
		/// the saved activities array.
		/// </summary>
		private ArrayList arrListNew = new ArrayList();
		private ArrayList arrListOld = new ArrayList();
		
		//调研开关
		public bool hasSurveys = false;
		public int aTimeaward = 0;		//在线时间奖励剩余时间
		public bool isShowTimeAward = false;		//是否显示在线时间奖励按钮
		public int onlineAward = 0;		//上一次奖励金额
		public int onlineAwardTimes = 0;		//上一次领取的次数
		
		public UIData () 
		{
			
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public void setData(Dictionary<string,object> data)
		{
			dataMsg( data );
			dataAct( data );
			dataSurvey( data );
			dataATimeaward( data );
		}
		
		///活动开关
		private void dataAct( Dictionary<string,object> data )
		{
			if( data.ContainsKey( "act" ) )
			{
				string arr = (string)data["act"]; 
				if(!string.IsNullOrEmpty(arr))
				{
					string[] endArr = arr.Split(',');
					foreach(string i in endArr)
					{
						arrListNew.Add(i);
					}
				}
				// With nothing saved yet every activity counts as unread. With a saved array and
				// an empty server list there is nothing to check, so the flag becomes true.
				if(PlayerPrefs.HasKey("activities"))
				{
					string[] oldArr = PlayerPrefsX.GetStringArray("activities");
					foreach(string j in oldArr)
					{
						arrListOld.Add(j);
					}
					
					for( int i =0, n= arrListNew.Count ; i <n; i++ )
					{
						string newArr = (string)arrListNew[i];
						if(arrListOld.IndexOf(newArr) == -1)
						{
							ReadActivities = false;
							return;
						}
					}
					
					ReadActivities = true;
				}
				else
				{
					ReadActivities = false;
				}
			}
		}
		
		///调研开关
		private void dataSurvey( Dictionary<string,object> data )
		{
			if( data.ContainsKey( "survey" ) )
			{
				// The unboxing cast requires a boxed int. Any other value type throws
				// InvalidCastException.
				int sur = (int)data["survey"]; 
				if( sur == 1)
				{
					hasSurveys = true;
				}
				else
				{
					hasSurveys = false;
				}
			}
		}
		
		///获取在线时间奖励
		public void dataATimeaward( Dictionary<string,object> data )
		{
			if(data.ContainsKey("aTimeaward"))
			{
				aTimeaward = (int)data["aTimeaward"];
				isShowTimeAward = true;
			}
			else
			{
				isShowTimeAward = false;
			}
			
			if(data.ContainsKey("aTimecount"))
			{
				// Example: aTimecount 2 gives onlineAwardTimes 4.
				onlineAwardTimes = 6 - (int)data["aTimecount"];
			}
		} 
		
		///信箱消息开关
		private void dataMsg( Dictionary<string,object> data )
		{
			if( data.ContainsKey( "msg" ) && !string.IsNullOrEmpty(data["msg"].ToString()))
			{
				int mes = int.Parse(data["msg"].ToString()); 
				// The mailbox counts as read only when a saved NoticeId equals the server id and
				// that id is nonzero. A missing or empty msg key leaves the flag unchanged, and a
				// non-numeric value makes int.Parse throw FormatException.
				if(PlayerPrefs.HasKey("NoticeId") && mes != 0 && PlayerPrefs.GetInt("NoticeId") == mes )
				{
					ReadNoticeId = true;
				}
				else
				{
					ReadNoticeId = false;
				}
			}
		}
		
		///设置信箱是否已读
		public void setReadNoticeId(bool isRead,int id)
		{
			ReadNoticeId = isRead;
			PlayerPrefs.SetInt("NoticeId",id);
		}
		
		///设置活动是否已读
		public void setReadActivities(int id)
		{
			// An id already saved is ignored, so nothing is rewritten and ReadActivities is not
			// recomputed.
			if(arrListOld.IndexOf(id.ToString()) != -1)
			{
				return;
			}
			
			arrListOld.Add(id.ToString());
			
			string[] arrOld = new string[arrListOld.Count];
			
			for(int i = 0; i < arrListOld.Count; i++)
			{
				arrOld[i] = (string)arrListOld[i];
			}
			
			PlayerPrefsX.SetStringArray("activities",arrOld);
			
			for( int i =0, n= arrListNew.Count ; i <n; i++ )
			{
				string newArr = (string)arrListNew[i];
				if(arrListOld.IndexOf(newArr) == -1)
				{
					ReadActivities = false;
					return;
				}
			}
			ReadActivities = true;
		}
	}
}
