using UnityEngine;

/// <summary>
/// Confirm dialog that persists across scenes. Each callback runs at most once per show, since it
/// is cleared after firing.
/// </summary>
public class ExitGamewARM : MonoBehaviour {
	
	/*
	 * ok 回调
	 */
    public delegate void okCallbackFunc();
	
	/*
	 * cancel 回调
	 */
	public delegate void cancelCallbackFunc();
	
	/*
	 * ok 回调
	 */
	private okCallbackFunc okCallback;
	/*
	 * cancel 回调
	 */
	private cancelCallbackFunc cancelCallback;
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Update ()
	{
	}
	
	// 显示对话框
	// okCallback 确认回调函数
	// cancelCallback 取消回调函数
	public void show(okCallbackFunc okCallback, cancelCallbackFunc cancelCallback)
	{
		this.okCallback = okCallback;
		this.cancelCallback = cancelCallback;
		//显示对话框
		NGUITools.SetActive(gameObject, true);
		// Starts almost invisible so that iTween grows it to full size over 0.7 seconds.
		gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.7F);
	}
	
	// OK按钮回调函数
	public void onOkBtnClick()
	{
		//隐藏对话框
		closeDlg();
		
		// 弹出按钮回调函数
		if (okCallback != null)
		{
			okCallback();
			okCallback = null;
		}
	}
	
	// Cancel按钮回调函数
	public void onCancelBtnClick()
	{
		//隐藏对话框
		closeDlg();
		
		// 弹出按钮回调函数
		if (cancelCallback != null)
		{
			cancelCallback();
			cancelCallback = null;
		}
	}
	
	// 隐藏对话框
	public void closeDlg()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
