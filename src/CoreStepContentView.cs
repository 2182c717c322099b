using UnityEngine;

/// <summary>
/// Container for stage entries; it starts hidden.
/// </summary>
public class CoreStepContentView : MonoBehaviour
{
SingleStepView[] stepList;

void Awake()
{
	NGUITools.SetActive(this.gameObject,false);
}
// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

/// <summary>Shows each stage entry with its step data and rule (keys 1, 2, ...).</summary>
public void show(GlobalConfig globalConfig, GameObject msgSender)
{
	NGUITools.SetActive(this.gameObject,true);
	stepList = GetComponentsInChildren<SingleStepView>();
	for (int i = 0; i < stepList.Length; i++)
	{
		stepList[i].showInit();
		if (globalConfig.singleModeManager.stepDataHash.ContainsKey(i + 1))
			stepList[i].show((data.StepData)globalConfig.singleModeManager.stepDataHash[i + 1], (data.StepRuleData)globalConfig.singleModeManager.levelItemHash[i + 1]);
	}
}

public void hide()
{
	NGUITools.SetActive(this.gameObject,false);
}

}
