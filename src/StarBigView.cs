/*
 * Shows a two-part star badge at one of six seat positions, spinning the first sprite while shown.
 */
using UnityEngine;

public class StarBigView : MonoBehaviour {
	public UISprite sp1;
	public UISprite sp2;
	public GameObject spObj1;
	public GameObject spObj2;
	private bool isShow = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isShow){
			// Turns 400 degrees per second about z, scaled by deltaTime so the speed does not
			// depend on frame rate.
			sp1.transform.Rotate(0,0,-Time.deltaTime*400);
		}
	}
	public void show(int bigID,int num){
		// num selects Starbag1_(num-1) and Starbag2_(num-1); if the first is missing from the
		// atlas nothing changes, so num 3 needs Starbag1_2.
		if(sp1.atlas.GetSprite("Starbag1_"+(num-1)) == null) return;
		// Negative y places the badge low and positive y high, with x choosing left, centre or
		// right; other IDs leave the objects where they were.
		switch(bigID){
		case 0:
			spObj1.transform.localPosition = new Vector3(-375,-194,0);
			spObj2.transform.localPosition = new Vector3(-299,-206,0);
			break;
		case 5:
			spObj1.transform.localPosition = new Vector3(0,-200,0);
			spObj2.transform.localPosition = new Vector3(74,-206,0);
			break;
		case 1:
			spObj1.transform.localPosition = new Vector3(375,-194,0);
			spObj2.transform.localPosition = new Vector3(299,-206,0);
			break;
		case 2:
			spObj1.transform.localPosition = new Vector3(-375,194,0);
			spObj2.transform.localPosition = new Vector3(-299,206,0);
			break;
		case 4:
			spObj1.transform.localPosition = new Vector3(0,200,0);
			spObj2.transform.localPosition = new Vector3(74,206,0);
			break;
		case 3:
			spObj1.transform.localPosition = new Vector3(375,194,0);
			spObj2.transform.localPosition = new Vector3(299,206,0);
			break;
		}
		sp1.spriteName = "Starbag1_"+(num-1);
		sp2.spriteName = "Starbag2_"+(num-1);
		sp1.transform.Rotate(0,0,0);
		// Scale is set to each sprite's inner size so it draws at its native size.
		sp1.transform.localScale = new Vector3(sp1.sprite.inner.width, sp1.sprite.inner.height,1);
		sp2.transform.localScale = new Vector3(sp2.sprite.inner.width, sp2.sprite.inner.height,1);
		isShow = true;
		NGUITools.SetActive(gameObject, true);
	}
	public void hide(){
		isShow = false;
		NGUITools.SetActive(gameObject, false);
	}
}
