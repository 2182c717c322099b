/*
 * Builds the money-over-time series and the win/loss grade counts for one player, and stores both
 * in PlayerPrefs under keys that end with mid. On the first call, setEconomicGamItemData loads the
 * saved "date_money" entries and adds the new day. It fills in missing days by carrying the money
 * forward, trims the series to a window of at most 14 entries and saves that window back. getMax
 * picks a set of axis ticks from moneyMax, and getWinAndLose rebuilds the grade counts from
 * storage on each call.
 */
using UnityEngine;
using System.Collections;
using System;

namespace data
{
    public class StatisticsManager{
		public NoSortHashTable hashEGIData;
		public string name;
		public string levelTitle;
		public string dateSting;
		public int mid;
		public int moneyMax;
		/// <summary>
		/// The very high starting value makes the first money amount seen become the minimum.
		/// </summary>
		public int moneyMin = 999999999;
		public EconomicGamItemData[] egidList;

		private EconomicGamItemData beginDay;
		private EconomicGamItemData secondDay;
		private EconomicGamItemData endDay;
		
		/// <summary>
		/// Maps an upper bound of money, in units of 10000, to four axis tick values.
		/// </summary>
		private NoSortHashTable hashSteps = new NoSortHashTable();

		public NoSortHashTable hashWinAndLose ;

		public StatisticsManager(){
			hashSteps.Add(0.75f,new float[]{0,0.25f,0.5f,0.75f});
			hashSteps.Add(2f,new float[]{0,1,2,3});
			hashSteps.Add(7.5f,new float[]{0,2.5f,5,7.5f});
			hashSteps.Add(20f,new float[]{0,10,20,30});
			hashSteps.Add(75f,new float[]{0,25,50,75});
			hashSteps.Add(200f,new float[]{0,100,200,300});
			hashSteps.Add(750f,new float[]{0,250,500,750});
			hashSteps.Add(2000f,new float[]{0,1000,2000,3000});
			hashSteps.Add(7500f,new float[]{0,2500,5000,7500});
		}

		/// <summary>
		/// After reset, the next setEconomicGamItemData call reloads the saved history, because
		/// hashEGIData is null again.
		/// </summary>
		public void reset(){
			if(hashEGIData!=null){
				this.hashEGIData.Clear();
			}
			hashEGIData = null;
			name = levelTitle = dateSting = string.Empty;
			mid = moneyMax = 0;
			moneyMin = 999999999;
			beginDay = secondDay = endDay = null;
		}


		/// <summary>
		/// mid must be set before the first call, because it picks the PlayerPrefs key that is read
		/// and written. The new data is always the last day in the series.
		/// </summary>
		public void setEconomicGamItemData(EconomicGamItemData egiData){
			int i=0;
			int j=0;

			int len = 0;
			string dateString = string.Empty;

			endDay = egiData;

			if(hashEGIData == null){
				hashEGIData = new NoSortHashTable();
				if(PlayerPrefs.HasKey("economicGamItemS_"+mid)){
					string[] egiStrS = PlayerPrefsX.GetStringArray("economicGamItemS_"+mid);
					len = egiStrS.Length;

					for(i=0;i<len;i++){
						string[] strs = egiStrS[i].Split('_');
						EconomicGamItemData ege = new EconomicGamItemData();
						ege.date = strs[0];
						ege.money = Convert.ToInt32(strs[1]);

						if(moneyMax <= ege.money){
							moneyMax = ege.money;
						}
						if(moneyMin >= ege.money){
							moneyMin = ege.money;
						}

						if(!hashEGIData.ContainsKey(ege.id)){
							hashEGIData.Add(ege.id,ege);
						}

						// beginDay is the first saved entry and secondDay the last one. With a
						// single saved entry, both point to it.
						if(i==0){
							beginDay =secondDay = ege;
						}else if(i == len-1){
							secondDay = ege;
						}
					}
				}
			}
			
			if(moneyMax <= egiData.money){
				moneyMax = egiData.money;
			}
			if(moneyMin >= egiData.money){
				moneyMin = egiData.money;
			}
			

			if(!hashEGIData.ContainsKey(egiData.id)){
				hashEGIData.Add(egiData.id,egiData);
			}else{
				hashEGIData[egiData.id] = egiData;
			}


			// With no saved history, the series is only the new day.
			if(secondDay == null || beginDay == null){
				egidList = new EconomicGamItemData[]{endDay};
			}else{
				len = endDay.num-secondDay.num;
				// If more than 14 days (by num) have passed since the last saved entry, the old
				// history is dropped and only the new day is shown.
				if(len > 14){
					egidList = new EconomicGamItemData[]{endDay};
				}else{
					len = endDay.num-beginDay.num;
					EconomicGamItemData tempData;
					// Builds one slot per day from beginDay to endDay. For example, a num
					// difference of 5 gives 6 slots. A difference below 1 gives a single slot
					// holding endDay, with max and min reset to its money.
					EconomicGamItemData[] tempD = new EconomicGamItemData[len < 1 ? 1 : len+1];
					tempD[0] = len < 1 ? endDay : beginDay;                               
					moneyMax = len<1 ? endDay.money : moneyMax;
					moneyMin = len<1 ? endDay.money : moneyMin;
					string tempI = string.Empty;
					int tYear = beginDay.year,tMonth = beginDay.month,tDay =beginDay.day;
					for(i=1;i<=len;i++){
						tempI = StatisticsConfig.changeToYear(tYear,tMonth,tDay,i);

						// Days with no record get the money of the day before, so the line stays
						// flat across the gaps.
						if(!hashEGIData.ContainsKey(tempI)){
							tempData =  new EconomicGamItemData();
							tempData.money = tempD[i-1].money;
							tempData.date = tempI;
							hashEGIData.Add(tempI,tempData);
						}
						tempD[i] = (EconomicGamItemData)hashEGIData[tempI];				
					}
					if(tempD.Length <= 14){
						egidList = tempD;
					}else{
						// Beyond 14 entries, only the trailing (len-1)%14+1 are kept. For example, 17
						// entries keep the last 3.
						len = tempD.Length;
						egidList = new EconomicGamItemData[(len-1)%14+1];
						int notIndex =  len-((len-1)%14+1);

						for(i=notIndex;i<len;i++){
							egidList[j] = tempD[i];
							j++;
						}
					}
				}
			}


			// Only this window is written back, so entries that were trimmed are not saved for the
			// next load.
			len = egidList.Length;
			string days = string.Empty;
			string[] savedDates = new string[len];

			dateSting = string.Empty;
			for(i=0;i<len;i++){
				EconomicGamItemData tempEGI = egidList[i];
				days = tempEGI.date+"_"+tempEGI.money.ToString();
				savedDates[i] = days;

				if(i==0){
					// The date range label is the first date, then string 72, then the last date.
					dateSting = tempEGI.date+LangConfig.getString(72);
				}
				if(i==len-1){
					dateSting +=tempEGI.date;
				}
			}

			PlayerPrefsX.SetStringArray("economicGamItemS_"+mid,savedDates);

		}


