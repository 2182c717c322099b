/*
 * Shows and hides the pop-up list of login platforms. show fills the items from
 * GlobalConfig.platidArr and animates the panel and dimming layers in. While the list is active, a
 * touch that hits nothing, or hits an object not tagged PlatTag, calls hide. hide animates
 * everything out, hides open items and deactivates the object once the 0.2-second tweens end.
 */
using UnityEngine;
using System.Collections;
using events;
using game;

public class LoginPlatListView : MonoBehaviour
{
	public GameObject flashPanel;
	public UISprite blackBg;
	public UISprite blackBtn;
	public LoginItem[] loginItemArr;
	public bool isShow;

	private Camera uiCamera;
	private GlobalConfig  globalConfig;
	
	void Start () {
		uiCamera = UICamera.FindCameraForLayer(gameObject.layer).GetComponent<Camera>();
	}
	
	void Update ()
	{
		onTouchRay();
	}

	//鼠标射线
	private void onMouseRay()
	{
		Vector3 mousePosOfScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, uiCamera.transform.position.y);
		Vector3 mousePosToWorld = uiCamera.ScreenToWorldPoint(mousePosOfScreen);
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = uiCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				string rayObjectName = hit.transform.name;
				if(hit.transform.tag != "PlatTag")
				{
					hide();
				}
			}
			else
			{
				hide();
			}
		}
	}
	
	//触屏射线
	private void onTouchRay()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			Vector3 mousePosOfScreen = new Vector3(touch.position.x, touch.position.y, uiCamera.transform.position.y);
			Vector3 mousePosToWorld = uiCamera.ScreenToWorldPoint(mousePosOfScreen);
			// Only the first frame of a touch counts; Physics.Raycast needs a collider, so a touch
			// over empty space closes the list.
			if(touch.phase == TouchPhase.Began)
			{
				Ray ray = uiCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.transform.tag != "PlatTag")
					{
						hide();
					}
				}
				else
				{
					hide();
				}
			}
		}
	}
	
	//show
	public void show()
	{
		NGUITools.SetActive(gameObject, true);
		if(loginItemArr != null)
		{
//			显示列表里的item
			int length = loginItemArr.Length;
			globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
			int[] platidArr = globalConfig.platidArr;
			int pLength = platidArr.Length;
			for(int i = 0; i < length; i ++)
			{
				// Items pair with platidArr by index: with 4 items and 2 ids, items 0 and 1 show
				// those ids and items 2 and 3 are hidden.
				if(pLength > i)
					loginItemArr[i].showLoginRealmInfo(true, platidArr[i], gameObject);
				else
					loginItemArr[i].showLoginRealmInfo(false, 0, gameObject);
			}
		}
		
		// The panel is placed 30 units low and slides up to y 0 over 0.2 seconds.
		flashPanel.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -30f, gameObject.transform.localPosition.z);
		TweenPosition.Begin(flashPanel, 0.2f, new Vector3(gameObject.transform.localPosition.x, 0f, gameObject.transform.localPosition.z));
		
		// Alpha is forced to 0 before each tween, so the fade to 0.6 for the background and 1 for
		// the button always starts from transparent.
		Color blackBgAlpha = blackBg.color;
		blackBgAlpha.a = 0f;
		blackBg.color = blackBgAlpha;
		blackBgAlpha.a = 0.6f;
		TweenColor.Begin(blackBg.gameObject, 0.2f, blackBgAlpha);
		
		Color blackBtnAlpha = blackBtn.color;
		blackBtnAlpha.a = 0f;
		blackBtn.color = blackBtnAlpha;
		blackBtnAlpha.a = 1f;
		TweenColor.Begin(blackBtn.gameObject, 0.2f, blackBtnAlpha);
		
		isShow = true;
	}
	
	//hide
	public void hide()
	{
		TweenPosition.Begin(flashPanel, 0.2f, new Vector3(gameObject.transform.localPosition.x, -30f, gameObject.transform.localPosition.z));
		
		Color blackBgAlpha = blackBg.color;
		blackBgAlpha.a = 0f;
		TweenColor.Begin(blackBg.gameObject, 0.2f, blackBgAlpha);
		
		Color blackBtnAlpha = blackBtn.color;
		blackBtnAlpha.a = 0f;
		TweenColor.Begin(blackBtn.gameObject, 0.2f, blackBtnAlpha);
		
		if(loginItemArr != null)
		{
			int length = loginItemArr.Length;
			for(int i = 0; i < length; i ++)
			{
				if(loginItemArr[i].isShow)
				{
					loginItemArr[i].hide();
				}
			}
		}
		// Deactivation waits out the 0.2-second tweens, and isShow stays true until then.
		StartCoroutine(hideGameObject());
	}
	
	private System.Collections.IEnumerator hideGameObject()
	{
		yield return new WaitForSeconds(0.2f);
		NGUITools.SetActive(gameObject, false);
		isShow = false;
	}
	
	void OnDestroy() {
		
		StopCoroutine("hideGameObject");
	}
}
