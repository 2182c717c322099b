/*
 * Collects numbered statistics events into a comma-separated string and sends it to the server in
 * batches. On Start the pending string is restored from PlayerPrefs key "statisticsEvent" into a
 * StatisticsEventManager. After that, the manager copy and the PlayerPrefs copy are kept equal on
 * every change. setEventData sends the batch first once it reaches
 * StatisticsEventConfig.MAX_LENGHT, then appends the new id. sendPhpNow sends whatever is pending.
 */
using UnityEngine;
using data;

public class StatisticsEventControl : MonoBehaviour {
	public CallWebServer callWebServer;

	private StatisticsEventManager staEventManager;

	// Use this for initialization
	void Awake () {
		staEventManager = new StatisticsEventManager();
	}
	
	void Start () {
		getPlayerPrefsData();
	}

	/// <summary>
	/// Seeds the manager with the string saved from an earlier run, so events recorded before the
	/// app closed are still sent.
	/// </summary>
	private void getPlayerPrefsData(){
		string str = string.Empty;
		
		str = PlayerPrefs.GetString("statisticsEvent");
		if(string.IsNullOrEmpty(str)){
			str = string.Empty;
		}else{

		}

		staEventManager.setEventStr(str);
	}

	public void setEventData(int id){
		string tempStr = staEventManager.getEventStr();

		if(string.IsNullOrEmpty(tempStr)){
			tempStr = string.Empty;
		}
		// The length check runs before the append, so a batch is sent only when the next event
		// arrives. With the limit at 1024, a 1030-character string is sent and the new id starts a
		// fresh string.
		tempStr = judgeSendPhpNow(tempStr);
		// The first id is written bare and later ids get a comma prefix, for example "3" and then
		// "3,5".
		tempStr += tempStr.Length<=0 ? id.ToString():","+id;
		staEventManager.setEventStr(tempStr);

		PlayerPrefs.SetString("statisticsEvent",tempStr);
	}

	private string judgeSendPhpNow(string eventStr){
		if(eventStr.Length >= StatisticsEventConfig.MAX_LENGHT){
			callWebServer.callStatisticsEvent(eventStr);
			eventStr = string.Empty;
		}

		return eventStr;
}

	/// <summary>
	/// Does nothing when the string is null or empty, so no empty request is made. After sending,
	/// both the manager and PlayerPrefs are cleared.
	/// </summary>
	public void sendPhpNow(){
		string tempStr = staEventManager.getEventStr();
		
		if(Debug.isDebugBuild){
			Debug.Log("sendPhpNow eventStr="+tempStr);
		}

		if(!string.IsNullOrEmpty(tempStr)){
			callWebServer.callStatisticsEvent(tempStr);
			tempStr = string.Empty;

			staEventManager.setEventStr(tempStr);		
		
			PlayerPrefs.SetString("statisticsEvent",tempStr);
		}
	}

	void Update () {
	
	}
}
