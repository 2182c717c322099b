/*
 * One answer option of a survey question. SurveysItemView fills it through setInfo, and each click
 * is reported back to that view through setChoiseItem, carrying this option's id and checkbox.
 * destroy resets the id, the first-click flag and the references.
 */
using UnityEngine;
using data;

/**
 * 问答题——问答项 具体的一个问答
 * */
public class SurveysItemCeilView : MonoBehaviour {
	public int itemCeilId;
	
	public UICheckbox uiCheckbox;
	public UILabel desLabel;
	
	private SoundManager soundManager;
	private GameObject msgsender;
	private bool isFirst = true;
	
	public SurveysItemCeilView ()
	{
		
	}

	
	void Awake(){
		
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void setInfo(SurveysItemCeilData surveysICData, SoundManager soundManager, GameObject msgsender){
		this.soundManager = soundManager;
		this.msgsender = msgsender;
		desLabel.text = surveysICData.des;
		itemCeilId = surveysICData.id;

		NGUITools.SetActive(this.gameObject, true);
	}

	public void OnClickUICheck(){
		if(msgsender == null){
			return;
		}
		// The first click after the item is created or after destroy plays no sound.
		if(!isFirst){
			soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		}
		isFirst = false;

		msgsender.SendMessage("setChoiseItem", this);
	}

	public void destroy(){
		itemCeilId = 0;
		isFirst = true;
		
		soundManager = null;
		msgsender = null;
	}
}
