/*
 * Shows the turn timer for whichever side is thinking. show places the mirrored plane on the left
 * or right, clears the combo markers and calls stopTime, and startTime refills the bar. Update
 * then hides one bar segment per second; for the last six seconds it adds a spinning stopwatch, a
 * seconds count and a countdown sound, and it calls stopTime when time runs out. The timer runs
 * only while both isStart and isShow are true.
 */
using UnityEngine;

/*
 * Title:玩家落子思考时间显示界面类
 * 
 * Description：
 * 			1, 玩家落子后，而另一玩家思考落子时间显示界面
 * 			  显示内容（10秒时间进度条，显示玩家落子思考时间的自旋图片，秒数显示等）
 */ 
public class ShutTimeView : MonoBehaviour {
	public GameObject plane;
	public GameObject[] timeSp = new GameObject[30];
	public GameObject[] comboSp = new GameObject[7];
	public UILabel timeTxt;
	public UISprite secondSp;
	public UISprite stopwatchSp;
	
	private int timeSpLen;
	private int comboSpLen;
	public bool isShow = false;//玩家是否开始落子
	
	public bool isStart = false; 
	private bool isSelf = false;
	public float second = 0;
	public SoundManager soundManager;
	
	void Awake(){
		// Lengths are cached once here, so the arrays must not be resized after Awake.
		comboSpLen = comboSp.Length;
		timeSpLen = timeSp.Length;
	}
	
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		if(isStart && isShow){
			second+=Time.deltaTime;
			// The segment index is the remaining time truncated toward zero. With 30 segments,
			// second 0.5 hides segment 29 and 29.5 hides segment 0, and a remaining time of -0.5
			// still gives 0.
			NGUITools.SetActive(timeSp[(int)(timeSpLen-second)],false);
			//若思考时间剩余时间小于等于6秒时，进度条消失，显示数字显示图片和旋转图片
			if(timeSpLen-second<=6){
				NGUITools.SetActive(secondSp.gameObject,true);
				NGUITools.SetActive(stopwatchSp.gameObject,true);
				NGUITools.SetActive(timeTxt.gameObject,true);
				// Turns -60 degrees per second, one full turn every six seconds.
				secondSp.transform.Rotate(0,0,-Time.deltaTime*360/6);
				timeTxt.text = (int)(timeSpLen-second)+"";
				if (!soundManager.countDown.isPlaying) {
					soundManager.PlayCountDown(1f,true);
				}
			}
			if(timeSpLen-second<0){
				stopTime();
			}
		}
	}
	
	void OnDestroy(){
		isStart = false;
		second = 0;
		isShow = false;
		soundManager.PlayCountDown(1,false);
	}
	public void startTime(){
		int i=0;
		isStart = true;
		second = 0;
		for (i=0; i<timeSpLen; i++) {
			NGUITools.SetActive(timeSp[i],true);
		}
		NGUITools.SetActive(secondSp.gameObject,false);
		NGUITools.SetActive(stopwatchSp.gameObject,false);
		NGUITools.SetActive(timeTxt.gameObject,false);
	}
	
	public void stopTime(){
		soundManager.PlayCountDown(1,false);
		isStart = false;
		second = 0;
		int i=0;
		for (i=0; i<timeSpLen; i++) {
			NGUITools.SetActive(timeSp[i],false);
		}
		secondSp.transform.localRotation = Quaternion.identity;
		NGUITools.SetActive(secondSp.gameObject,false);
		NGUITools.SetActive(stopwatchSp.gameObject,false);
		NGUITools.SetActive(timeTxt.gameObject,false);
	}
	
	/**
	 * 设置自己的联动个数显示
	 */
	public void setCombo(int combo,bool ismySelf){
		if (isShow) {
			for (int i=0; i<comboSpLen; i++) {
				// Markers change only while shown: the first combo markers light and the rest go
				// dark.
				if (i<combo) {
					NGUITools.SetActive(comboSp[i],true);
				}else{
					NGUITools.SetActive(comboSp[i],false);
				}
			}
		}
	}
	
	/**
	 * 设置自己的联动时间，若联动时间为怎显示最大时间
	 */
	public int setSecond{
		get{
			return (int)second;
		}
		set{
			second = value;
			// Hides every segment from the remaining count upward: with 30 segments, setting 10
			// hides 20 to 29 and leaves 20 lit.
			for (int i=(int)(timeSpLen-second); i<timeSpLen; i++) {
				NGUITools.SetActive(timeSp[i],false);
			}
		}
	}
	
	public void setShutPeople(bool ismySelf,int combo){
		// Nothing changes when the requested side is already the current one.
		if(isSelf == ismySelf){
			return;
		}
		isSelf = ismySelf;
		if(isSelf){
			plane.transform.localScale = new Vector3(1,1,1);
			plane.transform.localPosition = new Vector3(-269,plane.transform.localPosition.y,plane.transform.localPosition.z);
		}else {
			plane.transform.localScale = new Vector3(-1,1,1);
			plane.transform.localPosition = new Vector3(269,plane.transform.localPosition.y,plane.transform.localPosition.z);
		}
		setCombo(combo,isSelf);
	}
	
	/**
	 * 显示和隐藏该界面
	 * @param flag true 显示自己的思考界面   false 显示对手的思考界面
	 * @param combo 连动个数
	 */
	public void show(bool flag,int combo){
		
		// Reopening for the side already shown does nothing, so the running timer is kept.
		if(isShow && isSelf == flag){
			return;
		}
		isSelf = flag;
		if(isSelf){
			plane.transform.localPosition = new Vector3(-269,plane.transform.localPosition.y,plane.transform.localPosition.z);
			plane.transform.localScale = new Vector3(1,1,1);
		}else {
			plane.transform.localPosition = new Vector3(269,plane.transform.localPosition.y,plane.transform.localPosition.z);
			plane.transform.localScale = new Vector3(-1,1,1);
		}
		isShow = true;
		NGUITools.SetActive(gameObject,true);
		int i=0;
		for (i=0; i<comboSpLen; i++) {
			NGUITools.SetActive(comboSp[i],false);
		}
		stopTime();
		setCombo(combo,isSelf);
	}
}
