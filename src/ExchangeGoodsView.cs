/*
 * Lists the exchangeable goods and the player's ticket balance, and covers the list with a notice
 * outside opening hours. Awake fills the tiles from the config and requests left counts. Each
 * left-count reply redraws the tiles and rechecks the hours. When the reply carries a positive
 * version, it is handed to ExchangeCenterView.reloadXml. The open-hour check runs on enable and
 * every 5 seconds.
 */
using UnityEngine;
using Elvevex.Events;

public class ExchangeGoodsView : MonoBehaviour {
	
	private AppController app;
	private LoaderManager loader;
	
	public UIGrid Container;
	public ExchangeGoodsItem[] Items;
	
	public UILabel byCoin;
	
	public GameObject forbidMc;
	public UILabel forbidTxt;

	// Use this for initialization
	void Awake()
	{
		
		app = AppController.Instance;
		
		setContext();
		forbidMc.gameObject.SetActive(false);
		UIManager.RegistListener("update_player_info", onUIUpdateHandler);
		
		LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=propsInfo", onLeftCount);
		LoaderManager.Instance.PhpCaller.CallLeftCount();
	}
	
	private void onUIUpdateHandler(IEventData<string> e)
	{
		byCoin.text = app.Player.Ticket.ToString();
	}

	// Use this for initialization
	void Start () {
		// 只显示时
		InvokeRepeating("OnEnable",1f,5f);
			
		byCoin.text = app.Player.Ticket.ToString();
	}
	
	void OnEnable () {
	
		System.DateTime dTime = app.XData.CurrentTime;
		string minute = dTime.Minute<10?"0"+dTime.Minute.ToString() : dTime.Minute.ToString();
		// The time becomes an HHMM number: 9:05 gives "9" + "05" = 905, and 14:30 gives 1430.
		string timeTxt = dTime.Hour.ToString()+minute;
		if(!app.XConfig.exchangeConfig.checkOpenHour(System.Convert.ToInt32(timeTxt)))
		{
			forbidMc.SetActive(true);
			forbidTxt.text = string.Format("兑换中心开放时间为\n[cccc78]{0}[-]\n更多惊喜优惠请常来看看哟！",app.XConfig.exchangeConfig.getOpenHourString());
		}else
		{
			forbidMc.SetActive(false);	
		}
	}
	
	void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=propsInfo", onLeftCount);
		UIManager.RemoveListener("update_player_info", onUIUpdateHandler);
	}
	
	private void onLeftCount(IEventData<string> e)
	{		
		// This listener is not removed on reply, so later left-count replies, such as those
		// reloadXml triggers, also redraw.
		setContext();
		OnEnable();
		EventData<string,int> retEventData = (EventData<string,int>)e;
		if(retEventData.Data>0){
			ExchangeCenterView.reloadXml(retEventData.Data);
		}
	}
	
	private void setContext()
	{
		ExchangeGoodsData[] goodsdatas = app.XConfig.exchangeConfig.GetGoods();
		int available = goodsdatas.Length;
		int itemLenght = Items.Length;
		ExchangeGoodsItem item;
		GameObject obj;
		int i = 0;
		for(; i < available; i++)
		{
			if(itemLenght > i)
			{
				Items[i].gameObject.SetActive(true);
				Items[i].SetContext(goodsdatas[i]);
			}
			else
			{
				// Tiles past the Items array are clones that are not stored in it, so they are
				// found again by the name "cGoodsItem"+i and reused instead of cloned again.
				Transform existing = Container.transform.Find("cGoodsItem"+i);
				obj = existing != null ? existing.gameObject : (GameObject)GameObject.Instantiate(Items[0].gameObject);
				obj.name = "cGoodsItem"+i;
				obj.transform.parent = Container.transform;
				obj.transform.localPosition = Vector3.zero;				
				obj.transform.localScale = Vector3.one;
				item = obj.GetComponent<ExchangeGoodsItem>();
				item.SetContext(goodsdatas[i]);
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
