using UnityEngine;

public class EconomicGamItemView : MonoBehaviour
{
public UILabel uiLabel;
public UISlider uiSlider;

// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
{
}

/// <summary>
/// money is divided by 10000 before being scaled by max, so max must be in the same units; a max of
/// 0 gives infinity or NaN.
/// </summary>
public void show(data.EconomicGamItemData egiData,float max)
{
	System.DateTime nowTime = new System.DateTime(egiData.year,egiData.month,egiData.day);
	uiLabel.text = nowTime.ToString("MM-dd");

	float tempFloat = egiData.money/10000f/max;

	uiSlider.sliderValue = (float)tempFloat;
}
}
