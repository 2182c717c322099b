/*
 * Shows the auto-play panel with a slide handle. show fills the two labels and slides the panel to
 * x 482. Every frame, onMouseRay lets a press on an object tagged Trusteeship drag the panel
 * right; a release at 0.5 world units or more sends it off screen and hides it, and a shorter
 * release returns it.
 */
using UnityEngine;

/*
 * Title： 托管显示类
 * 
 * Description： 实现托管界面的显示
 */
public class TrusteeshipView : MonoBehaviour {
	
	public UILabel upLabel;
	public UILabel downLabel;
	public UISprite arrowSprite;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;

	private Camera uiCamera;
	private bool isMouseDown = false;
	private Vector3 oriPoint = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		// Takes the NGUI camera for this object's layer, which onMouseRay uses every frame from
		// here on.
		uiCamera = UICamera.FindCameraForLayer(gameObject.layer).GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		onMouseRay();
	}
	
	/**
	 * 全局变量赋值
	 */
	public void show(GlobalConfig globalConfig){
		
		this.globalConfig = globalConfig;
		soundManager = soundManager;
		upLabel.text = LangConfig.getString(160);
		downLabel.text = LangConfig.getString(161);
		
		showArrow(true);
	}
	
	/**
	 * 隐藏界面
	 */
	public void hide(){
		NGUITools.SetActive(gameObject,false);
		globalConfig=null;
		soundManager=null;
	}

	private void onMouseRay(){
		// The camera's y position serves as the depth for the screen-to-world conversion.
		Vector3 point = new Vector3(Input.mousePosition.x,Input.mousePosition.y,uiCamera.transform.position.y);
		Vector3 targetPoint = uiCamera.ScreenToWorldPoint(point);
		
		if(Input.GetMouseButtonDown(0)){
			oriPoint = targetPoint;
			Ray ray = uiCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)){//设置为tag
				string tag =  hit.transform.tag;
				if(hit.transform.tag=="Trusteeship"){
					isMouseDown = true;
				}
			}
		}
		
		float diff = targetPoint.x - oriPoint.x;
		if(Input.GetMouseButton(0) && diff>0 && isMouseDown){
			arrowSprite.transform.localRotation = new Quaternion(0,1f,0,0);
			// The panel moves 478 local units per world unit dragged: a drag of 0.5 puts it at 482
			// + 239 = 721.
			TweenPosition.Begin(this.gameObject, 0.05f, new Vector3(482+diff*478, -265.6224f, -2));
		}
		if(Input.GetMouseButtonUp(0) && isMouseDown){
			// The threshold applies to the distance since the press, so a release short of 0.5
			// snaps the panel back to 482.
			if(diff >= 0.5){
				showArrow(false);
			}else{
				showArrow(true);
			}
			isMouseDown = false;
		}
	}
	
	/// <summary>
	/// Touch counterpart of onMouseRay, mapping the Began, Moved and Ended phases of the first
	/// touch to press, drag and release.
	/// </summary>
	private void onTouchRay(){
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			//获取到当前屏幕的位置
			Vector3 point = new Vector3(touch.position.x,touch.position.y,uiCamera.transform.position.y);
			//获取到当前屏幕位置转换为Unity中的世界位置
			Vector3 targetPoint = Camera.mainCamera.ScreenToWorldPoint(point);
			
			if(touch.phase == TouchPhase.Began){
				oriPoint = targetPoint;
				Ray ray = uiCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
				RaycastHit hit;
				if(Physics.Raycast(ray,out hit)){//设置为tag
					string tag =  hit.transform.tag;
					if(hit.transform.tag=="Trusteeship"){
						isMouseDown = true;
					}
				}
			}
			
			float diff = targetPoint.x - oriPoint.x;
			if(touch.phase==TouchPhase.Moved && diff>0 && isMouseDown){
				arrowSprite.transform.localRotation = new Quaternion(0,1f,0,0);
				TweenPosition.Begin(this.gameObject, 0.05f, new Vector3(482+diff*478, -265.6224f, -2));
			}
			if(touch.phase==TouchPhase.Ended && isMouseDown){
				if(diff >= 0.5){
					showArrow(false);
				}else{
					showArrow(true);
				}
				isMouseDown = false;
			}
		}
	}
	
	private void showArrow(bool isShow){
		if(!isShow){
			arrowSprite.transform.localRotation = new Quaternion(0,1f,0,0);
			// Slides 670 units right over 0.3 s; the string "hide" names the method run when the
			// tween ends, so renaming hide breaks the close.
			TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(482+670, -265.6224f, -2)).callWhenFinished = "hide";
		}else{
			arrowSprite.transform.localRotation = new Quaternion(0,0f,0,0);
			NGUITools.SetActive(gameObject,true);
			TweenPosition.Begin(this.gameObject, 0.1f, new Vector3(482, -265.6224f, -2));
		}
	}
}
