/*
 * Displays a one-line tip banner with an optional icon. show maps the tip type to an icon sprite
 * and falls back to a default text when no content is passed. It then places the icon to the left
 * of the centred text and widens the background to fit, with a minimum width of 600. animationEnd
 * resets the banner to the DEFAULT tip, broadcasts the UI reminder event and hides the view 0.01 s
 * later.
 */
using UnityEngine;

public class RoomTipsView : MonoBehaviour
{

	public UISprite signSpr;
	public UILabel contentLabel;
	public UISprite bg;

	// Use this for initialization
	void Awake ()
	{
		NGUITools.SetActive(gameObject, false);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void show(GameConfig.TIPS tips, string content)
	{
		string spriteName = getTipsSprName(tips);

		// Tip types that have no icon, such as DEFAULT, hide the sign sprite.
		if (string.IsNullOrEmpty(spriteName) )
		{
			NGUITools.SetActive(signSpr.gameObject, false);
		}else
		{
			NGUITools.SetActive(signSpr.gameObject, true);
			signSpr.spriteName = spriteName;
		}

		signSpr.MakePixelPerfect();

		// getTipsLabelContent returns an empty string for every tip type, so empty content leaves
		// the label blank.
		contentLabel.text = string.IsNullOrEmpty(content) ? getTipsLabelContent(tips) : content;
		float valuePos = contentLabel.GetSizeX(contentLabel.text);
		valuePos = -valuePos / 2;
		// The icon sits half the text width to the left, minus half its own width and a 20 margin;
		// e.g. text 300 wide and icon 40 wide gives -150 - 20 - 20 = -190.
		valuePos -= signSpr.transform.localScale.x /2;

		// 左边距
		valuePos -= 20;
		signSpr.transform.localPosition = new Vector3(valuePos, 0, 0);
		Vector3 sacle = bg.transform.localScale;
		// The background width mirrors that offset on both sides plus 88: an offset of -190 gives
		// 468, which is raised to the 600 minimum, while -340 gives 768.
		valuePos = Mathf.Abs(2 * valuePos) + 88;
		if (valuePos <= 600)valuePos = 600;
		sacle.x = valuePos;
		bg.transform.localScale = sacle;

		NGUITools.SetActive(gameObject, true);
	}

	public void gameDestroy()
	{
		signSpr = null;
		contentLabel = null;
	}

	/// <summary>
	/// DEFAULT and any tip type not listed get an empty name, which makes show hide the icon.
	/// </summary>
	private string getTipsSprName(GameConfig.TIPS tips)
	{
		string spriteName = string.Empty;
		if (tips == GameConfig.TIPS.BALL_DOUBLE)
		{
			spriteName = "roomUIDouble";
		}else if (tips == GameConfig.TIPS.BALL_SINGLE)
		{
			spriteName = "roomUISignSigle";
		}else if (tips == GameConfig.TIPS.SELF_BEYOND_TIME)
		{
			spriteName = "roomUIBeyondTime";
		}else if (tips == GameConfig.TIPS.ENTER_ZERO)
		{
			spriteName = "roomUIIn0";
		}else if (tips == GameConfig.TIPS.ENTER_EIGHT)
		{
			spriteName = "roomUIIn8";
		}else if (tips == GameConfig.TIPS.RIVAL_TURN)
		{
			spriteName = "roomUIRivalTurn";
		}else if (tips == GameConfig.TIPS.SELF_TURN)
		{
			spriteName = "roomUISelfTurn";
		}
		else if (tips == GameConfig.TIPS.DEFAULT)
		{
			spriteName = string.Empty;
		}

		return spriteName;
	}

	private string getTipsLabelContent(GameConfig.TIPS tips)
	{
		string content = string.Empty;
		content = string.Empty;
		if (tips == GameConfig.TIPS.DEFAULT)
		{
			content = string.Empty;
		}
		return content;
	}


	private void animationEnd()
	{
		DebugUtils.Log("RoomTipsView", " animationEnd");
		// Resetting to DEFAULT hides the icon and blanks the label before the reminder is
		// broadcast.
		show(GameConfig.TIPS.DEFAULT, string.Empty);

		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_UI_REMINDER);

		Invoke("autoDis", 0.01F);
		

	}

	private void autoDis()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
