/*
 * Runs a leaderboard with two tabs, total (current 1) and weekly (current 2), each with its own
 * list and its own entry for the player. Start prepares empty lists, hides the list and the top
 * slots and listens for rank replies. The first page is requested when the opening animation ends.
 * Each reply replaces its list from its page onward and refreshes the player's entry. setContext
 * then puts entries 1 to 3 in the top slots and the rest in pooled rows. Update watches the scroll
 * spring and asks for the next page of 20 after a drag, up to page 5.
 */
using Elvevex.Events;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerRankView : MonoBehaviour,IAnimation {
	/// <summary>
	/// Entries per page. It is used both to request pages and to cut the list when a page comes
	/// back; a list whose length is not a multiple of it counts as complete.
	/// </summary>
	static int countPerPage=20;

    private AppController _app;
    private LoaderManager _loader;

    public GameObject loadingMc;
    public SelectBox historyBtn;
    public SelectBox weekBtn;
    //规则
    public AnimationOrder ruleBar;
    //列表
    public UIGrid Container;
    public List<PlayerRankItem> Items;
    public PlayerRankItem myItem;

    public PlayerRankItem top_1;
    public PlayerRankItem top_2;
    public PlayerRankItem top_3;
    public UILabel hintTxt;

    private List<RankData> _rankArrTotal;
    private List<RankData> _rankArrWeek;
	private RankData mydataTotal;
	private RankData mydataWeek;

    /// <summary>
    /// Clip range and position of the scroll panel as they were at Start, restored on a tab switch
    /// so the new list starts at its top.
    /// </summary>
    private Vector4 initRect;
    private Vector3 initPosition;
    private UIPanel ui;
    /// <summary>
    /// Set while a page request is pending so that Update sends it only once; onRankHandler clears
    /// it.
    /// </summary>
    bool calling;
    private SpringPanel panel;

	/// <summary>
	/// The selected tab: 1 for the total ranking and 2 for the weekly one. The same value is sent
	/// to the server as the rank type.
	/// </summary>
	private int current=1;

	private void Start () 
	{
        _app = AppController.Instance;
        _loader = LoaderManager.Instance;

        _rankArrTotal = new List<RankData>();
        _rankArrWeek = new List<RankData>();

		mydataTotal=new RankData();
		mydataTotal.name=_app.Player.Name;
		mydataTotal.icon=_app.Player.Icon;
		mydataTotal.mid=_app.Player.Mid;

		mydataWeek=new RankData();
		mydataWeek.name=_app.Player.Name;
		mydataWeek.icon=_app.Player.Icon;
		mydataWeek.mid=_app.Player.Mid;

        historyBtn.Selected = current==1;
        weekBtn.Selected = current==2;

		ui = Container.GetComponent<UIPanel>();
		initRect = ui.clipRange;
		initPosition = Container.transform.localPosition;

        Container.gameObject.SetActive(false);
        showLoadingMc();
        top_1.gameObject.SetActive(false);
        top_2.gameObject.SetActive(false);
        top_3.gameObject.SetActive(false);
		LoaderManager.RegistListener("?m=member&p=rank&cmd=rank", onRankHandler);
	}
	
	private void Update () 
	{
		// The SpringPanel is looked up until one exists. It is destroyed below after a load
		// starts, so a later lookup picks up the next one.
		if(panel==null)
		{
			panel =Container.GetComponent<SpringPanel>();
		}
		if(panel==null||!panel.enabled)
		{
			return;
		}
        List<RankData> _rankArr = current == 1 ? _rankArrTotal : _rankArrWeek;
        // Only full pages ask for more. With 40 entries page is 2 and page 3 is requested, while
        // 35 entries stops here; page 4 is the last that asks, so the list ends at page 5, or 100
        // entries.
        if (_rankArr.Count % countPerPage != 0) return;
        int page = _rankArr.Count / countPerPage;
        if (page > 0 && page <= 4)
        {
            // When the panel's y passes a positive spring target, the next page is requested once,
            // and the spring is disabled and destroyed so this does not fire every frame.
            if (ui.transform.localPosition.y > panel.target.y && panel.target.y > 0)
            {
                if (!calling)
                {
                    _loader.PhpCaller.CallPlayerRank(page + 1, current);
					showLoadingMc();
                    calling = true;
                }
                panel.enabled = false;
				Destroy(panel);
            }
        }
	}
	
	private void OnDestroy()
	{
		LoaderManager.RemoveListener("?m=member&p=rank&cmd=rank", onRankHandler);
		CancelInvoke("hideLoadingAuto");
	}

	public void OnAnimationStart()
	{
	}	
	public void OnAnimationEnded()
	{
        // Start leaves the loading indicator showing until this reply arrives or its five-second
        // timeout ends.
        _loader.PhpCaller.CallPlayerRank(1, current);
	}

	private void showLoadingMc()
	{
		// Cancelling first restarts the five-second timeout instead of adding a second pending
		// hide.
		CancelInvoke("hideLoadingAuto");
		loadingMc.SetActive(true);
		Invoke("hideLoadingAuto",5.0f);
	}
	private void hideLoadingAuto()
	{
		loadingMc.SetActive(false);
	}



	private void onRankHandler(IEventData<string> e)
	{
		loadingMc.SetActive(false);
		CancelInvoke("hideLoadingAuto");

		// Reply type 1 fills the total list and any other type fills the weekly one, whichever tab
		// is showing.
		EventData<string, Dictionary<string, object>> edata = e as EventData<string, Dictionary<string, object>>;
		Dictionary<string, object> data = edata.Data;
		int type =Convert.ToInt32(data["type"]);
        List<RankData> _rankArr = (type == 1 ? _rankArrTotal : _rankArrWeek);
        RankData mydata = (type == 1 ? mydataTotal : mydataWeek);
		int getPage =Convert.ToInt32(data["page"]);
		if (data.ContainsKey("rank"))
		{
			Dictionary<string,object> ranklist = data["rank"] as Dictionary<string,object>;//rank旧的直接为一个数组了
			// Page n replaces everything from index (n-1)*20. A reply for page 2 cuts the list to
			// 20 entries and appends the new ones, so a repeated page does not duplicate entries.
			int count = (getPage-1) * countPerPage;
            _rankArr.RemoveRange(count, _rankArr.Count - count);
            if (ranklist != null)
            {
                // Entries are appended in the order the dictionary yields its keys.
                foreach (string key in ranklist.Keys)
                {
                    int index = Convert.ToInt32(key) - 1;
                    RankData vo = new RankData();
                    vo.setData(ranklist[key] as Dictionary<string, object>);
                    _rankArr.Add(vo);
                }
            }
		}

		if (data.ContainsKey("userRank"))
		{
			Dictionary<string,object> userRank = data["userRank"] as Dictionary<string,object>;
			mydata.setData(userRank);
			if(type==1)
			{
				// Only the total ranking updates the player's stored points. The stored rank
				// changes only when the new rank is nonzero, so a player who drops off the board
				// keeps the last known rank.
				_app.Player.Point=mydata.point;
				if(mydata.rank!=0)
				{
					_app.Player.PointRank=mydata.rank;
				}
			}
		}
        // setContext draws the tab that is showing, which can differ from this reply's type;
        // calling is cleared for either type.
        setContext();
		calling = false;
	}
	
	private void setContext()
	{	
        List<RankData> _rankArr = current == 1 ? _rankArrTotal : _rankArrWeek;
        RankData mydata = current == 1 ? mydataTotal : mydataWeek;

        myItem.SetContext(mydata);
        // The hint depends on the player's rank. Ranks 1 to 3 get the hall-of-fame line, ranks 4
        // to 100 show diff3, the points needed for the top three, and anything else, including 0
        // for unranked, shows diff100.
        if (mydata.rank <= 3 && mydata.rank > 0)
        {
            hintTxt.text = string.Format("您排第{0}名，位居[f6ff00]名人堂[-]。", mydata.rank);
        }
        else if (mydata.rank > 3 && mydata.rank <= 100)
        {
            hintTxt.text = string.Format("您排第{0}名，再赢{1}大师分进[f6ff00]TOP3[-]。", mydata.rank, mydata.diff3);
        }
        else
        {
            hintTxt.text = string.Format("未入榜！再赢{0}大师分进[f6ff00]TOP100[-]。", mydata.diff100);
        }
		RankData[] chips = _rankArr.ToArray();
		int len = Items.Count;
		int i;
		// Every row is hidden first, so a shorter list leaves no stale rows behind.
		for(i = 0;i<Items.Count;i++)
		{
			Items[i].gameObject.SetActive(false);
		}
		Container.gameObject.SetActive(true);
		// The first three entries go to the dedicated top slots. With no entries at all, the slots
		// keep whatever state they had before.
		switch(chips.Length)
		{
            case 0:
                {
                    break;
                }
            case 1:
                {
                    top_1.gameObject.SetActive(true);
                    top_1.SetContext(chips[0]);
                    top_2.gameObject.SetActive(false);
                    top_3.gameObject.SetActive(false);
                    break;
                }
            case 2:
                {
                    top_1.gameObject.SetActive(true);
                    top_1.SetContext(chips[0]);
                    top_2.gameObject.SetActive(true);
                    top_2.SetContext(chips[1]);
                    top_3.gameObject.SetActive(false);
                    break;
                }
            case 3:
                {
                    top_1.gameObject.SetActive(true);
                    top_1.SetContext(chips[0]);
                    top_2.gameObject.SetActive(true);
                    top_2.SetContext(chips[1]);
                    top_3.gameObject.SetActive(true);
                    top_3.SetContext(chips[2]);
                    break;
                }
            default:
                {
                    top_1.gameObject.SetActive(true);
                    top_1.SetContext(chips[0]);
                    top_2.gameObject.SetActive(true);
                    top_2.SetContext(chips[1]);
                    top_3.gameObject.SetActive(true);
                    top_3.SetContext(chips[2]);

                    // Entries from the fourth onward fill the rows: 25 entries give 22 rows, and
                    // chips_2[0] holds rank 4.
                    RankData[] chips_2 = new RankData[chips.Length - 3];
                    Array.ConstrainedCopy(chips, 3, chips_2, 0, chips.Length - 3);
                    int length_2 = chips_2.Length;
                    for (i = 0; i < length_2; i++)
                    {
                        if (len > i)
                        {
                            Items[i].SetContext(chips_2[i]);
                            Items[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            // Extra rows are cloned from Items[0], named "item"+i for
                            // PlayerRankItem's striping and added to Items, so later refreshes
                            // reuse them.
                            GameObject chip = (GameObject)Instantiate(Items[0].gameObject);
                            chip.name = "item" + i;
                            chip.transform.parent = Container.transform;
                            chip.transform.localPosition = Vector3.zero;
                            chip.transform.localScale = Vector3.one;
                            PlayerRankItem box = chip.GetComponent<PlayerRankItem>();
                            box.SetContext(chips_2[i]);
                            Items.Add(box);
                        }
                    }
                    for (; i < len; i++)
                    {
                        Items[i].gameObject.SetActive(false);
                    }
                    Container.Reposition();
                    Invoke("setReposition", 0.5f);
                    break;
                }
		}
	}
	
	private void setReposition()
	{
        Container.Reposition();
	}
	
	private void onClickRule()
	{
		ruleBar.Show();
	}
	
	private void closeView()
	{
		SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(gameObject, "pointRank/PointRankView");
	}

	private void onClickRankTotal(bool selected)
	{
        if (selected)
        {
            onRankPanel(1);
        }
	}
	private void onClickRankWeek(bool selected)
	{
        if (selected)
        {
            onRankPanel(2);
        }
	}

	private void onRankPanel(int index)
	{
        // Selecting the tab already shown does nothing. Otherwise a tab with no data requests page
        // 1 and shows the loader, and a tab with data is redrawn at once.
        if (current == index) return;
		SoundEffect.PlayBtnEffect();
		current = index;
        historyBtn.Selected = current==1;
        weekBtn.Selected = current==2;

        List<RankData> _rankArr = current == 1 ? _rankArrTotal : _rankArrWeek;
        if (_rankArr.Count == 0)
        {
            _loader.PhpCaller.CallPlayerRank(1, current);
            showLoadingMc();
        }
        else
        {
            setContext();
        }
        //归位
        Container.transform.localPosition = initPosition;
        ui.clipRange = initRect;
	}
}
