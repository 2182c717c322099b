/*
 * Shows the money rooms as a row of cards that fly in one by one, highlights the room that fits
 * the player's chips, and keeps the cards and chip label current. Start works out the fit index
 * before building the cards, because the fly-in coroutine and SetContexts both read it.
 * Player-info events and online-count replies from the server both end in SetContexts, which
 * pushes each place into its card. The listeners added in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using data;
using Elvevex.Net;
using Elvevex.Events;
public class HallBattleView : MonoBehaviour {

    public GameObject levelGroupGO;
    private HallBattleViewItem[] Items;
    private UIDraggablePanel dragPanel;
    private UIGrid grid;

	public AnimationOrder ruleBar;
    private AppController app;
    public UILabel chipTxt;
    public UILabel settingsTxt;
    public UILabel hintTxt;
    private RandomHintStr hintStr;
    private int indexOfTween = 0;
    private int fitIndex;
	void Awake () {
        app = AppController.Instance;
        UIManager.RegistListener("update_player_info", onUIUpdateHandler);
        SocketManager.RegistListener(CmdServer.Cmd_Online_Count_New, onServerHandler);

        dragPanel = levelGroupGO.GetComponent<UIDraggablePanel>();
        grid = levelGroupGO.GetComponent<UIGrid>();
    }
	// Use this for initialization
	void Start () {      
        hintStr = new RandomHintStr();       
        startHint();
		SoundEffect.PlayHallNoise(true);
        fitIndex = getFitIndex();
        createItems();

        SocketManager.Instance.Sender.sendGameOnline(AppController.Instance.Player.Mid);
	}

    private void startHint(){
        // Cancelling first stops a second call from stacking another repeat; the first hint shows
        // after 0.1 s, then a new one every 3 s.
        CancelInvoke("setHintTxt");
        this.InvokeRepeating("setHintTxt", 0.1f, 3.0f);
    }
    private void setHintTxt(){
        hintTxt.text = hintStr.getRandomStr();
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy() {
        this.CancelInvoke("setHintTxt");
        UIManager.RemoveListener("update_player_info", onUIUpdateHandler);
        SocketManager.RemoveListener(CmdServer.Cmd_Online_Count_New, onServerHandler);
    }

    void onServerHandler(IEventData<CmdServer> data) {
        // The reply carries an array of maps, and only the first map is read; it is keyed by place
        // ID as a string, e.g. "3" for place 3.
        EventData<CmdServer, Dictionary<string, int>[]> onlineCountData = (EventData<CmdServer, Dictionary<string, int>[]>)data;
        Dictionary<string, int> OnlineCount = onlineCountData.Data[0];
        List<GamePlace> MoneyPlaces = app.XData.PlaceData.MoneyPlaces;
        for (int i = 0; i < MoneyPlaces.Count; i++) {
            GamePlace place = MoneyPlaces[i];
            int pid = place.PlaceId;
            // A place that is absent from the map keeps its previous count.
            if (OnlineCount.ContainsKey(pid.ToString())) {
                place.OnlineCount = OnlineCount[pid.ToString()];
            }
            // Writing the place back stores the change if GamePlace is a value type; for a
            // reference type it reassigns the same object.
            MoneyPlaces[i] = place;
        }

        SetContexts();
    }

    void onUIUpdateHandler(IEventData<String> e) {
        SetContexts();
    }

    void SetContexts() {
        DebugUtils.Log("SetContexts", null);
        chipTxt.text = Helper.getNumberStr(app.Player.Money);
        List<GamePlace> MoneyPlaces = app.XData.PlaceData.MoneyPlaces;
        int placeCount = MoneyPlaces.Count;
        int itemCount = Items.Length;
        
        // Only the first min(places, cards) entries are filled, and fitIndex -1 highlights no
        // card.
        for (int i = 0; i < placeCount; i++) {
            if (i < itemCount) {
                Items[i].SetContext(MoneyPlaces[i], fitIndex == i);
            }
        }
    }

    void setDragPanel(float v) {
        dragPanel.SetDragAmount(v, 0, false);
    }

    void onRecharge() {
		SoundEffect.PlayBtnEffect ();
        UIManager.ShopPaymentView();
    }

	void onClickRule () {
		ruleBar.Show ();
	}

    void closeView() {
        SoundEffect.PlayBtnEffect();
        if (SoundEffect.Instance != null) {
			SoundEffect.PlayHallMusic();
		}
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(this.gameObject, "hallBattle/chipsRoomView");
        iTween.Stop(this.gameObject);
    }
    private void createItems() {
        // The grid and drag panel stay off during the fly-in so they do not move the cards; each
        // card starts out of view at x 2000.
        dragPanel.enabled = false;
        grid.enabled = false;        
        indexOfTween = 0;
        int values = app.XData.PlaceData.MoneyPlaces.Count;
        Items = new HallBattleViewItem[values];
        for (int i = 0; i < values; ++i) {
            HallBattleViewItem go = UIManager.Instance.CreateView<HallBattleViewItem>("hallBattle/roomLevel",
            levelGroupGO.transform, UIManager.UILayer.LayerBaseUI, "roomLevel_" + i);
            go.transform.localPosition = new Vector3(2000f, 0f, 0f);
            Items[i] = go;
        }
        StartCoroutine(onTweenItems());
    }

    private IEnumerator onTweenItems() {
        // Recursive coroutine: each step tweens card i to x = 396·i over 0.3 s, waits 0.1 s and
        // starts the next step. When fitIndex exceeds 2, the last three cards are not tweened. For
        // example, 6 cards with fitIndex 4 tweens cards 0 to 2. With no places it finishes at
        // once.
        if (indexOfTween >= Items.Length - (fitIndex > 2 ? 3 : 0)) {
            dragPanel.enabled = true;
            grid.enabled = true;
            SetContexts();
            // Here fitIndex is at least 3, so the drag amount always runs from 0 to 1 in 0.2 s
            // through setDragPanel, which scrolls the row to its end.
            if (fitIndex >= 3) {
                iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", fitIndex >= 2 ? 1:0, "time", 0.2f, "onupdate", "setDragPanel"));
            }
        } else {
            TweenPosition.Begin(Items[indexOfTween].gameObject, 0.3f, new Vector3(396 * indexOfTween, 0, 0));
            yield return new WaitForSeconds(0.1f);
            indexOfTween++;
            StartCoroutine(onTweenItems());
        }
    }

    private int getFitIndex() {
        // If the player holds less than the last place's MaxChips, the last index is chosen.
        // Otherwise the places are scanned from the end for the first one that CheckGamePlace
        // accepts. For example, 5 places, 8000 chips and a last MaxChips of 10000 give 4. It
        // returns -1 for an empty list or when no place qualifies.
        List<GamePlace> MoneyPlaces = app.XData.PlaceData.MoneyPlaces;
        int placeCount = MoneyPlaces.Count;
        GamePlace place;
        if (placeCount > 0) {
            place = MoneyPlaces[placeCount - 1];
            PlayerData player = app.Player;
            if (player.Money < place.MaxChips) {
                return placeCount - 1;
            }
        }
        for (int i = placeCount - 1; i >= 0; --i) {
            place = MoneyPlaces[i];
            if (app.XData.CheckGamePlace(place) == RoomLimit.Success) {
                return i;
            }
        }
        return -1;
    }
}
