/*
 * One row of the level-title list, drawn as unlocked or locked depending on the player's
 * experience.
 */
using UnityEngine;
using data;

public class TitleItemView : MonoBehaviour
{

	public UILabel titleTxt;
	public UILabel targetTxt;
	public UILabel decTxt;
	public UILabel targetObjTxt;//金钱图片后的文字

	public GameObject lockObj;
	public GameObject bg3;
	
	public UISprite ForegroundSp;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name='titleNameData'>
	/// Title name data.
	/// </param>
	/// <param name='curExp'>
	/// Current exp.
	/// </param>
	public void setData(TitleNameData titleNameData, int curExp)
	{
		titleTxt.text = "Lv" + titleNameData.ID + "  " + titleNameData.TITLE;
		targetTxt.text = NumberHand.getNumberSpecialStr(titleNameData.EXP, 6);
		// The unlock test compares curExp with EXP2 while the label shows EXP; reaching EXP2
		// exactly counts as unlocked.
		if (titleNameData.EXP2 <= curExp)
		{
			Color color;
			color = Color.white;
			titleTxt.color = color;
			// The title's x differs between states: -282 when unlocked and -200 when locked.
			titleTxt.gameObject.transform.localPosition = new Vector3(-282, 12, 0);
			targetTxt.color = color;
			decTxt.color = color;
			targetObjTxt.color = color;
			color = new Color(0.17f, 0.62f, 0.47f, 1.0f);
			ForegroundSp.color = color;
			NGUITools.SetActive(lockObj, false);
			NGUITools.SetActive(bg3, false);
		}
		else
		{
			Color color;
			color = Color.gray;
			titleTxt.color = color;
			titleTxt.gameObject.transform.localPosition = new Vector3(-200, 12, 0);
			targetTxt.color = color;
			decTxt.color = color;
			targetObjTxt.color = color;
			color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
			ForegroundSp.color = color;
			// The lock icon and the bg3 overlay appear only for titles not yet reached.
			NGUITools.SetActive(lockObj, true);
			NGUITools.SetActive(bg3, true);
		}
	}
}
