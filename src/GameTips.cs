/*
 * Shows a short in-game banner made of an icon, a first-line label and an optional second line. It
 * slides the banner down into view and hides it again after a few seconds. The public playTips
 * sets the vertical offset, and the private overload cancels any pending hide, clears old content,
 * lays out the row through getTips, starts the fade and slide tweens and schedules hideTips. All
 * four visual elements fade together over delayTime.
 */
using UnityEngine;
using System.Collections;

public class GameTips : MonoBehaviour {
	public UILabel tipsText;
	public UILabel tipsSmallText;
	public UISprite tipsSp;
	public UISprite tipsBgSp;
	public UIAtlas atlas;
	private GameObject icon;
	/// <summary>
	/// Indexed directly by tipsType; with 17 entries, valid types are 0 to 16, and any other value
	/// throws when the array is indexed.
	/// </summary>
	private string[] tipsIcons = {"blackball","cueball","ballPowerLeft","ballPowerRight","shoot-wrong","should1","should2",//7
								"ballPowerLeft","ballPowerRight", "oppLoginTips", "overtimeTips", "notNet","needToLink","getChipPic","haveNet",
								"userLogin", "taskComplete"};
	
	public float delayTime = 0.2f;


	// Use this for initialization
	void Start () {

		// Kept alive across scene loads; both labels get a black outline.
		DontDestroyOnLoad (gameObject);
		tipsText.effectStyle = UILabel.Effect.Outline;
		tipsText.effectColor = Color.black;
		tipsSmallText.effectStyle = UILabel.Effect.Outline;
		tipsSmallText.effectColor = Color.black;
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The play tips.
	/// </summary>
	/// <param name="tipsType">Tips type.颜色图片</param>
	/// <param name="tipsParam">Tips parameter.第一行颜色字</param>
	/// <param name="tipsParamSmall">Tips parameter small.第二行正常字</param>
	public void playTips(int tipsType, string tipsParam, string tipsParamSmall)
	{
		float y;
		// Only an exact empty string clears the second line and keeps the icon and first line at y
		// 0; any other value, null included, lifts them to y 12 to make room below.
		if (tipsParamSmall == string.Empty) 
		{
			tipsSmallText.text = string.Empty;
			y = 0;
		}
		else
		{
			tipsSmallText.text = tipsParamSmall;
			y = 12;
		}
		Vector3 pos = tipsText.transform.localPosition;
		pos.y = y;
		tipsText.transform.localPosition = pos;
		pos = tipsSp.transform.localPosition;
		pos.y = y;
		tipsSp.transform.localPosition = pos;
		playTips (tipsType, tipsParam);
	}


	private void playTips(int tipsType, string tipsParam)
	{
		// Stopping the pending hide by name lets a tip that arrives while another is showing
		// restart the three-second timer instead of being hidden early.
		StopCoroutine ("hideTips");
		gameObject.SetActiveRecursively (true);
		clear ();
		getTips (tipsType, tipsParam);

		// Snapped to y 300 and tweened to y 280, so the banner slides down 20 units over
		// delayTime, 0.2 seconds by default.
		Vector3 pos = transform.localPosition;
		pos.y = 300;
		transform.localPosition = pos;
		pos.y = 280;
		TweenPosition.Begin (this.gameObject, delayTime, pos);
		Color color = tipsText.color;
		tipsText.alpha = 0;
		tipsSmallText.color = color;
		color.a = 1;
		TweenColor.Begin (tipsText.gameObject, delayTime, color);
		color = tipsSmallText.color;
		color.a = 0;
		tipsSmallText.color = color;
		color.a = 1;
		TweenColor.Begin (tipsSmallText.gameObject, delayTime, color);
		color = tipsSp.color;
		color.a = 0;
		tipsSp.color = color;
		color.a = 1;
		TweenColor.Begin (tipsSp.gameObject, delayTime, color);
		color = tipsBgSp.color;
		color.a = 0;
		tipsBgSp.color = color;
		color.a = 1;
		TweenColor.Begin (tipsBgSp.gameObject, delayTime, color);
		StartCoroutine ("hideTips", 3.0f);
	}

	private void clear()
	{
		tipsText.text = string.Empty;
		tipsSmallText.text = string.Empty;
		NGUITools.DestroyImmediate (icon);
		if (icon != null) 
		{
			NGUITools.DestroyImmediate (icon);
		}
	}

	/// <summary>
	/// Waits time seconds, fades every element to alpha 0 while sliding back to y 300, then waits
	/// time seconds again before deactivating the object and clearing its content.
	/// </summary>
	IEnumerator hideTips(float time = 0)
	{
		yield return new WaitForSeconds (time);
		Color color = tipsText.color;
		color.a = 0;
		TweenColor.Begin (tipsText.gameObject, delayTime, color);
		color = tipsSmallText.color;
		color.a = 0;
		TweenColor.Begin (tipsSmallText.gameObject, delayTime, color);
		color = tipsSp.color;
		color.a = 0;
		TweenColor.Begin (tipsSp.gameObject, delayTime, color);
		color = tipsBgSp.color;
		color.a = 0;
		TweenColor.Begin (tipsBgSp.gameObject, delayTime, color);
		
		Vector3 vec = transform.localPosition;
		vec.y = 300;
		TweenPosition.Begin (gameObject, delayTime, vec);
		yield return new WaitForSeconds(time);
		gameObject.SetActiveRecursively (false);
		clear ();
	}

	

	private void otherTips(int tipsType)
	{
		// Adds a separate icon sprite at 1.2 times its atlas inner size, 20 units above centre;
		// keeping it in icon lets clear remove it.
		UISprite sprite = NGUITools.AddSprite (gameObject, atlas, tipsIcons [tipsType]);
		icon = sprite.gameObject;
		Rect inner = atlas.GetSprite (tipsIcons [tipsType]).inner;
		sprite.transform.localScale = new Vector3(inner.width * 1.2f, inner.height * 1.2f,1);
		sprite.transform.localPosition = new Vector3(0, 20, 0);
	}

	private void textTips(string text)
	{
		tipsText.text = text;
	}

	private void getTips(int tipsType,string tipsParam)
	{
		tipsSp.spriteName = tipsIcons [tipsType];
        tipsSp.transform.localScale = new Vector3(tipsSp.sprite.inner.width, tipsSp.sprite.inner.height, 1);
		tipsText.text = tipsParam;
		// The row is the icon width plus the label's sprite x plus a 40-unit gap, centred on x 0.
		// For an icon 60 wide and a value of 100, length is 200: the icon centre is -100 + 30 =
		// -70 and the text centre -100 + 60 + 40 + 50 = 50, so the icon spans -100 to -40 and the
		// text 0 to 100.
		float length = tipsSp.sprite.inner.width + tipsText.sprite.x + 40;
		tipsSp.transform.localPosition = new Vector3 (-length / 2f + tipsSp.sprite.inner.width / 2f, tipsSp.transform.localPosition.y, tipsSp.transform.localPosition.z);
		tipsText.transform.localPosition = new Vector3 (-length / 2 + tipsSp.sprite.inner.width + 40 + tipsText.sprite.x / 2, tipsText.transform.localPosition.y, tipsText.transform.localPosition.z);
		tipsSmallText.transform.localPosition = new Vector3 (-length / 2 + tipsSp.sprite.inner.width + 40 + tipsText.sprite.x / 2, tipsSmallText.transform.localPosition.y, tipsSmallText.transform.localPosition.z);
	}
}
