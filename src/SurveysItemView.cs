/*
 * One survey question with six fixed option slots. showSurveys first deactivates all six slots and
 * maps slot numbers 1 to 6 to their views. It then fills and reactivates only the first itemNum
 * slots. Each option click lands in setChoiseItem, which updates the set of chosen options. That
 * set is handed to SurveyXMLManager.storeResult, and the parent panel is told whether every
 * question now has an answer.
 */
using System.Collections;
using UnityEngine;
using data;

/**
 * 问答题——问答项
 * */
public class SurveysItemView : MonoBehaviour {
	public UILabel desLabel;
	
	public GameObject sruveysICVGO_1;
	public GameObject sruveysICVGO_2;
	public GameObject sruveysICVGO_3;
	public GameObject sruveysICVGO_4;
	public GameObject sruveysICVGO_5;
	public GameObject sruveysICVGO_6;
	
	private SurveysItemCeilView surveysICView_1;
	private SurveysItemCeilView surveysICView_2;
	private SurveysItemCeilView surveysICView_3;
	private SurveysItemCeilView surveysICView_4;
	private SurveysItemCeilView surveysICView_5;
	private SurveysItemCeilView surveysICView_6;
	
	private SurveysItemData surveysItemData;
	private SurveyXMLManager surveyXMLManager;
	private GameObject msgSender;
	
	private int answerCount = 0;
	private Hashtable hashtable = new Hashtable();
	private Hashtable choiseHash = new Hashtable();  
	private SurveysItemCeilView [] surveysICVArr;
	
	public SurveysItemView ()
	{
		
	}
	
	/// <summary>
	/// Starts hidden; showSurveys activates it.
	/// </summary>
	void Awake(){
		NGUITools.SetActive (this.gameObject, false);
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public void showSurveys(SurveysItemData surveysItemData, SurveyXMLManager surveyXMLManager, GameObject msgSender, SoundManager soundManager){
		this.surveysItemData = surveysItemData;
		this.surveyXMLManager = surveyXMLManager;
		this.msgSender = msgSender;

		NGUITools.SetActive (this.gameObject, true);
		
		storeView ();
		
		answerCount = surveysItemData.answer;
		desLabel.text = surveysItemData.des;
		
		int itemNum = surveysItemData.itemNum;
		SurveysItemCeilView surveysItemCeilView;
		// Only the first itemNum slots are filled and reactivated by setInfo. The rest stay hidden
		// from storeView, so at most six options can appear.
		for(int i = 1; i <= itemNum; i ++){
			surveysItemCeilView = (SurveysItemCeilView)hashtable[i];
			surveysItemCeilView.setInfo (surveysItemData.getSICDataById(i), soundManager, this.gameObject);
		}
	}
	
	public void setChoiseItem(SurveysItemCeilView surveysCV){
		int itemNum = surveysItemData.itemNum;
		// For a single-answer question, picking an option clears the choices and marks every other
		// option's checkbox as checked. Example: with options 1 to 3, picking 1 gives choices {1};
		// picking 2 next resets options 1 and 3 and leaves {2}.
		if(answerCount <= 1 && !surveysCV.uiCheckbox.isChecked){
			choiseHash.Clear();
			SurveysItemCeilView surveysItemCeilView;
			for(int i = 1; i <= itemNum; i ++){
				surveysItemCeilView = (SurveysItemCeilView)hashtable[i];
				if(surveysItemCeilView == surveysCV){
					continue;
				}
				surveysItemCeilView.uiCheckbox.isChecked = true;
			}
		}
		
		// An option whose checkbox reports unchecked is treated as chosen and added, and one that
		// reports checked is removed. The stored value is the slot view whose slot number equals
		// the option id.
		if(choiseHash.ContainsKey (surveysCV.itemCeilId) && surveysCV.uiCheckbox.isChecked){
			//当用户取消选择这个选项的时候
			choiseHash.Remove(surveysCV.itemCeilId);
		}else if(!surveysCV.uiCheckbox.isChecked && !choiseHash.ContainsKey(surveysCV.itemCeilId)){
			choiseHash.Add (surveysCV.itemCeilId, hashtable[surveysCV.itemCeilId]);
		}
		
		// resultTable keeps a reference to this same choiseHash, so later changes here also change
		// the stored answer until storeResult runs again.
		bool isCompleteInput = surveyXMLManager.storeResult(surveysItemData.id, choiseHash);
		msgSender.SendMessage("showSenderPanel", isCompleteInput);	
	}
	
	public void destroy(){
		SurveysItemCeilView surveysItemCeilView;
		// Walks all six slots, so showSurveys must have filled hashtable before this is called.
		for(int i = 1; i <= 6; i ++){
			surveysItemCeilView = (SurveysItemCeilView)hashtable[i];
			surveysItemCeilView.destroy();
		}
		hashtable.Clear ();
		choiseHash.Clear();
	}
	
	private void storeView(){
		//把所有的view都暂时先store起来
		NGUITools.SetActive (sruveysICVGO_1, false);
		NGUITools.SetActive (sruveysICVGO_2, false);
		NGUITools.SetActive (sruveysICVGO_3, false);
		NGUITools.SetActive (sruveysICVGO_4, false);
		NGUITools.SetActive (sruveysICVGO_5, false);
		NGUITools.SetActive (sruveysICVGO_6, false);
		
		surveysICView_1 = sruveysICVGO_1.GetComponent<SurveysItemCeilView>();
		surveysICView_2 = sruveysICVGO_2.GetComponent<SurveysItemCeilView>();
		surveysICView_3 = sruveysICVGO_3.GetComponent<SurveysItemCeilView>();
		surveysICView_4 = sruveysICVGO_4.GetComponent<SurveysItemCeilView>();
		surveysICView_5 = sruveysICVGO_5.GetComponent<SurveysItemCeilView>();
		surveysICView_6 = sruveysICVGO_6.GetComponent<SurveysItemCeilView>();
		
		// These guards stop repeated showSurveys calls from adding the slot views twice.
		if(!hashtable.ContainsKey(1)){
			hashtable.Add (1, surveysICView_1);
		}
		if(!hashtable.ContainsKey(2)){
			hashtable.Add (2, surveysICView_2);
		}
		if(!hashtable.ContainsKey(3)){
			hashtable.Add (3, surveysICView_3);
		}
		if(!hashtable.ContainsKey(4)){
			hashtable.Add (4, surveysICView_4);
		}
		if(!hashtable.ContainsKey(5)){
			hashtable.Add (5, surveysICView_5);
		}
		if(!hashtable.ContainsKey(6)){
			hashtable.Add (6, surveysICView_6);
		}
	}
}
