/*
 * Pops up a one-button prompt. show fills the text and callback, activates the object and starts
 * showComplete, which scales flashObj up from zero. Only after that does onExitButton act, running
 * exitBackFun and then hide. hide destroys the object and unloads unused assets, while
 * hideWithoutUnload only deactivates it.
 */
using UnityEngine;
using System.Collections;

public class SystemPromptOne : MonoBehaviour {

    public GameObject flashObj;    //	闪动的box
    public GameObject exitBtn;
    public UILabel decTxt;
    public UILabel btnTxt;   //	实现功能的文字
    public bool isShow = false; //	是否显示
    /// <summary>
    /// Becomes true delayTime seconds after show; until then button clicks are ignored.
    /// </summary>
    private bool isShowComplete = false;
    private UITweener uiTweener;
    public float delayTime = 1.0f;  //	显示箱子的时间
    public delegate void ExitBackFun();
    public ExitBackFun exitBackFun;
	
	void Awake(){
        // The object starts hidden unless isShow was already true.
        NGUITools.SetActive(gameObject, isShow);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    /// <summary>
    /// Write-only; false hides exitBtn together with its children.
    /// </summary>
    public bool isCanExit
    {
        set
        {
            exitBtn.SetActiveRecursively(value);
        }
    }

    /// <summary>
    /// 显示提示窗口
    /// </summary>
    /// <param name="dec">文字描述, 带中文描述方式, 例如grid5</param>
    /// <param name="exitBackFun">确定按钮</param>
    /// <param name="btnDec">确定按钮文字</param>
    public void show(string dec, ExitBackFun exitBackFun, string btnDec = "")
    {
        // Text, label and callback are replaced before the isShow check, so a second show while
        // open updates them without replaying the animation.
        this.exitBackFun = exitBackFun;
        decTxt.text = dec;
        // A null or empty btnDec falls back to a LangConfig string.
        btnTxt.text = string.IsNullOrEmpty(btnDec) ? LangConfig.getString(159) : btnDec;
        if (isShow)
        {   // 如果弹窗还存在, 直接返回
            return;
        }
        isShow = true;
        NGUITools.SetActive(gameObject, isShow);
        // Started by name, so this string must match the coroutine's name.
        StartCoroutine("showComplete");
    }

    IEnumerator showComplete() {
        flashObj.transform.localScale = Vector3.zero;
		iTween.ScaleTo(
				flashObj,
				iTween.Hash( "scale", Vector3.one,
				             "time", delayTime,
				             "easetype", "elastic"
					));

        // With delayTime 1.0, clicks in the first second are ignored.
        yield return new WaitForSeconds(delayTime);
        isShowComplete = true;
    }

    public void hide(){
        hideComplete();
    }

    void hideComplete()
    {
        isShow = false;
        isShowComplete = false;
        // tips收起来之后就不显示出来了
        NGUITools.SetActive(gameObject, isShow);
        // Destroy
        DestroyObject(gameObject);
        Resources.UnloadUnusedAssets();        
    }

    /// <summary>
    /// Clears both flags so a later show replays the animation, but keeps the object alive.
    /// </summary>
    public void hideWithoutUnload(){
        isShow = false;
        isShowComplete = false;
        NGUITools.SetActive(gameObject, isShow);
    }    

    void onExitButton(){
        if (!isShowComplete) {
            return;
        }

        // The callback runs before hide, while the object still exists.
        if (exitBackFun != null) {
            exitBackFun();
        }

        hide();
    }
}
