/*
 * Fills the win/loss tab from the player's data. It loads the head image through the
 * GetAtlasUIManager found on "GlobalHall", and computes the win and loss shares for the ring
 * panel. It reads the counts for the grades s to e from StatisticsManager.getWinAndLose and turns
 * each count into a share of the total for the SABCDE panel. It also shows the raw numbers and the
 * date range of the statistics.
 */
using System.Collections;
using UnityEngine;
using data;

public class WinAndLoseView : MonoBehaviour {
	public GameObject headSp;

	public UILabel winLabel;
	public UILabel loseLabel;
	
	public UILabel sLabel;
	public UILabel aLabel;
	public UILabel bLabel;
	public UILabel cLabel;
	public UILabel dLabel;
	public UILabel eLabel;

	public UILabel dateLabel;
	public UIPanel winAndLosePanel;
	public UIPanel sabcdePanel;

	private WinAndLosePanelView winAndLosePanelView;
	private SABCDEPanelView sabcdePanelView;

	private GetAtlasUIManager getAtlasUIManager;

	// Use this for initialization
	void Awake(){
		winAndLosePanelView = winAndLosePanel.GetComponent<WinAndLosePanelView>();
		sabcdePanelView = sabcdePanel.GetComponent<SABCDEPanelView>();
		// Requires a GameObject named "GlobalHall" with a GetAtlasUIManager in the scene. Without
		// it, this line throws when the view is created.
		getAtlasUIManager = GameObject.Find("GlobalHall").GetComponent<GetAtlasUIManager>();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void show(GlobalConfig globalConfig){
		NGUITools.SetActive(gameObject,true);

		getAtlasUIManager.getHead(globalConfig.selfData,headSp);

		UserData myDATA = globalConfig.selfData;
		if(myDATA.wintimes+myDATA.losetimes > 0){
			// For example, 3 wins and 1 loss give 0.75 and 0.25. With no games, zeros are passed,
			// which makes the panel show its empty ring.
			float winpercent = (float)myDATA.wintimes/(float)(myDATA.wintimes+myDATA.losetimes);
			float losepercent = 1-winpercent;
			winAndLosePanelView.show(winpercent,losepercent);
		}else{
			winAndLosePanelView.show(0f,0f);
		}

		NoSortHashTable sabcdeList = globalConfig.statisticsManager.getWinAndLose();

		// The keys "s" to "e" are always present because getWinAndLose puts in each of them as 0
		// before reading the saved values.
		int s = (int)sabcdeList["s"];
		int a = (int)sabcdeList["a"];
		int b = (int)sabcdeList["b"];
		int c = (int)sabcdeList["c"];
		int d = (int)sabcdeList["d"];
		int e = (int)sabcdeList["e"];
		int total = s+a+b+c+d+e;

		// A total of 0 gives every share as 0, which avoids dividing by zero.
		float sPercent = total == 0?0 :(float)s/total;
		float aPercent = total == 0?0 :(float)a/total;
		float bPercent = total == 0?0 :(float)b/total;
		float cPercent = total == 0?0 :(float)c/total;
		float dPercent = total == 0?0 :(float)d/total;
		float ePercent = total == 0?0 :(float)e/total;

		winLabel.text = myDATA.wintimes.ToString();
		loseLabel.text = myDATA.losetimes.ToString();

		sLabel.text = s.ToString();
		aLabel.text = a.ToString();
		bLabel.text = b.ToString();
		cLabel.text = c.ToString();
		dLabel.text = d.ToString();
		eLabel.text = e.ToString();

		dateLabel.text = globalConfig.statisticsManager.dateSting;

		sabcdePanelView.show(sPercent,aPercent,bPercent,cPercent,dPercent,ePercent);

	}

	public void hide(){
		NGUITools.SetActive(gameObject,false);
	}
}
