/*
 * Draws a pie chart of six shares with filled sprites. Each slice is filled to its own share and
 * rotated to start where the earlier slices end, so the shares are fractions of a full turn and
 * together should not exceed 1.
 */
using UnityEngine;

public class SABCDEPanelView : MonoBehaviour
{

public UIFilledSprite darkFilledSpr;

public UIFilledSprite sFilledSpr;
public UIFilledSprite aFilledSpr;
public UIFilledSprite bFilledSpr;
public UIFilledSprite cFilledSpr;
public UIFilledSprite dFilledSpr;
public UIFilledSprite eFilledSpr;
// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

public void show(float s,float a,float b,float c,float d,float e)
{
	NGUITools.SetActive(darkFilledSpr.gameObject,false);
	// When every share is zero, the dark sprite is shown as an empty chart.
	if(s+a+b+c+d+e == 0)
	{
		NGUITools.SetActive(darkFilledSpr.gameObject,true);
	}


	sFilledSpr.fillAmount = s;
	
	// For example, s = 0.25 turns the a slice by 90 degrees; with a = 0.5 the b slice then starts
	// at 270 degrees.
	float roolVal = 360f*s;
	aFilledSpr.transform.rotation =Quaternion.Euler(0,0,roolVal);
	aFilledSpr.fillAmount = a;
	
	roolVal = 360f*(s+a);
	bFilledSpr.transform.rotation =Quaternion.Euler(0,0,roolVal);
	bFilledSpr.fillAmount = b;
	
	roolVal = 360f*(s+a+b);
	cFilledSpr.transform.rotation =Quaternion.Euler(0,0,roolVal);
	cFilledSpr.fillAmount = c;
	
	roolVal = 360f*(s+a+b+c);
	dFilledSpr.transform.rotation =Quaternion.Euler(0,0,roolVal);
	dFilledSpr.fillAmount = d;
	
	roolVal = 360f*(s+a+b+c+d);
	eFilledSpr.transform.rotation =Quaternion.Euler(0,0,roolVal);
	eFilledSpr.fillAmount = e;
}
}
