/*
 * Lists the player's exchange records and shows a notice when there are none. It draws from the
 * locally stored records on start and on every enable, then requests the log once. The log reply
 * redraws the list and may pass a newer version to ExchangeCenterView.reloadXml. Rows beyond the
 * initial list are cloned and kept in Items for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;

public class ExchangeRecordView : MonoBehaviour {
	
	public UIGrid Container;
	public List<ExchangeRecordItem> Items;
	private AppController app;
	
	public GameObject noRecordTxt;

	// Use this for initialization
	void Start () {
		app = AppController.Instance;	
		setContext();
		LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=exchangeLog", onExchangeLog);
		LoaderManager.Instance.PhpCaller.CallExchangeLog();
	}
	
	/// <summary>
	/// Redraws each time the tab becomes active, which picks up records added by
	/// ExchangeConfirmView.
	/// </summary>
	void OnEnable () {
		setContext();
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchangeLog", onExchangeLog);
	}
	
	private void onExchangeLog(IEventData<string> e)
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=exchangeLog", onExchangeLog);
		setContext();
		EventData<string,int> retEventData = (EventData<string,int>)e;
		if(retEventData.Data>0){
			ExchangeCenterView.reloadXml(retEventData.Data);
		}
	}
	
	private void setContext()
	{
		ExchangeRecordData[] datas = AppController.Instance.XData.exchangeData.GetRecords();
		int available = datas.Length;
		if(available==0){
			noRecordTxt.gameObject.SetActive(true);
		}else
		{
			noRecordTxt.gameObject.SetActive(false);
		}
		
		int itemLenght = Items.Count;
		ExchangeRecordItem item;
		GameObject obj;
		int i = 0;
		for(; i < available; i++)
		{
			if(itemLenght > i)
			{
				Items[i].SetContext(datas[i]);
				Items[i].gameObject.SetActive(true);
			}
			else
			{
				obj = (GameObject)GameObject.Instantiate(Items[0].gameObject);
				// Names follow "cGoodsItem"+i because ExchangeRecordItem parses its row index from
				// that suffix.
				obj.name = "cGoodsItem"+i;
				obj.transform.parent = Container.transform;
				obj.transform.localPosition = Vector3.zero;				
				obj.transform.localScale = Vector3.one;
				item = obj.GetComponent<ExchangeRecordItem>();
				item.SetContext(datas[i]);
				Items.Add(item);
			}
		}
		for(; itemLenght > i; i++)
		{
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		Invoke("setReposition", 0.5f);
		
		
	}
	
	//  重新排序
	private void setReposition() {
		Container.Reposition();
	}
	
	
}
