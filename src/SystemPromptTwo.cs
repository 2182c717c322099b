/*
 * Pops up a prompt whose button runs a callback. show stores the callbacks, activates the object
 * and starts showComplete, which scales flashObj in over delayTime. Only after that does
 * onExitButton respond. hide then deactivates and destroys the object and unloads unused assets,
 * so the prompt cannot be reopened.
 */
using UnityEngine;
using System.Collections;

public class SystemPromptTwo : MonoBehaviour {

    public GameObject flashObj;    //	闪动的box
    public UILabel decTxt;
    public UILabel btnTxt;   //	实现功能的文字
    public bool isShow = false; //	是否显示
    private bool isShowComplete = false;
    public delegate void CallBackFun();
    public CallBackFun exitBackFun;
    public CallBackFun sureBackFun;
    float delayTime = 1.0f;  //	显示箱子的时间
    /// <summary>
    /// Stored by show; nothing in this class reads it.
    /// </summary>
    bool isShowExitBtn = true;
	
	void Awake(){
        // Always starts hidden, whatever isShow holds.
        NGUITools.SetActive(gameObject, false);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(string dec = "", string btnName = "", bool isShowExitBtn = true, CallBackFun sureBackFun = null, CallBackFun exitBackFun = null)
    {
        // Callbacks are replaced even when already open, but text is not, so a repeat show keeps
        // the old message with the new callbacks.
        this.sureBackFun = sureBackFun;
        this.exitBackFun = exitBackFun;
        if (isShow)
        {   // 如果弹窗还存在, 直接返回
            return;
        }
        decTxt.text = dec;
        btnTxt.text = btnName;
        this.isShowExitBtn = isShowExitBtn;
        isShow = true;
        NGUITools.SetActive(gameObject, true);
        // Started by name, so the string must match the coroutine.
        StartCoroutine("showComplete");
    }

    IEnumerator showComplete()
    {
        flashObj.transform.localScale = Vector3.zero;
        iTween.ScaleTo(
                flashObj,
                iTween.Hash("scale", Vector3.one,
                             "time", delayTime,
                             "easetype", "elastic"
                    ));

        // Clicks during this wait (1 second) are ignored.
        yield return new WaitForSeconds(delayTime);
        isShowComplete = true;
    }

    public void hide()
    {
        hideComplete();
    }

    void hideComplete()
    {
        isShow = false;
        isShowComplete = false;
        // tips收起来之后就不显示出来了
		NGUITools.SetActive(gameObject,false);
		// Destroy
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();

    }
    void onExitButton()
    {
        if (!isShowComplete)
        {
            return;
        }

        // The button runs sureBackFun, not exitBackFun, then hides.
        if (sureBackFun != null)
        {
            sureBackFun();
        }

        hide();
    }
}
