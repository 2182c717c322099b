/*
 * Shows a reusable confirm dialog. show sets the text and callbacks and scales flashObj in over
 * 0.4 seconds. The two click handlers play a sound, may close the dialog and then run their
 * callback. closeDlg only deactivates the object, so the same instance can be shown again.
 */
using UnityEngine;

public class WarnDlg : MonoBehaviour {
	public UILabel txt;
	public GameObject flashObj;	//	闪动的box
	public GameObject sureBtn;
	public GameObject cancelBtn;

	SoundManager soundManager;
	public bool isShow = false; //	是否显示

	public delegate void okCallbackFunc ();
	public delegate void cancelCallbackFunc ();
	okCallbackFunc okCallback;
	cancelCallbackFunc cancelCallback;
	
	/// <summary>
	/// When false, the sure button leaves the dialog open after running okCallback.
	/// </summary>
	bool isClickToClose = false;
	// Use this for initialization
	void Awake(){

	}

	void Start () {
        if (null == soundManager)
        {
            // GetComponent on a null result throws if no object named SoundManager exists.
            soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(string str
	                 ,okCallbackFunc okCallback
	                 ,cancelCallbackFunc cancelCallback
	                 ,bool isClickToClose,bool isShowCancelBtn=true){
		txt.text = str;
		this.okCallback = okCallback;
		this.cancelCallback = cancelCallback;
		this.isClickToClose = isClickToClose;

		// Text and callbacks are already replaced, so a repeat show updates them but skips the
		// animation and cancel-button setup.
		if (isShow) {	// 如果弹窗还存在, 直接返回
			return;
        }

        isShow = true;
        NGUITools.SetActive(this.gameObject,true);
		NGUITools.SetActive(cancelBtn,isShowCancelBtn);

		flashObj.transform.localScale = Vector3.zero;
		iTween.ScaleTo(
				flashObj,
				iTween.Hash( "scale", Vector3.one,
			             "time", 0.4f
					));
     }

	void onSureBtnClick()
	{
		soundManager.PlaySound(soundManager.sure.clip,0.8f);
		// Closing first clears isShow, so okCallback may call show again and get a full pop-in.
		if(isClickToClose)
		{
			closeDlg();
		}
		if(okCallback!=null)
		{
			okCallback();
		}

	}

	void onCancelBtnClick()
	{
		soundManager.PlaySound(soundManager.backCancel.clip,1.0f);
		// Cancel always closes, whatever isClickToClose is.
		closeDlg();
		if(cancelCallback!=null)
		{
			cancelCallback();
		}
	}

	public void closeDlg()
	{
		txt.text = string.Empty;
		isShow = false;
		NGUITools.SetActive(gameObject,false);
	}
   
}
