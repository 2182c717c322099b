/*
 * Fills one row of a task list from a TaskData. The row shows its icon, titles and progress, and
 * which one of the "doing" mark, receive button or award button is visible. Rows with an odd id
 * use the light background and rows with an even id use the dark one. The two buttons send the
 * "clickReceive" and "getAward" messages to msgSender. showReceive and showGetAward switch the row
 * to the next state right away, before the task's state changes. refreshBg redraws the state from
 * taskData.currentState again.
 */
using UnityEngine;

using data;

public class TaskItemView : MonoBehaviour {
	public UISprite light;
	public UISprite dark;

	public UISprite picSign;
	public UILabel titleLabel;
	public UILabel perLabel;
	public UILabel awardLabel;
	public UISlider uislider;
	public UIImageButton receiveBtn;
	public UIImageButton getAwardBtn;
	public UISprite doing;
	public UILabel des;

	/// <summary>
	/// Sets the row's background parity, and is part of the award message as "id_sign".
	/// </summary>
	public int id;
	public GameObject msgSender;
	public data.TaskData taskData;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void showTaskData(data.TaskData taskData){
		this.taskData = taskData;

		// All three state widgets are turned off first, so only the one chosen by the state switch
		// below ends up visible.
		NGUITools.SetActive(receiveBtn.gameObject,false);
		NGUITools.SetActive(getAwardBtn.gameObject,false);
		NGUITools.SetActive(doing.gameObject,false);

		NGUITools.SetActive(light.gameObject,id%2==0?false:true);
		NGUITools.SetActive(dark.gameObject,id%2==0?true:false);


		picSign.spriteName = taskData.picId;
		titleLabel.text = taskData.goalTitle;
		awardLabel.text = taskData.awardTitle;
		

		TaskQDataBase[] tdb = taskData.qDataLis;
		TaskQDataBase tt;
		
		int qType =0;
		// Each objective writes the progress label and the slider, so the last objective in
		// qDataLis decides what is shown.
		int len = tdb.Length;
		string s = string.Empty;
		float per = 0;
		string de = string.Empty;
		for(int i=0;i<len;i++){
			tt = tdb[i];
			// Each code casts the entry to the subclass that TaskConfig.analysisTaskType creates
			// for it. An unknown code, including 10, changes nothing and keeps the previous text
			// and value.
			qType =tt.defineTaskId;

			switch(qType){
			case 1:
				TaskQDataFight tqdf=(tdb[i] as TaskQDataFight);
				s = tqdf.currentPlayTimes+"/"+tqdf.playTimes;
				per = tqdf.perComplete;
				break;
			case 2:
				TaskQDataWinTimes tqwt= (tdb[i] as TaskQDataWinTimes);
				s = tqwt.currentWinTimes+"/"+tqwt.winTimes;
				per = tqwt.perComplete;
				break;
			case 3:
				TaskQDataReachLevel tqrl=(tdb[i] as TaskQDataReachLevel);
				s = tqrl.currentLevel+"/"+tqrl.reachLevel;
				per = tqrl.perComplete;
				break;
			case 4:
				TaskQDataTodayFight tqtf=(tdb[i] as TaskQDataTodayFight);
				s = tqtf.currentPlayTimes+"/"+tqtf.playTimes;
				per = tqtf.perComplete;
				break;
			case 5:
				TaskQDataTodayWinTs tqtwt= (tdb[i] as TaskQDataTodayWinTs);
				s = tqtwt.currentWinTimes+"/"+tqtwt.winTimes;
				per = tqtwt.perComplete;
				break;
			case 6:
				TaskQDataTodayPlaceF tqtpf=(tdb[i] as TaskQDataTodayPlaceF);
				s = tqtpf.currentPlayTimes+"/"+tqtpf.playTimes;
				per = tqtpf.perComplete;
				break;
			case 7:
				TaskQDataTodayPWTs tqtpwt=(tdb[i] as TaskQDataTodayPWTs);
				s = tqtpwt.currentWinTimes+"/"+tqtpwt.winTimes;
				per = tqtpwt.perComplete;
				break;
			case 8:
				TaskQDataPlaceFight tqpf=(tdb[i] as TaskQDataPlaceFight);
				s = tqpf.currentPlayTimes+"/"+tqpf.playTimes;
				per = tqpf.perComplete;
				break;
			case 9:
				TaskQDataPWF tqpwf=(tdb[i] as TaskQDataPWF);
				s = tqpwf.currentWinTimes+"/"+tqpwf.winTimes;
				per = tqpwf.perComplete;
				break;
			case 11:
				TaskQDataActivityPay tqap=(tdb[i] as TaskQDataActivityPay);
				s = tqap.currentPayMoney+"/"+tqap.needTotalPay;
				per = tqap.perComplete;
				break;
			case 12:
				TaskQDataActPayMount tqapm = (tdb[i] as TaskQDataActPayMount);
				s = tqapm.currentPayMoneyMount+"/"+tqapm.needPayMount;
				per = tqapm.perComplete;
				break;
			default:
				break;
			}

			perLabel.text = s;
			// The slider value is divided by the number of objectives. For example, one objective
			// at 0.5 gives 0.5, while two objectives with the last at 0.5 give 0.25.
			uislider.sliderValue = per/len;
			
			// The getter of currentState reports STATE_GETAWARD in place of STATE_DOING once any
			// objective is complete, so state 3 can appear here without ever being set.
			int state = taskData.currentState;
			switch(state){
			case 1://doing
				NGUITools.SetActive(doing.gameObject,true);
				des.text = LangConfig.getString(73);
				break;
			case 2://receive
				NGUITools.SetActive(receiveBtn.gameObject,true);
				des.text = LangConfig.getString(74);
				break;
			case 3://getAward
				NGUITools.SetActive(getAwardBtn.gameObject,true);
				des.text = LangConfig.getString(75);
				break;
			case 4://complete
				NGUITools.SetActive(doing.gameObject,true);
				des.text = LangConfig.getString(76);
				break;
			}
		}
	}

