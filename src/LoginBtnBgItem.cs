/*
 * Background frame behind a login button that slides up and grows its sprite when shown, and can
 * switch to a pressed sprite.
 */
using UnityEngine;

public class LoginBtnBgItem : MonoBehaviour {

	public UISprite bgSprite;
	public UISprite bg;
	
	private bool currentShow = false;

	//大于这个数值时候的变化
	private static int RANG_LIMIT = 40;
	
	private static float SPEED = 2f;	

	private Vector3 scaleBig = new Vector3(163,170,1);
	private float baseY = -58f;
	
	private TweenPosition tweenPosition;
	
	// Use this for initialization
	void Awake () {
		NGUITools.SetActive(gameObject, false);
		// Starts hidden with a zero-size sprite, so the first show grows it from nothing.
		bgSprite.transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void showBgItem(bool isShow, float posX, float targetY, float TIME){
		Vector3 vecLocalPos = gameObject.transform.localPosition;
		vecLocalPos.x = posX;
		// The start position is always reset to baseY, so targetY is an offset from -58; targetY
		// 40 tweens y from -58 to -18 over TIME seconds.
		vecLocalPos.y = baseY;
		gameObject.transform.localPosition = vecLocalPos;
		vecLocalPos.y += targetY;
		bgSprite.transform.localScale = Vector3.zero;
		
		if(isShow){
			TweenPosition.Begin(gameObject, TIME, vecLocalPos);
			TweenScale.Begin(bgSprite.gameObject, TIME, scaleBig);
			bgSprite.spriteName = "login_frame_up";
		}else{
			bgSprite.transform.localScale = Vector3.zero;
		}
		
		NGUITools.SetActive(gameObject, isShow);
	}
	
	public void showBgSprite(){
		bgSprite.spriteName = "login_frame_press";
	}
}
