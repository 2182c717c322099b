/*
 * One row of the feedback list, showing a question and its reply. It starts hidden, and show fills
 * and activates it, using string 70 when the reply is null or empty.
 */
using UnityEngine;

public class SuggestQuestView : MonoBehaviour {
	
	public UILabel aAnswerLabel;
	public UILabel qTitleLabel;
	
	public int id;
	
	private data.SuggestData suggestData;
	
	void Awake()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void show(data.SuggestData suggestData)
	{
		NGUITools.SetActive(gameObject, true);
		this.suggestData = suggestData;
		id = suggestData.id;
		aAnswerLabel.text = suggestData.rptitle == null||suggestData.rptitle.Length<=0?LangConfig.getString(70):suggestData.rptitle;
		qTitleLabel.text = suggestData.msgtitle;
	}
}