		string besureDate(int year,int month,int day){
			string date = string.Empty;
			int maxDay = 0;
			if(Array.IndexOf(StatisticsConfig.MONTH,month) != -1){
				maxDay = 31;
			}else{
				maxDay = 30;
				if(month == 2){
					if(year%4==0){
						maxDay = 29;
					}
				}else{
					maxDay = 28;
				}
			}
			if(day++ <= maxDay){
				date = year.ToString()+month.ToString()+(day+1).ToString();
			}else{
				date = date = year.ToString()+(month+1).ToString()+(day-maxDay).ToString();
			}
			
			return date;
		}


		
		public EconomicGamItemData[] getEconomicGamItemDatas(){
			return egidList;
		}

		
		/// <summary>
		/// The bound is compared with moneyMax divided by 10000, for example 150000 gives 15. When
		/// no key range matches, the ticks for 7500 are used.
		/// </summary>
		public float[] getMax(){
			float maxMoney =moneyMax / 10000f;
			ArrayList temp = hashSteps.getList();
			if(maxMoney <= (float)temp[0]){
				return (float[])hashSteps[0.75f];
			}
			for(int i=1;i<temp.Count-1;i++){
				if(maxMoney >= (float)temp[i-1]&&maxMoney < (float)temp[i]){
					return (float[])hashSteps[(float)temp[i]];
				}
			}
			return (float[])hashSteps[(float)7500];
		}

		/// <summary>
		/// The dictionary is rebuilt on every call. The six grades start at 0, and saved
		/// "grade_count" strings overwrite or add keys.
		/// </summary>
		public NoSortHashTable getWinAndLose(){
			int i = 0;
			int len =0;
			if(hashWinAndLose != null){
				hashWinAndLose.Clear();
			}
			hashWinAndLose = null;
			if(hashWinAndLose == null){
				hashWinAndLose = new NoSortHashTable();
				hashWinAndLose.Add("s",0);
				hashWinAndLose.Add("a",0);
				hashWinAndLose.Add("b",0);
				hashWinAndLose.Add("c",0);
				hashWinAndLose.Add("d",0);
				hashWinAndLose.Add("e",0);
				if(PlayerPrefs.HasKey("winAndLose_"+mid)){
					string[] wln= PlayerPrefsX.GetStringArray("winAndLose_"+mid);

					len = wln.Length;
					
					for(i=0;i<len;i++){
						string[] winLosez = wln[i].Split('_');
						if(!hashWinAndLose.ContainsKey(winLosez[0])){
							hashWinAndLose.Add(winLosez[0],Convert.ToInt32(winLosez[1]));
						}else{
							hashWinAndLose[(winLosez[0])]= Convert.ToInt32(winLosez[1]);
						}
					}
				}
			}
			return hashWinAndLose;
		}
    }
}
