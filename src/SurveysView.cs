/*
 * The survey panel. show copies the survey texts from a parsed SurveyXMLManager and creates one
 * SurveysItem prefab per question, keyed by question id. It then slides the panel in from above.
 * The question views report completeness through showSenderPanel, which shows or hides the send
 * button. OnSendSurveys submits the answers and waits. sendSurveysComp then shows the outcome, and
 * on success it runs the reward sequence, which slides the panel away and hides it.
 */
using System.Collections;
using UnityEngine;
using data;

public class SurveysView : MonoBehaviour {
	public UILabel title;
	public UILabel date;
	public UILabel headDes;
	
	public UIPanel surveysContainer;
	public UIScrollBar uiScrollBar;
	
	//返回按钮 senderPanel
	public UIPanel sender;
	public UILabel downDes;

	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private CallWebServer callWebServer;
	
	public BoxCollider boxCollider;
	public MeshCollider meshCollider;
	
	private Hashtable hashtable = new Hashtable();
	
	public SurveysView ()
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
	
	public void show(SurveyXMLManager surveyXMLManager, SoundManager soundManager, GlobalConfig globalConfig, CallWebServer callWebServer){
		NGUITools.SetActive(this.gameObject, true);
		NGUITools.SetActive (sender.gameObject, false);

		this.soundManager = soundManager;
		this.globalConfig = globalConfig;
		this.callWebServer = callWebServer;


		title.text = surveyXMLManager.title;
		date.text = surveyXMLManager.date;
		headDes.text = surveyXMLManager.upDes;
		downDes.text = surveyXMLManager.downDes;
		
		GameObject newGameObject;
		SurveysItemView surveysItemView; 
		Hashtable hash = surveyXMLManager.hashtable;
		SurveysItemData sid;
		foreach ( DictionaryEntry enty in hash)   {  
			sid = (SurveysItemData)enty.Value;
			// Keys use the question id, so a question already shown is not created again when show
			// runs a second time.
			if(hashtable.ContainsKey("SurveysItem_"+enty.Key)){
				continue;
			}
			newGameObject = GameObjectHand.creatGameObject(surveysContainer.transform, "Surveys/SurveysItem", "SurveysItem_"+enty.Key, surveysContainer.transform.localPosition, new Vector3(1, 1, 1));
			surveysItemView = newGameObject.GetComponent<SurveysItemView>();
			surveysItemView.showSurveys(sid, surveyXMLManager, this.gameObject, soundManager);
			hashtable.Add("SurveysItem_"+enty.Key, surveysItemView);
			
			newGameObject = null;
			Resources.UnloadUnusedAssets ();
		}
		
		// Starts the panel above the screen at y 700 and slides it to 0 over half a second.
		transform.localPosition = new Vector3(0f, 700f, -107.7092f);;
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 0f, "time", 0.5f));
	}
	
	public void hide(){
		gameObject.SetActiveRecursively(false);
	}
	
	/**
	 * 显示调查面板的发送键
	 * */
	public void showSenderPanel(bool isShow){
		if(isShow){
			NGUITools.SetActive(sender.gameObject, true);
		}else{
			// Stops a pending delayShowSender coroutine started by name, so the button cannot
			// reappear after it has been hidden.
			StopCoroutine("delayShowSender");
			NGUITools.SetActive(sender.gameObject, false);
		}
	}
	
	private IEnumerator delayShowSender(float delay){
		yield return new WaitForSeconds(delay); 
		NGUITools.SetActive(sender.gameObject, true);
	}
	
	/**
	 * 显示创建系统提示1
	 * */
	public void showSystemOne(){
		globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(61), new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty );
	}
	
	private void closeShowSystemPrompt(){
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
	}
	
	/**
	 * 显示提交成功或失败并消失
	 * */
	public void sendSurveysComp(int flag){
		// Flag 0 shows text 65 and leaves the answers in place. Any other flag shows text 62,
		// starts the reward sequence and tears down the question views.
		if(flag == 0){
			globalConfig.publishUISetting.systemPromptOneShow (true, LangConfig.getString(65), new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty );
		}else{
			globalConfig.publishUISetting.systemPromptOneShow (true, LangConfig.getString(62), new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty );
			StartCoroutine("giveSomeCoin");
			
			int num = globalConfig.surveyXMLManager.surveysItemNum;
			SurveysItemView surveysItemView;
			// Keys were built from question ids, so only questions whose id lies in 1 to
			// surveysItemNum are destroyed here. The table is cleared either way.
			for(int i = 1; i <= num; i ++){
				if(hashtable.ContainsKey("SurveysItem_"+i)){
					surveysItemView = (SurveysItemView)hashtable["SurveysItem_"+i];
					surveysItemView.destroy();
				}
			}
			hashtable.Clear ();
		}
	}
	
	private IEnumerator giveSomeCoin(){

		// Waits one second so the result prompt can be read, then replaces it with the reward tip
		// and slides the panel up, calling hide when the tween completes.
		yield return new WaitForSeconds(1);
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
		globalConfig.publishUISetting.gameTipsShow(13, LangConfig.getStringWithParam(63, new object[]{2000}), string.Empty);
		globalConfig.soundManager.PlaySound (globalConfig.soundManager.getMoney.clip, 0.6f);
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 0.33659124f, "time", 0.5f, "oncomplete", "hide", "oncompletetarget", this.gameObject));
	}

	//以下是UILabel的命令
	private void OnSendSurveys(){
		soundManager.PlaySound(soundManager.menu.clip, 0.6f);
		// Sends the member id, the joined answer string from produceSResult and the survey id,
		// then shows the waiting prompt with text 61.
		callWebServer.sendSurvyes(globalConfig.selfData.mid.ToString(), globalConfig.surveyXMLManager.produceSResult(), globalConfig.surveyXMLManager.id.ToString());
		showSystemOne();
	}
}
