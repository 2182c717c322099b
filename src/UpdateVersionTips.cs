/*
 * Shows a version-update notice. show slides flashObj from x=-1200 to the centre over delayTime,
 * and the tween's finish message calls showComplete. Only after that do the two buttons act. Sure
 * opens versionUrl and quits the application. Exit slides the box back out and then destroys it
 * via hideComplete.
 */
using UnityEngine;

public class UpdateVersionTips : MonoBehaviour {

	public GameObject sureButtonObj;	//	确定按钮
	public GameObject exitBtnObj;	//	取消按钮
	public GameObject flashObj;    //	闪动的box
	public UILabel decTxt;
	public bool isShow = false; //	是否显示
	private bool isShowComplete = false;
	private TweenPosition tweenPosition;
	public float delayTime = 0.3f;  //	显示箱子的时间
	string versionUrl = string.Empty;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 显示
	public void show(bool isForce,string versionUrl,string dec){
		NGUITools.SetActive(gameObject, true);
		decTxt.text = dec;
		this.versionUrl = versionUrl;
		// A forced update centres the sure button and hides the cancel button, leaving no way out
		// but the link.
		if(isForce)
		{
			sureButtonObj.transform.localPosition = new Vector3(0,-118f,0);
			NGUITools.SetActive(exitBtnObj,false);
		}else
		{
			// Optional update: buttons sit symmetrically at x=+100 and x=-100.
			sureButtonObj.transform.localPosition = new Vector3(100f,-118f,0);
			exitBtnObj.transform.localPosition = new Vector3(-100f,-118f,0);
		}
		isShow = true ;
		flashObj.transform.localPosition = new Vector3(-1200f,0,0);
		tweenPosition = TweenPosition.Begin(flashObj,delayTime,Vector3.zero);
		tweenPosition.eventReceiver=gameObject;
		// NGUI calls this method by name on eventReceiver when the tween ends, so the string must
		// match the method.
		tweenPosition.callWhenFinished="showComplete";
    }

	void showComplete() {
		isShowComplete = true;
    }

	public void hide()
	{
		tweenPosition = TweenPosition.Begin(flashObj,delayTime,new Vector3(-1200f,0,0));
		tweenPosition.eventReceiver=gameObject;
		// The slide-out must finish before hideComplete destroys the object.
		tweenPosition.callWhenFinished="hideComplete";
	}
	void hideComplete()
	{
		isShow = false;
		isShowComplete = false;
		NGUITools.SetActive(gameObject,false);
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}

	void onSureButton(){
		if (!isShowComplete) {
			return;
		}
		//打开网页
		Application.OpenURL(  versionUrl );
		// Quits right after opening the link.
		Application.Quit();
	}
	void onExitButton(){
		if (!isShowComplete) {
			return;
		}
		hide();
	}
}
