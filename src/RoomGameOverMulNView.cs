/*
 * One animated row of the game-over multiplier table: showDefault fills in the number and hides
 * the row, and show reveals it and slides it in after a delay that grows with its row index.
 */
using UnityEngine;

public class RoomGameOverMulNView : MonoBehaviour 
{
	private const float TIME = 0.2f;
	public UILabel titleLabel;
	public UILabel numLabel;
	public UISprite bgSpr;

	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}

	public void showDefault (int index, int num)
	{
		NGUITools.SetActive (bgSpr.gameObject, false);
		NGUITools.SetActive (titleLabel.gameObject, false);
		NGUITools.SetActive (numLabel.gameObject, false);
		// Row 0 shows the base chip plainly in yellow; other rows are grey with a plus, e.g. 3
		// gives "+3". A negative number shows "--".
		if (index == 0) {
			numLabel.color = new Color (1.0f, 0.93f, 0.19f);
			numLabel.text = num < 0 ? "--" : num.ToString ();
		} else {
			numLabel.color = new Color (0.8f,0.8f,0.8f);
			numLabel.text = num < 0 ? "--" : "+" + num.ToString ();
		}
	}

	public void show (int index)
	{
		// Background only on even rows, giving alternating stripes.
		NGUITools.SetActive (bgSpr.gameObject, index % 2 == 0);
		NGUITools.SetActive (titleLabel.gameObject, true);
		NGUITools.SetActive (numLabel.gameObject, true);
		showAnimation (index);
	}

	private void showAnimation (int index)
	{
		// Rows start 15 units higher and settle over 0.2 s, each delayed 0.1 s per index, e.g. row
		// 3 starts at 0.3 s; both labels fade in on the same schedule.
		float delayTime = index * TIME / 2;
		Vector3 laterPos = gameObject.transform.localPosition;
		gameObject.transform.localPosition = new Vector3 (laterPos.x, laterPos.y + 15, laterPos.z);
		TweenPosition tweenPos = TweenPosition.Begin (gameObject, TIME, laterPos);
		tweenPos.delay = delayTime;
		tweenLabel (titleLabel, delayTime);
		tweenLabel (numLabel, delayTime);
	}
	
	private void tweenLabel (UILabel label, float delayTime)
	{
		label.alpha = 0;
		TweenAlpha alphaTween = TweenAlpha.Begin (label.gameObject, TIME, 1);
		alphaTween.delay = delayTime;
	}
}
