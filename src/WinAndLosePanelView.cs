/*
 * Draws a win/loss ring from two filled sprites: the win part fills from the start, and the lose
 * part is rotated to begin where the win part ends.
 */
using UnityEngine;

public class WinAndLosePanelView : MonoBehaviour {
	public UIFilledSprite winFilledSpr;
	public UIFilledSprite loseFilledSpr;
	public UIFilledSprite darkFilledSpr;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(float win,float lose){
		NGUITools.SetActive(this.darkFilledSpr.gameObject,false);
		// When both values are 0 there are no games, so the dark placeholder ring is shown.
		if(win+lose == 0f){
			NGUITools.SetActive(this.darkFilledSpr.gameObject,true);
		}
		winFilledSpr.fillAmount = win;

		// For example, win 0.25 rotates the lose sprite 90 degrees, so its 0.75 fill covers the
		// rest of the circle.
		float z = 360*win;
		loseFilledSpr.gameObject.transform.rotation = Quaternion.Euler(0f,0f,z);
		loseFilledSpr.fillAmount = lose;
	}
}
