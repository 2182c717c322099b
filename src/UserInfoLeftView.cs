/*
 * Fills the user-info tab's left panel with the player's ID, daily game counts, an experience bar
 * and the login platform logo. hide deactivates the panel and resets the count labels.
 */
using UnityEngine;
using data;

public class UserInfoLeftView : MonoBehaviour {
	public UILabel dayNumTxt;
	public UILabel failNumTxt;
	public UILabel IDTxt;
	public UILabel leaveTxt;
	public UILabel winNumTxt;
	public UILabel expTxt;
	public UISlider expBox;
	public UISprite loginEnterSp;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show(int ID,int loginEnter,int dayNum,int failNum,int winNum,int leaveNum,int curexp,TitleNameData nextLvTitledata,bool isXmlComplete){
		gameObject.SetActiveRecursively(true);
		IDTxt.text = ""+ID;
		dayNumTxt.text = dayNum+"";
		failNumTxt.text = failNum+"";
		winNumTxt.text = winNum+"";
		leaveTxt.text = leaveNum+"";
		// Progress is EXP minus what is still missing to EXP2, divided by EXP. E.g. EXP 1000, EXP2
		// 3000 and curexp 2500 give 500/1000 and a bar of 0.5. Without XML the bar is empty.
		expBox.sliderValue = isXmlComplete ? (float)(nextLvTitledata.EXP-(nextLvTitledata.EXP2 - curexp))/(float)nextLvTitledata.EXP : 0f;
		expTxt.text = isXmlComplete ? nextLvTitledata.EXP-(nextLvTitledata.EXP2 - curexp)+"/"+nextLvTitledata.EXP : string.Empty;

		loginEnterSp.spriteName = GlobalStaticConfig.getPlatLogo(loginEnter);
		loginEnterSp.transform.localScale = new Vector3(loginEnterSp.sprite.inner.width,loginEnterSp.sprite.inner.height,1);
	}
	
	
	public void hide(){
		gameObject.SetActiveRecursively(false);
		dayNumTxt.text = "0";
		failNumTxt.text = "0";
		IDTxt.text = "ID:123456";
		leaveTxt.text = "0";
		winNumTxt.text = "0";
	}
}
