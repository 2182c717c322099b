/*
 * Result row that shows one player's three counts as text and hides the whole object when cleared.
 */
using UnityEngine;

public class ResultPlayerInfo : MonoBehaviour
{
	public UILabel connectRodTxt;
	public UILabel MultiballTxt;
	public UILabel resultTxt;
	public UISprite headPic;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void clearResultPlayerInfo()
	{
		gameObject.SetActiveRecursively(false);
	}

	public void setResultPlayerInfo(int connectRod, int multiball, int result)
	{
		gameObject.SetActiveRecursively(true);
		// Both branches give the same text for zero, so each label shows the plain number.
		if (connectRod == 0)
		{
			connectRodTxt.text = "0";
		}
		else
		{
			connectRodTxt.text = connectRod.ToString();
		}
		if (multiball == 0)
		{
			MultiballTxt.text = "0";
		}
		else
		{
			MultiballTxt.text = multiball.ToString();
		}
		if (result == 0)
		{
			resultTxt.text = "0";
		}
		else
		{
			resultTxt.text = result.ToString();
		}
	}
}
