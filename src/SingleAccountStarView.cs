/*
 * Animates one result star from dark to lit. show stores the star's position and starts delayShow,
 * which shrinks a flash sprite onto the star; changRank, bigShow and otherShow then run a white
 * flash and leave only the lit star. iTween completions call each next step by method name, so
 * those names must stay. The star whose position equals numStar tells msgSender to run btnCanUser.
 */
using UnityEngine;
using System.Collections;
/*
 * Title:单机结算界面星星显示类
 * 
 * Description：
 * 			单机结算界面显示星星控件，包括黑星，亮星
 * 			杯数变化时，显示黑星变亮星特效
 */
public class SingleAccountStarView : MonoBehaviour {
	
	public UISprite starLight;//亮星
	public UISprite starFlash;//闪星
	public UISprite starDark;//暗星
	public UISprite small;//白色
	public UISprite big;//大白色
	private GlobalConfig globalConfig;
	private int time;//第几个星星
	
	private GameObject msgSender;
	
	private int numStar;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	/**
	 * 展示该界面
	 * time 第几个星星
	 */
	public void show(int time, GlobalConfig globalConfig, GameObject msgSender,int numStar){
		this.time = time;
		this.globalConfig = globalConfig;
		this.msgSender = msgSender;
		this.numStar = numStar;
		StartCoroutine("delayShow");
		// The flash starts oversized at 535 by 545 and shrinks to 107 by 109.
		starFlash.transform.localScale = new Vector3(535,545,1);
	}
	
	/**
	 * １，第一个星星播放，后面星星的显示根据time和0.28秒差播放
	 * ２，星星的播放通过ｔｗｅｅｎ实现，然后播放黑色变亮色过程
	 */
	private IEnumerator delayShow(){
		// Stars start 0.28 s apart: star 1 after 0.08 s, star 2 after 0.36 s, star 3 after 0.64 s.
		yield return new WaitForSeconds(0.08f + (time-1)*0.28f);
		NGUITools.SetActive(starFlash.gameObject,true);
		iTween.ScaleTo(starFlash.gameObject,iTween.Hash("scale",new Vector3(107,109,1),
			"time",createRunTime(time),"easetype","easeInOutQuint" 
			,"oncomplete","changRank","oncompletetarget",this.gameObject));
	}
	
	/**
	 * 黑星和亮星的渐变
	 */
	void changRank(){ 
		// The second argument grows with position: 0.28, 0.56 and 0.84 for stars 1 to 3.
		globalConfig.soundManager.PlaySound(globalConfig.soundManager.seal.clip,0.28f*time);
		NGUITools.SetActive(starDark.gameObject,false);
		NGUITools.SetActive(starLight.gameObject,false);
		NGUITools.SetActive(starFlash.gameObject,false);
		NGUITools.SetActive(small.gameObject,true);
		NGUITools.SetActive(big.gameObject,false);
		StartCoroutine("bigShow");
	}
	
	/**
	 * 白色闪烁特效
	 */
	private IEnumerator bigShow(){
		yield return new WaitForSeconds(0.02f);
		NGUITools.SetActive(big.gameObject,true);//打开播放
		// After a 0.04 s delay, the big white sprite fades to alpha 0.1 within 0.04 s, then
		// otherShow runs.
		iTween.ColorTo(big.gameObject,iTween.Hash("a",0.1f,"time",0.04f,"oncomplete","otherShow","oncompletetarget",this.gameObject,"delay",0.04f));
	}
	
	/**
	 * 初始化播放
	 */
	private void otherShow(){
		NGUITools.SetActive(starDark.gameObject,false);
		NGUITools.SetActive(starLight.gameObject,true);
		NGUITools.SetActive(starFlash.gameObject,false);
		NGUITools.SetActive(small.gameObject,false);
		NGUITools.SetActive(big.gameObject,false);
		if(time == numStar){
			msgSender.SendMessage("btnCanUser");
		}	
	}
	
	/**
	 * 杯数示意
	 */
	public void initShow(int i){
		NGUITools.SetActive(starDark.gameObject,true);
		NGUITools.SetActive(starLight.gameObject,false);
		NGUITools.SetActive(starFlash.gameObject,false);
		NGUITools.SetActive(small.gameObject,false);
		NGUITools.SetActive(big.gameObject,false);
	}
	
	/**
	 * 计算速度
	 */
	private float createRunTime(int time){
		
		// Every star gets the same 0.1 s shrink, whatever its position.
		float delay = 0.1f;
		return delay;//速度不变
	}
}
