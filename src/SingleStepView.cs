/*
 * One stage entry. show fills a slider and a "collected/max" label from StepData.min against
 * StepRuleData.max, shows the light or dark star according to the open flag, and sets the title,
 * level-limit text and background sprite from the rule data.
 */
using UnityEngine;

public class SingleStepView : MonoBehaviour
{
public UISlider uiSlider;
public UISprite starLight;
public UISprite starDark;
public UISprite bg;
public UILabel uiLabel;

public GameObject root;

public UILabel title;
public UILabel levelLimit;

data.StepData stepData;
data.StepRuleData stepRuleData;

// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

public void show(data.StepData stepData,data.StepRuleData stepRuleData)
{
	this.stepData = stepData;
	this.stepRuleData = stepRuleData;
	// Both values are cast to float to avoid integer division: min 12 with max 30 gives 0.4. max
	// must not be zero.
	uiSlider.sliderValue = (float)stepData.min/(float)stepRuleData.max;
	NGUITools.SetActive(starLight.gameObject, stepData.open==1?true:false);
	NGUITools.SetActive(starDark.gameObject, stepData.open==0?true:false);
	// The label is clamped to the maximum, so min 35 with max 30 shows "30/30".
	uiLabel.text = (stepData.min >= stepRuleData.max?stepRuleData.max:stepData.min)+"/"+stepRuleData.max;

	title.text = stepRuleData.name;
	levelLimit.text = LangConfig.getStringWithParam(119,new object[]{stepRuleData.level});
	bg.spriteName = stepRuleData.bgSpriteName;
}

public void showInit()
{
	uiSlider.sliderValue = 0f;
	NGUITools.SetActive(starLight.gameObject, false);
	NGUITools.SetActive(starDark.gameObject, true);
	// The reset label is a fixed "0/30", whatever the stage's rule max is.
	uiLabel.text = "0/30";
}
}
