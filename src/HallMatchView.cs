/*
 * Match room list showing each match place, the player's chips and a hint that changes every 3
 * seconds. Listeners are registered in Awake so the reply to the online request sent in Start is
 * not missed. Each reply and each player-info update re-renders the items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;

public class HallMatchView : MonoBehaviour
{
	public HallMatchViewItem[] Items;
	public AnimationOrder ruleBar;
	public UILabel LbChipsValue;
	public UILabel hintTxt;
	
	private AppController app;
	private RandomHintStr hintStr;

	void Awake ()
	{
		app = AppController.Instance;
		
		UIManager.RegistListener ("update_player_info", onUIUpdateHandler);
		SocketManager.RegistListener (CmdServer.Cmd_Online_Count_New, onServerHandler);
	}
	// Use this for initialization
	void Start ()
	{
		hintStr = new RandomHintStr();
		startHint();
		SetContext();
		SocketManager.Instance.Sender.sendGameOnline(AppController.Instance.Player.Mid);
		StartCoroutine(onFlashItems());
		SoundEffect.PlayMatchMusic();
	}
	
	private void startHint()
	{
		CancelInvoke("setHintTxt");
		// Cancelling first keeps repeated calls from stacking timers. The first hint appears after
		// 0.1 seconds.
		InvokeRepeating("setHintTxt", 0.1f, 3f);//change every 3 sec
	}
	
	private void setHintTxt(){
        hintTxt.text = hintStr.getRandomStr();
	}

	void OnDestroy ()
	{
		CancelInvoke("setHintTxt");
		UIManager.RemoveListener ("update_player_info", onUIUpdateHandler);
		SocketManager.RemoveListener (CmdServer.Cmd_Online_Count_New, onServerHandler);
	}

	private void onServerHandler (IEventData<CmdServer> data)
	{
		EventData<CmdServer, Dictionary<string, int>[]> e = data as EventData<CmdServer, Dictionary<string, int>[]>;
		// Entry 2 of the online data holds match counts keyed by place id as a string. Places
		// missing from it keep their old count.
		Dictionary<string, int> onlineTable = e.Data[2];
		//match rooms
		List<GamePlace> matchPlaces = app.XData.PlaceData.MatchPlaces;
		for (int i = 0; i < matchPlaces.Count; i++)
		{
			GamePlace place = matchPlaces[i];
			int id = place.PlaceId;
			if(onlineTable.ContainsKey(id.ToString()))
			{
				place.OnlineCount = onlineTable[id.ToString()];
			}
			// Writing the element back keeps the change if GamePlace is a value type.
			matchPlaces[i] = place;
		}
		SetContext();
	}
	
	private void onUIUpdateHandler (IEventData<string> e)
	{
		SetContext();
	}

	public void SetContext ()
	{
		List<GamePlace> matchPlaces = app.XData.PlaceData.MatchPlaces;
		int rcount = matchPlaces.Count;
		int icount = Items.Length;
		// Places beyond the number of items are not shown. Items beyond the number of places keep
		// their old content.
		for(int i = 0; i < rcount ; i++)
		{
			if(i < icount)
			{
				Items[i].SetContext(matchPlaces[i]);
			}
		}
		
		LbChipsValue.text = Helper.getNumberStr(app.Player.Money, 6L);
	}

	private void onChipsRecharge()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.ShopPaymentView();
	}
	
	private void onClickRule()
	{
		DebugUtils.Log ("onClickRule", null);
		ruleBar.Show();
	}

	private void closeView()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject,"hallMatch/MatchRoomView");
        SoundEffect.PlayHallMusic();
    }

	/// <summary>
	/// Needs at least three items, which slide in 0.1 seconds apart.
	/// </summary>
	private IEnumerator onFlashItems()
	{
		TweenPosition.Begin(Items[0].gameObject,0.3f,new Vector3(-405,0,0));
		yield return new WaitForSeconds(0.1f);
		TweenPosition.Begin(Items[1].gameObject,0.3f,new Vector3(-35,0,0));
		yield return new WaitForSeconds(0.1f);
		TweenPosition.Begin(Items[2].gameObject,0.3f,new Vector3(347,0,0));
	}
}
