/*
 * Runs the single-player result screen as a chain of iTween callbacks. show resets the buttons,
 * labels and stars and slides the panel in from x 960. onMoveMid sweeps three light strips,
 * onbeginMoveLeft counts the time label up to mSecond, delayDisappearCue counts the undo label up
 * to cue, and delayDisappearStar starts the stars, after which btnCanUser enables the buttons.
 * Each step is called by method name, so renaming one breaks the chain.
 */
using UnityEngine;
using System;
/*
 * Title:单机结算界面显示类
 * 
 * Description：
 * 			单机结算界面显示游戏结果，得到的星星数，游戏花费时间，游戏悔子次数
 */ 
public class SingleAccountView : MonoBehaviour {
	public UISprite winner;
	public UISprite loser;
	public UISprite upLight;
	public UISprite upLight2;
	public UISprite downLight;
	public UILabel timeTxt;
	public UILabel cueTxt;
	public GameObject backHallBtn;
	public GameObject againBtn;
	public GameObject shareBtn;
	public GameObject nextLevelBtn;
	
	public SingleAccountStarView[] starList = new SingleAccountStarView[3];
	
	private bool isWin;
	private int mSecond;
	private int cue;
	private int numStar;//显示的星星数，0-3
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	void Awake(){
		// globalConfig is only assigned here, so it is always fetched from the GlobalHall object.
		if(globalConfig == null ){
			globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		}
		soundManager = globalConfig.soundManager;
		NGUITools.SetActive(gameObject,false);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	/**
	 * 显示该界面
	 * isWin 是否赢了
	 * miSeconds 游戏所耗时间，用于界面显示
	 * cue 游戏悔子次数，用于界面显示
	 * numStar 得到的星星数，用于显示星星数量
	 */
	public void show(bool isWin,int mSecond,int cue,int numStar){
		this.isWin = isWin;
		this.mSecond = mSecond;
		this.cue = cue;
		// The undo count is stored times ten and divided by 10f again in changeMotionBlurCue, so
		// cue 3 counts up to 30 and ends on a label of 3.
		this.cue *= 10;
		this.numStar = numStar;
		globalConfig.publishUISetting.warnDlgShow(false,String.Empty,null,null, true);
		timeTxt.text = cueTxt.text = String.Empty;
		if(isWin){
			soundManager.PlaySound(soundManager.linkageBeyond.clip,0.6f);
		}else{
			soundManager.PlaySound(soundManager.linkageFail.clip,0.6f);
		}
		NGUITools.SetActive(gameObject,true);
		NGUITools.SetActive(shareBtn,false);
		NGUITools.SetActive(backHallBtn,false);
		NGUITools.SetActive(againBtn,false);
		NGUITools.SetActive(nextLevelBtn,false);
		NGUITools.SetActive(winner.gameObject,isWin);
		NGUITools.SetActive(loser.gameObject,!isWin);
		Vector3 localPosition = transform.localPosition;
		localPosition.x = 960;
		transform.localPosition = localPosition;
		NGUITools.SetActive(upLight.gameObject,true);
		NGUITools.SetActive(upLight2.gameObject,true);
		NGUITools.SetActive(downLight.gameObject,true);
		upLight2.transform.localPosition = new Vector3(-455.0984f,105.3f,0);
		downLight.transform.localPosition = new Vector3(455.0984f,105.3f,0);
		upLight.transform.localPosition = new Vector3(455.0984f,-105.3f,0);
		int runTime = 1;
		// Resets every star to dark; runTime passes 1 to 3 for the three default slots.
		foreach (SingleAccountStarView light in starList) {
			light.initShow(runTime);
			runTime ++;
		}
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",0.5f,"oncomplete","onMoveMid","oncompletetarget",gameObject));
	}
	
	/**
	 * 亮片开始渐出渐入移动
	 */
	private void onMoveMid(){
		// These x targets are world positions, unlike the local positions set in show.
		iTween.MoveTo(upLight2.gameObject,iTween.Hash("x",1.4221845f,"time",1f));//上面中间单片
		iTween.MoveTo(downLight.gameObject,iTween.Hash("x",-1.4221845f,"time",1f));//下面中间单片
		iTween.MoveTo(upLight.gameObject,iTween.Hash("x",-1.4221845f,"time",1f,"oncomplete","onbeginMoveLeft","oncompletetarget",gameObject));//上面右边单片
	}
	
	private void onbeginMoveLeft(){
		NGUITools.SetActive(upLight.gameObject,false);
		NGUITools.SetActive(upLight2.gameObject,false);
		NGUITools.SetActive(downLight.gameObject,false);
		// Counts from 0 to mSecond over 1 s, formatting each step with NumberHand.miSecondsToTime.
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",mSecond,"time",1f
			,"onupdate","changeMotionBlur","oncomplete","delayDisappearCue","oncompletetarget",gameObject));
	}
	
	private void changeMotionBlur(int newValue){
		int _newValue = newValue;
		timeTxt.text = ""+createTime(_newValue);
	}
	
	/**
	 * 将时间转换成时间格式
	 * 时分秒
	 */
	private string createTime(int newValue){
		return NumberHand.miSecondsToTime(newValue);
	}
	
	/**
	 * 悔子次数滚动显示，结束后显示星星
	 */
	private void delayDisappearCue(){
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",cue,"time",0.8f
			,"onupdate","changeMotionBlurCue","oncomplete","delayDisappearStar","oncompletetarget",gameObject));
	}
	
	private void changeMotionBlurCue(int newValue){
		cueTxt.text = ""+(newValue/10f);
	}
 	
	private void delayDisappearStar(){
		SingleAccountStarView starView = null;
		// numStar must not exceed the length of starList; each star gets its 1-based position, and
		// only the one equal to numStar calls btnCanUser back.
		for(int i=0;i<numStar;i++){
			starView = starList[i];
			starView.show((i+1),globalConfig,gameObject,numStar);
		}
		// With no stars, nothing calls back, so the buttons are enabled directly.
		if(numStar == 0){
			btnCanUser();
		}
	}
	
	public void btnCanUser(){
		NGUITools.SetActive(shareBtn,false);
		NGUITools.SetActive(backHallBtn,true);
		NGUITools.SetActive(againBtn,true);
		// The share button stays hidden, and the next-level button appears only after a win.
		NGUITools.SetActive(nextLevelBtn,isWin);//若赢了，则显示下一关按钮，若输了，则不现实下一关按钮
	}
	
	public void hide(){
		mSecond = 0;
		cue = 0;
		numStar = 0;
		NGUITools.SetActive(gameObject,false);
	}
}
