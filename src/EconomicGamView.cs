/*
 * Shows a statistics panel: player head, name, title, money range, date, four axis labels from
 * getMax, and one bar item per entry from getEconomicGamItemDatas. Awake finds the bar objects
 * EconomicGamItem_1 to EconomicGamItem_14 by name, zeroes their sliders, hides them and stores
 * them in hashEGItems. Each show call hides all bars again and then turns on one per data entry,
 * in order.
 */
using UnityEngine;
using System.Collections;

public class EconomicGamView : MonoBehaviour
{
public UnityEngine.GameObject headSp;
public UILabel nameLabel;
public UILabel levelLabel;
public UILabel maxMoneyLabel;
public UILabel minMoneyLabel;
public UILabel dateLabel;
public UILabel downLabel;
public UILabel downMidLabel ;
public UILabel upMidLabel ;
public UILabel upLabel;

/// <summary>
/// Int keys 1 to 14, matching the suffix of each scene object's name.
/// </summary>
private Hashtable hashEGItems = new Hashtable();
private GetAtlasUIManager getAtlasUIManager;
void Awake()
{
	//大厅资源
	getAtlasUIManager = GameObject.Find("GlobalHall").GetComponent<GetAtlasUIManager>();

	//经济榜Item
	for (int i = 1; i <= 14; i++)
	{
		GameObject tempObj  = GameObject.Find("EconomicGamItem_"+i);
		EconomicGamItemView egiView = tempObj.GetComponent<EconomicGamItemView>();
		egiView.uiSlider.sliderValue = 0f;

		NGUITools.SetActive(tempObj,false);
		if (!hashEGItems.ContainsKey(i))
		{
		hashEGItems.Add(i,egiView);
		}
		tempObj = null;
	}
}
// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

public void show(GlobalConfig globalConfig)
{
	NGUITools.SetActive(this.gameObject,true);
	
	data.StatisticsManager sm = globalConfig.statisticsManager;

	getAtlasUIManager.getHead(globalConfig.selfData,headSp);

	data.EconomicGamItemData[] egiDatas = sm.getEconomicGamItemDatas();


	nameLabel.text = sm.name;
	levelLabel.text = sm.levelTitle;
	maxMoneyLabel.text = sm.moneyMax.ToString() ;
	minMoneyLabel.text = sm.moneyMin.ToString();
	dateLabel.text = sm.dateSting;

	// The last value doubles as the scale that each bar is divided by.
	float[] maxs = sm.getMax();

	downLabel.text = (maxs[0]).ToString();
	downMidLabel.text = maxs[1].ToString();
	upMidLabel.text = maxs[2].ToString();
	upLabel.text = (maxs[3]).ToString();

	int i = 0;
	EconomicGamItemView temp;
	foreach(DictionaryEntry iEntry in hashEGItems)
	{
		temp = (EconomicGamItemView)iEntry.Value;
		NGUITools.SetActive(temp.gameObject,false);
	}

	// Entry i uses bar key i + 1, so the data array must hold at most 14 entries.
	for (i = 0; i < egiDatas.Length; i++) {
		data.EconomicGamItemData egiData = egiDatas [i];
		temp = (EconomicGamItemView)hashEGItems [i + 1];
		NGUITools.SetActive(temp.gameObject,true);
		// Each bar fills to money / 10000 / maxs[3], so with maxs[3] at 50 an entry of 250000 sets
		// the slider to 0.5.
		temp.show (egiData,maxs[3]);
	}
}

public void hide()
{
	NGUITools.SetActive(this.gameObject,false);
}
}