	public void OnClickReceiveBtn(){
		if(taskData != null){
			this.msgSender.SendMessage("clickReceive",taskData);
		}
	}

	public void showReceive(){
		NGUITools.SetActive(receiveBtn.gameObject,false);
		NGUITools.SetActive(getAwardBtn.gameObject,false);
		NGUITools.SetActive(doing.gameObject,true);
		des.text = LangConfig.getString(75);
	}

	public void OnClickGetAwardBtn(){
		if(taskData != null){
			// The message carries the row id and the task sign, for example id 4 and sign "2_15"
			// give "4_2_15".
			this.msgSender.SendMessage("getAward",id+"_"+taskData.sign);
		}
	}

	public void showGetAward(){
		NGUITools.SetActive(receiveBtn.gameObject,false);
		NGUITools.SetActive(getAwardBtn.gameObject,false);
		NGUITools.SetActive(doing.gameObject,true);
		des.text = LangConfig.getString(76);
	}
	/// <summary>
	/// Repeats the reset and state display of showTaskData without touching the labels or the
	/// slider. Use it after the task state changes.
	/// </summary>
	public void refreshBg(){
		NGUITools.SetActive(receiveBtn.gameObject,false);
		NGUITools.SetActive(getAwardBtn.gameObject,false);
		NGUITools.SetActive(doing.gameObject,false);
		
		NGUITools.SetActive(light.gameObject,id%2==0?false:true);
		NGUITools.SetActive(dark.gameObject,id%2==0?true:false);

		int state = taskData.currentState;
		switch(state){
		case 1://doing
			NGUITools.SetActive(doing.gameObject,true);
			des.text = LangConfig.getString(73);
			break;
		case 2://receive
			NGUITools.SetActive(receiveBtn.gameObject,true);
			des.text = LangConfig.getString(74);
			break;
		case 3://getAward
			NGUITools.SetActive(getAwardBtn.gameObject,true);
			des.text = LangConfig.getString(75);
			break;
		case 4://complete
			NGUITools.SetActive(doing.gameObject,true);
			des.text = LangConfig.getString(76);
			break;
		}
	}

	/// <summary>
	/// Clears the row's references before destroying its GameObject. This method takes no
	/// arguments, so it does not clash with MonoBehaviour's static Destroy(Object).
	/// </summary>
	public void Destroy(){
		taskData = null;
		id = 0;
		msgSender = null;
		Destroy(gameObject);
	}
}
