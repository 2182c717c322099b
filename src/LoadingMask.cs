/*
 * Spinning loading overlay with a collider mask; showLoadingMask switches it and Update spins the
 * two sprites in opposite directions, at 220 and 180 degrees per second, while the panel is
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class LoadingMask : MonoBehaviour {
	public UIPanel loadingMask;
	public UISprite loading8;
	public UISprite loadingUp;
	public GameObject colliderMask;
	private float index;
	// Use this for initialization
	void Start () {
	
	}
	public bool isShow = false;//记录一下，防止由于showLoadingMask的提前关闭，而没有用，所以弄一个标志,隐藏时这个也是不显示的
	private System.Timers.Timer timer;

	// Update is called once per frame
	void Update () {
		if (loadingMask.enabled) 
		{
			loading8.gameObject.transform.Rotate(0,0,Time.deltaTime * 220f);
			loadingUp.gameObject.transform.Rotate(0,0,-Time.deltaTime * 180f);
		}
	}

	public void showLoadingMask(bool flag = true)
	{
		// A call asking for the state isShow already records does nothing.
		if (isShow == flag) 
		{
			return;
		}
		isShow = flag;
		NGUITools.SetActive(this.gameObject, flag);
		loadingMask.enabled = flag;
		colliderMask.SetActiveRecursively (flag);
		loading8.gameObject.transform.Rotate(0,0,Time.deltaTime);
		loadingUp.gameObject.transform.Rotate(0,0,Time.deltaTime);
		
	}



	public delegate void delayCallbackFunc();
	private delayCallbackFunc delayCallback;


	public void showLoadingMaskTime(float delay = 0,delayCallbackFunc delayCallback = null)
	{
		this.delayCallback = delayCallback;
		StartCoroutine ("delayDisappear",delay);
	}

	//delay disappear
	private IEnumerator delayDisappear(float delay)
	{
		// The callback runs once after the delay and is then dropped.
		yield return new WaitForSeconds(delay);
		if (delayCallback != null) 
		{
			delayCallback ();
			delayCallback = null;
		}
	}

	/// <summary>
	/// Only clears isShow and deactivates the object; the panel and collider mask keep their last
	/// settings.
	/// </summary>
	public void hide()
	{
		isShow = false;
		NGUITools.SetActive(this.gameObject, isShow);
	}
}
