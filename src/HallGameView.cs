/*
 * Hall mode picker: three entry items slide in on Start, socket updates feed the online and match
 * player counts, and buttons open the battle, match or single-player views. Single-player entry
 * parses the stand-alone XML once. It then either opens the stand-alone view at once or first
 * requests server data and waits for ek_load_stand_alone_complete. Start also honours an
 * auto-enter request left for the hall.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;
using data;

public class HallGameView : MonoBehaviour
{
	public UILabel LbOnlineCount;
	public UILabel LbMatchCount;
	public GameObject[] ObjItems;

	private AppController app;
	private LoaderManager loader;
	private UIManager ui;
	private StandAloneView standAloneView;

	void Awake ()
	{
		app = AppController.Instance;
		loader = LoaderManager.Instance;
		ui = UIManager.Instance;
	}
	// Use this for initialization
	void Start ()
	{
		loader.Resourse.AddResourse<GameObject>("hallGame/HallGameView",gameObject);
		SocketManager.RegistListener (CmdServer.Cmd_Online_Count_New, onServerHandler);
		LoaderManager.Instance.Message.AddListener("?m=singlemode&p=gateway&cmd=getSingle"
                ,onLoadSAPhpComplete);
        LoaderManager.Instance.Message.AddListener("ek_load_stand_alone_complete",onLoadStandAloneComplete);
        dealWithAutoEnterModel();
		StartCoroutine(onTweenItems());
    }

    private void noticeGuideToRoom()
    {
        UIManager.Instance.Message.Boardcast("new_hand_guide_to_room");
    }

	private IEnumerator onTweenItems ()
	{
		// Items slide in 0.1 seconds apart, so ObjItems needs at least three entries. The guide
		// notice fires 0.3 seconds in, as the first tween ends.
		TweenPosition.Begin(ObjItems[0],0.3f,new Vector3(-421,12,0));
        Invoke("noticeGuideToRoom", 0.3f);
		yield return new WaitForSeconds(0.1f);
		TweenPosition.Begin(ObjItems[1],0.3f,new Vector3(-14,12,0));
		yield return new WaitForSeconds(0.1f);
		TweenPosition.Begin(ObjItems[2],0.3f,new Vector3(396,12,0));
	}

	void OnDestroy ()
	{
		SocketManager.RemoveListener (CmdServer.Cmd_Online_Count_New, onServerHandler);
		LoaderManager.Instance.Message.RemoveListener("?m=singlemode&p=gateway&cmd=getSingle"
                ,onLoadSAPhpComplete);
		LoaderManager.Instance.Message.RemoveListener("ek_load_stand_alone_complete",onLoadStandAloneComplete);
        CancelInvoke("noticeGuideToRoom");
	}

	private void onServerHandler (IEventData<CmdServer> data)
	{
		if(data.EventKey == CmdServer.Cmd_Online_Count_New)
		{
			EventData<CmdServer, Dictionary<string, int>[]> e = data as EventData<CmdServer, Dictionary<string, int>[]>;
			setOnlineContext(e.Data);
		}
	}

	private void setOnlineContext (Dictionary<string, int>[] online)
	{
		// Each array entry is one category, and its values are summed: entry 0 feeds the online
		// label, entry 1 is dropped, and entry 2 feeds the match label. For example,
		// [{a:3,b:4},{g:9},{m:5}] shows 7 online and 5 in matches.
		int onlineType = online.Length;
		int value = 0;
		for(int i = 0; i < onlineType; i++)
		{
			foreach(int v in online[i].Values)
			{
				value += v;
			}
			if(i == 0)
			{
				LbOnlineCount.text = value.ToString();
				value = 0;
			}
			if(i == 1)
			{
				//ignore group online
				value = 0;
			}
			if(i == 2)
			{
				LbMatchCount.text = value.ToString();
			}
		}
	}

	//=========================↓interation ↓========================
	private void playOnlineGame()
	{
		SoundEffect.PlayBtnEffect();
		ui.CreateUI<HallBattleView>("hallBattle/chipsRoomView" , transform.parent, true, UIManager.UILayer.LayerWindow, true);
	}

	private void onClickSingle ()
	{
		SoundEffect.PlayBtnEffect();
        enterSingleMode();
	}

	private void onClickMatch ()
	{
		SoundEffect.PlayBtnEffect();
		ui.CreateUI<HallMatchView>("hallMatch/MatchRoomView" , transform.parent, true, UIManager.UILayer.LayerWindow, true);
	}

	private void enterSingleMode()
	{
        //if has standaloneXmlRes
        if (OutResourse.Instance.ResStandAloneConfig != null)
        {
            //load xml data
            if(!app.XConfig.standAloneConfig.LoadXmlData)
                app.XConfig.standAloneConfig.SetConfig(XmlHelper.Parse(OutResourse.Instance.ResStandAloneConfig));
        
            //dealwith autoenter 
            var backhallData = app.XData.backHallAutoEnterData;
            // The XML is parsed only once, as tracked by LoadXmlData. The view opens at once when
            // returning for a level, or for a group once server data is loaded; otherwise that
            // data is requested first.
            if ( (backhallData.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_GROUP && app.XConfig.standAloneConfig.LoadPhpData)
            || backhallData.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL)
            {
                onLoadStandAloneComplete(null);
            }
            else
            {
                //load php data
                LoaderManager.Instance.PhpCaller.SendGetStandAlone();
            }
        }
        else
        {
            //jump directly
            GameConfig.gamePlace = new GamePlace();
		    // Without the stand-alone resource, a practice place is set up and scene 2 is loaded,
		    // but only from scene 1.
		    GameConfig.gamePlace.PlaceType = GameType.Practice;
		    GameConfig.gamePlace.TableID = 1;
		    GameConfig.gamePlace.TableBkID = 3;
		    if(Application.loadedLevel == 1)//hall
		    {
		    	Application.LoadLevel(2);//game
		    }
        }
	}

	private void onLoadStandAloneComplete(IEventData<string> data)
	{
		// The last argument is false when called directly with null from enterSingleMode, and true
		// when raised by the loader event.
		standAloneView = ui.CreateUI<StandAloneView>("standAlone/StandAloneView" , transform.parent, true, UIManager.UILayer.LayerWindow, !(data == null));
		standAloneView.show();
	}

	private void onLoadSAPhpComplete (IEventData<string> e)
	{
		EventData<string, Dictionary<string, object>[]> ed = e as EventData<string, Dictionary<string, object>[]>;
		// Stores the server stand-alone records in config. enterSingleMode checks LoadPhpData
		// before requesting them again.
		app.XConfig.standAloneConfig.setPhpRecord(ed.Data);
	}

    private void dealWithAutoEnterModel()
    {
        var backhallData = app.XData.backHallAutoEnterData;
        // Stand-alone auto-entry reuses enterSingleMode, and quick play broadcasts
        // enter_room_model with no room. Other values do nothing.
        if (backhallData.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_GROUP
            || backhallData.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL)
        {
            enterSingleMode();
        }
        else if (backhallData.autoEnter == BACK_TO_HALL_ENTER.QUICK_PLAY_GAME)
        {
            UIManager.Instance.Message.Boardcast("enter_room_model");
        }
    }
}
