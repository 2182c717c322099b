/*
 * Feedback tab content: an input label and a table of SuggestQuestView rows. show rebuilds the
 * table from SuggestManager's records. showWhile appends one row for a just-sent question, then
 * scrolls to the end.
 */
using UnityEngine;
using System.Collections;

public class SuggestView : MonoBehaviour {
	public UILabel inputLabel;
	public GameObject table;
	public UIScrollBar uiScrollBar;
	
	private GlobalConfig globalConfig;
	private data.SuggestManager suggestManager;
	private CallWebServer callWebServer;
	
	void Awake()
	{
		callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
		NGUITools.SetActive(gameObject, false);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	public void show(GlobalConfig globalConfig)
	{
		int childCount = table.transform.childCount;
		for(int i=0;i<childCount;i++)
		{
			// Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay
			// valid through the loop.
			Destroy(table.transform.GetChild(i).gameObject);
		}
		inputLabel.text = LangConfig.getString(69);
		suggestManager = globalConfig.suggestManager;
		this.globalConfig = globalConfig;
		NoSortHashTable hashtable = suggestManager.hashtable;
		foreach(int i in hashtable.Keys)
		{
			// One prefab copy per record, added in the order NoSortHashTable yields its keys.
			GameObject obj = GameObjectHand.creatGameObject(table.transform,"help/suggestQuestView","suggestQuestView",table.transform.localPosition,new Vector3(1,1,1));
			SuggestQuestView suggestView = obj.GetComponent<SuggestQuestView>();
			suggestView.show((data.SuggestData)hashtable[i]);
			obj = null;
			Resources.UnloadUnusedAssets();
		}
		NGUITools.SetActive(gameObject, true);
	}
	
	public void showWhile(data.SuggestData suggestData)
	{
		GameObject obj = GameObjectHand.creatGameObject(table.transform,"help/suggestQuestView","suggestQuestView",table.transform.localPosition,new Vector3(1,1,1));
		SuggestQuestView suggestView = obj.GetComponent<SuggestQuestView>();
		suggestView.show(suggestData);
		obj = null;
		Resources.UnloadUnusedAssets();
		StartCoroutine("refreshValue");
	}

	private IEnumerator refreshValue()
	{
		// Scrolls to the end (scrollValue 1) half a second after the row is added.
		yield return new WaitForSeconds(0.5f);
		uiScrollBar.scrollValue = 1;
	}	
	
	public void OnSubmit()
	{

	}
}
