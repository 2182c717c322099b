/*
 * Hosts a two-tab help window. The help tab loads a GameHelpView child; the question tab loads a
 * SuggestView child and asks the web server for past feedback. Replies arrive as dispatcher
 * events: suggestBackComplete closes the waiting prompt and fills the list, and
 * suggestSendComplete reports the send result and appends the sent text. Awake subscribes both
 * handlers, and onBackButton removes them before destroying the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HelpView : MonoBehaviour {
	/**帮助    **/
	public UIImageButton helpButton; 
	/**问题 **/
	public UIImageButton questionButton;
	
	private GameHelpView gameHelpView;
	private SuggestView suggestView;
	
	private GameObject helpObj;
	private GameObject commonQuesObj;
	private GameObject suggestObj;
	
	private CallWebServer callWebServer;
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	/// <summary>
	/// Blocks a second OnSendSuggest while one send is pending; cleared by suggestSendComplete or
	/// when the input is rejected.
	/// </summary>
	private bool isSend;

	// Use this for initialization
	void Awake () {
		// Looked up by object name, so GlobalHall and WebServer must exist in the scene before
		// this view wakes.
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		soundManager = globalConfig.soundManager;
		callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
		
		events.ProcessEventDispatcher.Instance().suggestBackCMsg +=new events.ProcessEventDispatcher.SuggestBackCompleteMsg(suggestBackComplete);
		events.ProcessEventDispatcher.Instance().suggestSendCMsg +=new events.ProcessEventDispatcher.SuggestSendCompleteMsg(suggestSendComplete);
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	private void onHelpButton()
	{
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		
		// isUnClick marks the selected tab; the two buttons are always set opposite to each other.
		helpButton.isUnClick = true;
		questionButton.isUnClick = false;
		if(suggestView!=null)
		{
			suggestView.hide();
		}
		if(gameHelpView==null)
		{
			helpObj = GameObjectHand.creatGameObject(gameObject.transform,"help/gameHelpView","gameHelpView");
			gameHelpView = helpObj.GetComponent<GameHelpView>();
		}
		gameHelpView.show();
	}
	
	private void onQuestionButton()
	{
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		helpButton.isUnClick = false;
		questionButton.isUnClick = true;
		if(gameHelpView!=null)
		{
			gameHelpView.hide();
		}
		if(suggestView == null)
		{
			suggestObj = GameObjectHand.creatGameObject(gameObject.transform,"help/suggestView","suggestView");
			//创建我的建议list列表prefab
			suggestView = suggestObj.GetComponent<SuggestView>();
		}
		
		// Same appid and game pair that OnSendSuggest sends; the user's mid and mtkey go as
		// separate arguments.
		string appId = 2010+"";
		string gameId = "zq";
		Dictionary<string,string> dict = new Dictionary<string, string>();
		dict.Add("appid", appId);
		dict.Add("game", gameId);
		callWebServer.callFeedbackBack(globalConfig.selfData.mid.ToString(),globalConfig.selfData.mtkey.ToString(), dict);
		// This prompt stays up until suggestBackComplete hides it.
		showSystemOne(LangConfig.getString(66));
	}
		
	private void suggestBackComplete()
	{
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
		if(suggestView)
		{
			suggestView.show(globalConfig);
		}
	}

	private void suggestSendComplete(bool isSuccese)
	{
		isSend = false;
		if(isSuccese)
		{
			data.SuggestManager suggestManager = globalConfig.suggestManager;
			// The sent text is stored as a local record before the input is reset to the
			// placeholder below. The list therefore shows the new question at once, without a new
			// history request.
			suggestManager.setSuggestWhileData(suggestView.inputLabel.text);
			globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(67), new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty);
			if(suggestView)
			{
				suggestView.showWhile(suggestManager.suggestWhileData);
				suggestView.inputLabel.text = LangConfig.getString(69);
			}
		}
		else
		{
			globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(68), new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty);
		}
		// Started by name so closeShowSystemPrompt can stop it with StopCoroutine(string);
		// otherwise the prompt hides itself after 2 seconds.
		StartCoroutine("disappearSystemone");
	}
	
	
	private IEnumerator disappearSystemone()
	{
		yield return new WaitForSeconds(2);
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);
	}
	
	/**back 按钮**/
	private void onBackButton()
	{
		gameObject.SetActiveRecursively(false);
		
		events.ProcessEventDispatcher.Instance().suggestBackCMsg-=new events.ProcessEventDispatcher.SuggestBackCompleteMsg(suggestBackComplete);
		events.ProcessEventDispatcher.Instance().suggestSendCMsg-=new events.ProcessEventDispatcher.SuggestSendCompleteMsg(suggestSendComplete);
		
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		// Opening always lands on the help tab.
		onHelpButton();
	}
	
	public void OnSendSuggest(){
		if(isSend)
		{
			return;
		}
		isSend = true;
		
		string q = suggestView.inputLabel.text;
		// Placeholder text counts as empty: string 69 is the same text that SuggestView and
		// suggestSendComplete put into the input.
		if(q == null || q == string.Empty || q == LangConfig.getString(69))
		{
			isSend = false;
			return;
		}
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		
		//建议数据
		string title =globalConfig.version+"";
		string appId = 2010+"";
		string gameId = "zq";
		
		string ftype = 1+"";
		//联系方式
		string fcontact = "cf";
		Dictionary<string,string> dict = new Dictionary<string, string>();
		dict.Add("appid", appId);
		dict.Add("game", gameId);
		dict.Add("title", title);
		dict.Add("ftype", ftype);
		dict.Add("fwords", q);
		dict.Add("fcontact", fcontact);
		string mtkey =globalConfig.selfData.mtkey;
		callWebServer.callFeedbackSend(globalConfig.selfData.mid.ToString(),globalConfig.selfData.nick, dict,mtkey);
		showSystemOne(LangConfig.getString(61));
	}
	
	private void CallHisSuggest()
	{
		ArrayList list = new ArrayList();
		list.Add("appid:");
		list.Add("game:tx");
		
	}
	
	private void showSystemOne(string str)
	{
		globalConfig.publishUISetting.systemPromptOneShow(true, str, new SystemPromptOne.ExitBackFun(closeShowSystemPrompt), string.Empty);
	}
	private void closeShowSystemPrompt()
	{
		globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty,  null, string.Empty);
		// Closing the prompt by hand also cancels the pending auto-hide, so it cannot close a
		// later prompt.
		StopCoroutine("disappearSystemone");
	}
	
	public void OnFriRank()
	{
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		globalConfig.publishUISetting.gameTipsShow(4, LangConfig.getString(116), string.Empty);
	}
}
