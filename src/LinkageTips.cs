/*
 * Shows a combo banner. playTips picks the sprite for the combo count, slides it in from the left
 * and schedules hideTips, which slides it out to the right and then deactivates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * Title: 联动提示类（包括单图联动提示的位置、联动提示的播放与隐藏）
 */
public class LinkageTips : MonoBehaviour {
	
	public UISprite uiSprite;
	public SoundManager soundManager;
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {	}
	
	/**
	 * 全局变量赋值
	 */
	public void init(SoundManager soundManager){
		this.soundManager = soundManager;
	}
	
	/**
	 * 播放联动提示
	 */
	public void playTips(int comboNum){//播放联动提示
		// Only combos 2 to 14 are shown; the linkage sound plays from 4 up.
		if(comboNum <= 1 || comboNum >= 15) return;
		if(comboNum >= 4){
			soundManager.PlayLinkageBeyond(comboNum,true);
		}
		gameObject.SetActiveRecursively(true);
		comboTips(comboNum);
		Vector3 originalPos = transform.position;
		originalPos.x = -2.5f;
		transform.position = originalPos;
		iTween.MoveTo(gameObject,iTween.Hash("x",-0.2211597f,"time",1,"easetype","elastic"));//移动单图
		// The banner is deactivated about 2.6 seconds after the call: a 1.5 s wait, then 1.1 s
		// covering the 1 s slide-out.
		StartCoroutine(hideTips(1.5f));//1.5秒后跳转到hideTips方法
	}
	
	/**
	 * 隐藏联动提示
	 */
	public IEnumerator hideTips(float time = 0){
		yield return new WaitForSeconds(time);
		iTween.MoveTo(gameObject,iTween.Hash("x",2.5f,"time",1));//平移单图
		yield return new WaitForSeconds(1.1f);
		Vector3 vec = transform.position;//获取节点位置
		vec.x = 0;//赋值x坐标为0
		transform.position = vec;//赋值给transform即赋值给节点
		gameObject.SetActiveRecursively(false);//隐藏播放单图联动结束后的联动单图
	}

	/**
	 * 联动提示头像显示设置
	 */
	private void comboTips(int comboTime){
		// The sprite name is the combo number, so 5 selects sprite "5", and the scale is set to
		// that sprite's inner size.
		uiSprite.spriteName = ""+comboTime;
		uiSprite.transform.localScale = new Vector3(uiSprite.sprite.inner.width,uiSprite.sprite.inner.height,1);
	}
}
