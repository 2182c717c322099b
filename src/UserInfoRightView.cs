/*
 * Shows and edits the user-info tab's right panel. show fills the profile fields, win statistics
 * and sex checkboxes, then unlocks or locks editing. The edit handlers write accepted values into
 * the static PlayInfoConfig fields and set isChangeUserData, leaving the server update to the
 * owning panel. A sex change also updates globalConfig.selfData at once and raises a head-change
 * event with a matching default head name.
 */
using UnityEngine;
using data;

public class UserInfoRightView : MonoBehaviour {
	public GameObject isCanChangeSign;
	public UIInput nameTxt;
	public UIInput addressTxt;
	public UIInput selfSignTxt;
	public UILabel titleTxt;
	public UILabel totalMoneyTxt;
	public UILabel clearTableTxt;
	public UILabel losingLeftTxt;
	public UILabel winNumTxt;
	public UILabel failNumTxt;
	public UILabel leaveNumTxt;
	public UILabel levelTitleTxt;
	public UICheckbox man;
	public UICheckbox woman;
	public UISprite manSign;
	public UISprite womenSign;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;

	public bool isChange = false;
	public string changeNameStr = string.Empty;
	public int changeSex = 0;
	
	private UserData userdata;
	
	// Use this for initialization
	void Start () {
		
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		soundManager = globalConfig.soundManager;
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// globalConfig comes from the caller because show can run before Start has cached it.
	/// </summary>
	public void show(bool ischange,string nameStr,TitleNameData titleNameData,int sex,string address,string signature,GlobalConfig globalConfig){
		this.globalConfig = globalConfig;
		userdata = globalConfig.selfData;
		isChange = ischange;
		changeNameStr = nameStr;
		changeSex = sex;
		
		gameObject.SetActiveRecursively(true);
		
		nameTxt.text = nameStr;
		addressTxt.text = address;
		selfSignTxt.text = signature;
		
		int winNum = userdata.wintimes;
		int failNum = userdata.losetimes;
		int leaveNum = userdata.fleetimes;
		int clearTableTime = userdata.clearTableTimes;
		
		string titletixt = string.Empty;
		string leveltitletxt = string.Empty;
		if(globalConfig.isXmlComplete){
			titletixt = LangConfig.getString(263)+titleNameData.ID;
			leveltitletxt = titleNameData.TITLE;
		}else{
			titletixt = "loading...";
			leveltitletxt = string.Empty;
		}
		
		titleTxt.text = titletixt;
		levelTitleTxt.text = leveltitletxt;
		totalMoneyTxt.text = NumberHand.getNumberStr(userdata.money);
		// Fled games count in the denominator, and the ratio is rounded to four decimals before
		// scaling; e.g. 3 wins, 1 loss and 2 flees show 50%. With no wins and no losses the result
		// is 0% even when there are flees, which also avoids dividing by zero.
		if(winNum!=0||failNum!=0){
			losingLeftTxt.text = System.Math.Round((float)winNum / (float)(winNum + failNum + leaveNum), 4) * 100 + "%";
		}else{
			losingLeftTxt.text = "0%";
		}
		winNumTxt.text = NumberHand.getNumberStr(winNum);
		failNumTxt.text = NumberHand.getNumberStr(failNum);
		leaveNumTxt.text = NumberHand.getNumberStr(leaveNum);
		clearTableTxt.text = NumberHand.getNumberStr(clearTableTime);
		
		
		// Any sex value other than 1 shows the woman option. changeColor then sets both sign
		// colors, overriding the man color set here.
		if(sex==1){
			man.isChecked = true;
			woman.isChecked = false;
			manSign.color = new Color(1,1,1,1);
		}else{
			man.isChecked = false;
			woman.isChecked = true;
		}
		
		changeColor(sex);	

		if(isChange){
			nameTxt.enabled = true;
			NGUITools.SetActive(isCanChangeSign,true);
			man.enabled = true;
			woman.enabled = true;
		}else{
			nameTxt.enabled = false;
			NGUITools.SetActive(isCanChangeSign,false);
			man.enabled = false;
			woman.enabled = false;
		}
	}

	public void hide(){
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Reacts only when the box becomes checked while editing is allowed. The checked box is
	/// disabled so it can't be clicked off, and the other is enabled, keeping exactly one option
	/// selected.
	/// </summary>
	public void OnActivateMan(){
		if(!man.isChecked||!isChange){
			return;
		}
		woman.isChecked = false;
		man.enabled = false;
		woman.enabled = true;
		changeColor(1);
		PlayInfoConfig.isChangeUserData = true;
		PlayInfoConfig.sexWhile = 1;
		headChangeHandle(true);
	}
	
	public void OnActivateWoman(){
		if(!woman.isChecked || !isChange){
			return;
		}
		man.isChecked = false;
		man.enabled = true;
		woman.enabled = false;
		
		changeColor(0);
		PlayInfoConfig.isChangeUserData = true;
		PlayInfoConfig.sexWhile = 0;
		headChangeHandle(false);
	}
	/// <summary>
	/// Applies the sex to globalConfig.selfData immediately, not only to the PlayInfoConfig buffer.
	/// </summary>
	private void headChangeHandle(bool isMan) {
		if (isMan) {	
			globalConfig.selfData.sex = 1;
			events.ProcessEventDispatcher.Instance().onHeadChange("boyHead");
		}else{
			globalConfig.selfData.sex = 0;
			events.ProcessEventDispatcher.Instance().onHeadChange("girlHead");
		}
	}
	
	public void OnSubmit(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		string txtStr = nameTxt.text;

		// An empty name is rejected by restoring the current nick, and nothing is recorded.
		if(txtStr.Length <= 0){
			nameTxt.text = globalConfig.selfData.nick;
			return;
		}
		PlayInfoConfig.isChangeUserData = true;
		PlayInfoConfig.nameWhile = txtStr;
	}
	
	public void OnChangAddress(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		string txtStr = addressTxt.text;
		// The placeholder text reads back as an empty address. An empty value puts the placeholder
		// back in a dimmed color; anything else is shown at full alpha.
		txtStr = txtStr == LangConfig.getString(95) ? string.Empty : txtStr;
		
		PlayInfoConfig.isChangeUserData = true;
		PlayInfoConfig.addressWhile = txtStr;
		addressTxt.label.color = new Color(0.21176f,0.21176f,0.21176f,1.0f);
		if(txtStr.Length <= 0){
			addressTxt.text = LangConfig.getString(95);
			addressTxt.label.color = new Color(0.21176f,0.21176f,0.21176f,0.58823f);
			return;
		}
	}
	
	public void OnSelfSign(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		string txtStr = selfSignTxt.text;
		// Same placeholder handling as the address, using its own string.
		txtStr = txtStr == LangConfig.getString(96) ? string.Empty : txtStr;
		PlayInfoConfig.isChangeUserData = true;
		PlayInfoConfig.signature = txtStr;
		
		selfSignTxt.label.color = new Color(0.21176f,0.21176f,0.21176f,1.0f);
		if(txtStr.Length <= 0){
			selfSignTxt.text = LangConfig.getString(96);
			selfSignTxt.label.color = new Color(0.21176f,0.21176f,0.21176f,0.58823f);
			return;
		}
	}
	
	private void changeColor(int sex){
		Color nocheck = new Color(0,0,0,0.5f);
		Color check = new Color(1,1,1,1);
		manSign.color = nocheck;
		womenSign.color = nocheck;
		if(sex == 1){
			manSign.color = check;
		}else{
			womenSign.color = check;
		}
	}
}
