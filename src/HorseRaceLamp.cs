/*
 * Scrolls marquee messages one at a time from the record list it shares with HorseRaceLampManager.
 * HallView calls show every frame. The head record's panel starts at x = 510 and moves left SPEED
 * (160) units per second. Once x passes -510 minus showTxt.sprite.x, the record is removed and the
 * lamp hides.
 */
using UnityEngine;
using System.Collections;

public class HorseRaceLamp : MonoBehaviour {
	
	public GameObject panelContainer;
	public UILabel showTxt;
	public UISprite sign;
	
	private GlobalConfig globalConfig;
	private data.HorseRaceLampManager hrLampManager;
	private ArrayList recordList;
	private bool isShowHRLamp;
	private data.RecordDataBase currentRecordData;
	
	void Awake () {
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
	}
	
	void Start () {
		hrLampManager = globalConfig.hrLampManager;
		recordList = hrLampManager.recordList;
		
		NGUITools.SetActive(gameObject, false);
	}
	
	void Update(){
	}
	
	public void show(){
		if(recordList != null && recordList.Count>0){
			if(currentRecordData == null)
			{
				// Cached so a system record the manager inserts at index 1 does not replace the
				// text mid-scroll.
				currentRecordData = recordList[0] as data.RecordDataBase;
			}
			showTxt.text = currentRecordData.willShowInfo;
			if(!isShowHRLamp){
				panelContainer.transform.localPosition = new Vector3(510f,217f,0f);
				
				isShowHRLamp = true;
			
				NGUITools.SetActive(gameObject, true);
			}
			Vector3 pos = panelContainer.transform.localPosition;
			pos.x -= Time.deltaTime*data.HorseRaceLampConfig.SPEED;
        	panelContainer.transform.localPosition = pos;
        	if(pos.x < -510f-showTxt.sprite.x){
        		currentRecordData = null;
        		recordList.RemoveAt(0);
        		isShowHRLamp = false;
        		NGUITools.SetActive(gameObject, false);
        	}
		}		
	}
}
