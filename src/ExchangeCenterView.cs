/*
 * Hosts the exchange center's four tabs and a ticket balance label, with one child view per tab
 * index: 1 task, 2 goods, 3 record, 4 rule. setBoxView updates the tab buttons. It also updates
 * the child views, but only once the exchange config holds goods. While the goods count is zero,
 * the views stay hidden until the config request answers. The static reloadXml is the shared path
 * the child views take when a server reply carries a config version: it stores the version and
 * refetches the config, then task progress and left counts.
 */
using UnityEngine;
using Elvevex.Events;

public class ExchangeCenterView : MonoBehaviour {
	public SelectBox taskBtn;
	public SelectBox exchangeBtn;
	public SelectBox recordBtn;
	public SelectBox ruleBtn;
	public ExchangeRecordView recordView;
	public ExchangeTaskView taskView;
	public ExchangeGoodsView goodsView;
	public ExchangeRuleView ruleView;
	

	public UILabel elvevexCoinTxt;
	
	
	/// <summary>
	/// Starts at 0, which matches no tab, so the first showSelectedView in Awake hides all four
	/// child views until a tab is chosen.
	/// </summary>
	int current ;
	LoaderManager loader;
	AppController app;
	
	

	// Use this for initialization
	void Awake()
	{
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		elvevexCoinTxt.text = app.Player.Ticket.ToString();
		// Keeps the balance label current whenever player info is broadcast, as happens after an
		// exchange or a task reward.
		UIManager.RegistListener("update_player_info", onUIUpdateHandler);
		showSelectedView();
		
		
	}

	void OnAnimationEnded () {
		// Fetches the exchange config only if it holds no goods yet; onConfigHandler then shows
		// the selected view.
		if(app.XConfig.exchangeConfig.GetGoodsCount()==0)
		{	
			LoaderManager.RegistListener("xml/exchange_{0}.data?ver={1}", onConfigHandler);
			loader.PhpCaller.CallExchangeConfig();
		}
	}
	
	void OnDestroy()
	{
		UIManager.RemoveListener("update_player_info", onUIUpdateHandler);
		LoaderManager.RemoveListener("xml/exchange_{0}.data?ver={1}", onConfigHandler);
		LoaderManager.RemoveListener("xml/exchange_{0}.data?ver={1}", onReloadComplete);		
	}
	
	private void onUIUpdateHandler(IEventData<string> e)
	{
		elvevexCoinTxt.text = app.Player.Ticket.ToString();
	}
	
	private void onConfigHandler(IEventData<string> e)
	{
		LoaderManager.RemoveListener("xml/exchange_{0}.data?ver={1}", onConfigHandler);
		// The reply carries a bool; false shows a tip that nothing can be exchanged and leaves the
		// views hidden.
		if(((EventData<string,bool>)e).Data)
		{
			showSelectedView();
		}else
		{
			UIManager.ShowSystemTips("暂无物品可以兑换！",UIManager.SystemTipType.ErrorType,2);
		}
		
	}
	
	
	public void setBoxView (int index){
		// Re-selecting the current tab does nothing, not even the click sound.
		if(current ==index){
			return;	
		}
		SoundEffect.PlayBtnEffect();
		current = index;
		taskBtn.Selected = (current==1);
		exchangeBtn.Selected = (current==2);
		recordBtn.Selected = (current==3);
		ruleBtn.Selected = (current==4);
		
		// With no goods loaded, only the buttons change; onConfigHandler shows the views once the
		// config arrives.
		if(app.XConfig.exchangeConfig.GetGoodsCount()!=0)
		{	
			showSelectedView();
		}	
	}
	
	private void showSelectedView()
	{
		taskView.gameObject.SetActive(current==1);
		goodsView.gameObject.SetActive(current==2);
		recordView.gameObject.SetActive(current==3);
		ruleView.gameObject.SetActive(current==4);		
	}
	
	private void onClickTask(bool selected)
	{
		if(selected)
		{
			setBoxView(1);			
		}
	}
	private void onClickExchange(bool selected)
	{
		if(selected)
		{
			setBoxView(2);			
		}		
	}
	private void onClickRecord(bool selected)
	{
		if(selected)
		{
			setBoxView(3);			
		}		
	}
	private void onClickRule(bool selected)
	{
		if(selected)
		{
			setBoxView(4);			
		}		
	}
	
	// 关闭
	public void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(this.gameObject, "exchangeCenter/exchangeCenterView");
	}


	public static void reloadXml(int version)
	{
		// An equal version means the config is current, so no request is made. The new version is
		// stored before the fetch, so a second call with it while the fetch is pending also
		// returns here.
		if(AppController.Instance.XData.RVersions.VerExchange == version)
		{
			return;
		}
		AppController.Instance.XData.RVersions.VerExchange = version;
		LoaderManager.RegistListener("xml/exchange_{0}.data?ver={1}", onReloadComplete);
		LoaderManager.Instance.PhpCaller.CallExchangeConfig();
		
	}
	
	private static void onReloadComplete(IEventData<string> e)
	{
		LoaderManager.RemoveListener("xml/exchange_{0}.data?ver={1}", onReloadComplete);
		if(((EventData<string,bool>)e).Data)
		{	
			// After a successful reload, task progress and left counts are refetched; an open
			// ExchangeTaskView and ExchangeGoodsView keep listening on those replies and redraw.
			LoaderManager.Instance.PhpCaller.CallExchangeTaskProgress();
			LoaderManager.Instance.PhpCaller.CallLeftCount();
			
		}else
		{
			UIManager.ShowSystemTips("暂无物品可以兑换！",UIManager.SystemTipType.ErrorType,2);
		}
	}
	
	
}
