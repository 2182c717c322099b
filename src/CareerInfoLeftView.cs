/*
 * Shows experience progress toward the next level on a slider and two labels, with placeholders
 * while isXmlComplete is false.
 */
using UnityEngine;

public class CareerInfoLeftView : MonoBehaviour {
	public UISlider expBox ;
	public UILabel expTxt ;
	public UILabel levelTxt ;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void show(int curexp,int level,data.TitleNameData nextLvTitledata,bool isXmlComplete) {
		gameObject.SetActiveRecursively(true);
		
		// Progress inside the level is EXP minus the remaining EXP2-curexp; with EXP 100, EXP2 300
		// and curexp 250 that gives 50, so the bar shows 0.5 and the label 50/100.
		expBox.sliderValue = isXmlComplete ? (float)(nextLvTitledata.EXP-(nextLvTitledata.EXP2-curexp))/(float)nextLvTitledata.EXP : 0f;
		expTxt.text = isXmlComplete ? (nextLvTitledata.EXP-(nextLvTitledata.EXP2-curexp))+"/"+nextLvTitledata.EXP : string.Empty;
		levelTxt.text = isXmlComplete ? "Lv"+level+string.Empty : "loading...";
	}
	
	public void hide() {
		gameObject.SetActiveRecursively(false);
	}
}
