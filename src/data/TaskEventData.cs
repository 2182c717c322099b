/*
 * Holds an id with a count, and a StatisticsEventManager that keeps the pending event ids as one
 * comma-separated string. StatisticsEventControl reads and replaces that string. The manager's own
 * setEventData appends an id and saves the string to PlayerPrefs under "statisticsEvent".
 */
using UnityEngine;

namespace data{
	public class StatisticsData {
		public int id;
		public int times;

		public StatisticsData () {
		
		}

		public void setData(int id,int times){
			this.id = id;
			this.times = times;
		}
	}

	public class StatisticsEventManager{

		private string eventStr = string.Empty;
		public StatisticsEventManager () {
		
		}

		public void setEventData(int id){
			if(string.IsNullOrEmpty(eventStr)){
				eventStr = string.Empty;
			}

			// For example, an empty string and then ids 3 and 5 give "3,5".
			eventStr += eventStr.Length<=0 ? id.ToString():","+id;
			PlayerPrefs.SetString("statisticsEvent",eventStr);
		}

		public string getEventStr(){
			return eventStr;
		}

		/// <summary>
		/// Replaces the string without saving it, so callers must write PlayerPrefs themselves, as
		/// StatisticsEventControl does.
		/// </summary>
		public void setEventStr(string eventStr){
			this.eventStr = eventStr;
		}
	}
}
