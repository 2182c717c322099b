/*
 * Lists the player's purchase history as a column of BuyRecordItemView rows. show stores the
 * shared services, makes the panel visible, subscribes to the buy-record completion event and asks
 * the native layer for the records of the player's mid. When that event fires,
 * getBuyRecordInfoComplete starts a coroutine. The coroutine parses the JSON array and either
 * reuses or creates one row per record, or shows a no-records message. hide clears that message
 * and hides the panel, while the cached rows stay for the next show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using events;

public class BuyRecordView : MonoBehaviour {
	public GameObject shopContainer;
	public UIGrid shopContainerGrid;
	public UILabel decText;
	
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	private CallWebServer callWebServer;
	
	private PublishUISetting publishUISetting;
	
	
	/// <summary>
	/// Row views are cached across shows by index. The shown code only adds to or overwrites this
	/// list, so extra rows are hidden rather than destroyed.
	/// </summary>
	private ArrayList buyRecordItemViewArr;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void show(GlobalConfig globalConfig, PublishUISetting publishUISetting ,SoundManager soundManager, CallWebServer callWebServer)
	{
		this.globalConfig = globalConfig;
		
		this.publishUISetting = publishUISetting;
		
		this.soundManager = soundManager;
		this.callWebServer = callWebServer;
		
		NGUITools.SetActive(gameObject, true);
		
		// Removing before adding keeps a single subscription even when show is called again before
		// the reply arrives.
		ProcessEventDispatcher.Instance().getBuyRecordInfoCompleteMsg -= new ProcessEventDispatcher.GetBuyRecordInfoCompleteMsg(getBuyRecordInfoComplete);
		ProcessEventDispatcher.Instance().getBuyRecordInfoCompleteMsg += new ProcessEventDispatcher.GetBuyRecordInfoCompleteMsg(getBuyRecordInfoComplete);
	
		NativeInterface.GetBuyRecordInfo(globalConfig.selfData.mid);
	}
	
	private void getBuyRecordInfoComplete(string content)
	{
		StartCoroutine(showBuyRecordItem(content));
	}
	
	public void hide()
	{
		decText.text = string.Empty;
		NGUITools.SetActive(decText.gameObject, false);
		NGUITools.SetActive(gameObject, false);
	}
	
	
	private IEnumerator showBuyRecordItem(string content)
	{
		// The subscription is one-shot: it is dropped on the first reply, so later replies are
		// ignored until show subscribes again.
		ProcessEventDispatcher.Instance().getBuyRecordInfoCompleteMsg -= new ProcessEventDispatcher.GetBuyRecordInfoCompleteMsg(getBuyRecordInfoComplete);
		
		// Every cached row is hidden first and only rows that get a record are turned back on
		// below, so a shorter list leaves the remaining rows hidden.
		if(buyRecordItemViewArr != null)
		{
			foreach(BuyRecordItemView itemView in buyRecordItemViewArr)
			{
				if(itemView != null)
				{
					NGUITools.SetActive(itemView.gameObject, false);
				}
			}
		}
		
		if(content != null)
		{
			Dictionary<string,object>[] datas = (Dictionary<string,object>[])JSONFXControl.getJsonStr<Dictionary<string,object>[]>(content);
			
			if(datas != null)
			{
				int dataLength = datas.Length;
		
				if(dataLength > 0)
				{
					int i = dataLength;
					
					if(buyRecordItemViewArr == null)
					{
						buyRecordItemViewArr = new ArrayList();
					}
					
					// len is the cache size before this pass. Example: with 3 cached rows and 5
					// records, indexes 0 to 2 reuse rows and indexes 3 and 4 are created and
					// appended. With 2 records, rows 0 and 1 are reused and row 2 stays hidden.
					int len = buyRecordItemViewArr.Count;
					
					for(i=0;i<dataLength;i++)
					{
						if(Debug.isDebugBuild)
						{
							Debug.Log(JSONFXControl.getJsonString(datas[i]));
						}
						
						BuyRecordData buyRecordData = new BuyRecordData();
						buyRecordData.setData(datas[i]);
						GameObject buyRecordItemObj;
						BuyRecordItemView buyRecordItemView;
						
						if(i<len)
						{
							if(buyRecordItemViewArr[i] == null)
							{
								// A null cache slot gets a fresh row stored at the same index.
								// Each new row sits one grid cell lower per index; for example,
								// index 2 is placed at -2 × cellHeight.
								buyRecordItemObj = GameObjectHand.creatGameObject(shopContainer.transform,"shop/BuyRecordItemView","BuyRecordItemView_"+i,new Vector3(0, -shopContainerGrid.cellHeight*i, 0));
								buyRecordItemView = buyRecordItemObj.GetComponent<BuyRecordItemView>();
								buyRecordItemViewArr[i] = buyRecordItemView;
								buyRecordItemObj = null;
							}
							else{
								buyRecordItemView = (BuyRecordItemView)buyRecordItemViewArr[i];
							}
						}
						else
						{
							buyRecordItemObj = GameObjectHand.creatGameObject(shopContainer.transform,"shop/BuyRecordItemView","BuyRecordItemView_"+i,new Vector3(0, -shopContainerGrid.cellHeight*i, 0));
							buyRecordItemView = buyRecordItemObj.GetComponent<BuyRecordItemView>();
							buyRecordItemViewArr.Add(buyRecordItemView);
							buyRecordItemObj = null;
						}
						
						NGUITools.SetActive(buyRecordItemView.gameObject, true);
						buyRecordItemView.show(i, buyRecordData, soundManager, callWebServer, publishUISetting, globalConfig);
					}
				}
				else
				{
					// An empty array, a failed parse and a null content all end the same way,
					// showing language entry 164 in decText.
					NGUITools.SetActive(decText.gameObject, true);
					decText.text = LangConfig.getString(164);
				}
			}
			else
			{
				NGUITools.SetActive(decText.gameObject, true);
				decText.text = LangConfig.getString(164);
			}
		}
		else
		{
			NGUITools.SetActive(decText.gameObject, true);
			decText.text = LangConfig.getString(164);
		}
		
		// All the work happens before this single yield, so the coroutine finishes in the frame it
		// starts.
		yield return 0;
	}
	
	void OnDestroy() {
		StopCoroutine("showBuyRecordItem");
		ProcessEventDispatcher.Instance().getBuyRecordInfoCompleteMsg -= new ProcessEventDispatcher.GetBuyRecordInfoCompleteMsg(getBuyRecordInfoComplete);
	}
}
