/*
 * Shows one level row with level, points and title, striped by row index.
 */
using UnityEngine;

public class PointNameRuleItem : MonoBehaviour {
	public UISprite bg;
	public UILabel lbLevel;
	public UILabel lbPoint;
	public UILabel lbName;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetContext (LevelData dataObj){
		
		// The name must be "item" plus a number: "item4" gives 4, which is even, so the background
		// shows.
		int index = System.Convert.ToInt32(name.Substring("item".Length));
		
		if(index%2==0)
		{
			bg.gameObject.SetActive(true);
		}else
		{
			bg.gameObject.SetActive(false);	
		}
		
		lbLevel.text = dataObj.Level.ToString();
		lbPoint.text = dataObj.point.ToString();
		lbName.text = dataObj.title;
	}
}
