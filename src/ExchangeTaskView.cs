/*
 * Lists daily exchange tasks. Start draws the rows from the stored task data and requests
 * progress. Each progress reply redraws the list and, if it carries a positive version, calls
 * ExchangeCenterView.reloadXml.
 */
using UnityEngine;
using Elvevex.Events;

public class ExchangeTaskView : MonoBehaviour {
	
	private AppController app;
	public UIGrid Container;
	public ExchangeTaskItem[] Items;
	

	// Use this for initialization
	void Start () {
		app = AppController.Instance;
		setContext();
		LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=dailyTask", onTaskProgress);
		LoaderManager.Instance.PhpCaller.CallExchangeTaskProgress();
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=dailyTask", onTaskProgress);
	}
	
	private void onTaskProgress(IEventData<string> e)
	{	
		// Not removed on reply, so progress replies that reloadXml triggers later also redraw this
		// list.
		setContext();
		EventData<string,int> retEventData = (EventData<string,int>)e;
		if(retEventData.Data>0){
			ExchangeCenterView.reloadXml(retEventData.Data);
		}
	}
	
	private void setContext()
	{
		ExchangeTaskData[] taskdatas = app.XData.exchangeData.GetTasks();
		int available = taskdatas.Length;
		int itemLenght = Items.Length;
		ExchangeTaskItem item;
		GameObject obj;
		int i = 0;
		for(; i < available; i++)
		{
			if(itemLenght > i)
			{
				Items[i].gameObject.SetActive(true);
				Items[i].SetContext(taskdatas[i]);
			}
			else
			{
				// Extra rows are cloned from the first and are added to Items, so later calls reuse
				// or hide them.
				obj = (GameObject)GameObject.Instantiate(Items[0].gameObject);
				obj.name = "cGoodsItem"+i;
				obj.transform.parent = Container.transform;
				obj.transform.localPosition = Vector3.zero;				
				obj.transform.localScale = Vector3.one;
				item = obj.GetComponent<ExchangeTaskItem>();
				item.SetContext(taskdatas[i]);
				// Grows the array by one per clone, so on the next call itemLenght counts the
				// clones and they are reused or hidden.
				System.Array.Resize(ref Items, i + 1);
				Items[i] = item;
			}
		}
		for(; itemLenght > i; i++)
		{
			Items[i].gameObject.SetActive(false);
		}
		
		// Repositioned now and again after 0.5 seconds.
		Container.Reposition();
		Invoke("setReposition", 0.5f);
		
		
	}
	
	//  重新排序
	private void setReposition() {
		Container.Reposition();
	}
	
	
}
