/*
 * Runs the exchange screen. Start registers UI and HTTP listeners and requests the config, whose
 * reply fills the item cards and the lottery cost. An item click, broadcast by a card, or a
 * lottery click checks the player's tickets, sets isDoing and sends a request; the reply clears
 * isDoing and opens the award popup. OnDestroy removes each listener Start added, key for key.
 */
using UnityEngine;
using System.Collections.Generic;
using Elvevex.Events;

public class ExchangeView : MonoBehaviour {
	
	public GameObject ItemContainer;
	public GameObject LotterContainer;
	public GameObject WaitingSprite;

	public GameObject AwardContainer;
	public GameObject AwardBackground;
	public UILabel LbAwardText;
	public UISprite AwardCueSprite;
	public UISprite AwardChipsSprite;
	
	public BoardcastView Boardcast;
	public ExchangeViewItem[] Items;
	public GameObject ObjChest;

	public UILabel LbLotteryText;
	public UILabel LbMyBcoinsText;

	private AppController app;
	private HttpCaller http;
	
	/// <summary>
	/// Ticket cost of one lottery draw, read from the config reply; stays 0 until that reply
	/// arrives.
	/// </summary>
	private int lotterFree;
	
	private TweenRotation twChest;
	
	/// <summary>
	/// Set when an exchange or lottery request goes out and cleared when its reply arrives; while
	/// set, both click paths only show a tip.
	/// </summary>
	private bool isDoing;
	
	void Start() {
		app = AppController.Instance;
		http = LoaderManager.Instance.PhpCaller;
		
		// Type 4 makes the ticker show only broadcasts tagged 4, with this line as its default.
		Boardcast.SetContext(4, "欢迎来到兑奖中心，抽奖更有惊喜哦！");
		
		AwardContainer.SetActive(false);
		AwardBackground.SetActive(false);

		UIManager.RegistListener("exchange_item", new EventMessage<string>.MessageHandler(onUIManagerHandler));
		UIManager.RegistListener("update_player_info", new EventMessage<string>.MessageHandler(onUIManagerHandler));

		LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=getExchangeConfig", new EventMessage<string>.MessageHandler(onHttpHandler));
		LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=newExchange", new EventMessage<string>.MessageHandler(onHttpHandler));
		LoaderManager.RegistListener("?m=exchange&p=exchange&cmd=lotteryExchange", new EventMessage<string>.MessageHandler(onHttpHandler));
		
		// Hides the items and lottery until the config reply calls setContext.
		setWaiting(true);
		
		http.CallExchangeConfig();
	}
	
	void OnDestroy() {
		UIManager.RemoveListener("exchange_item", new EventMessage<string>.MessageHandler(onUIManagerHandler));
		UIManager.RemoveListener("update_player_info", new EventMessage<string>.MessageHandler(onUIManagerHandler));

		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=getExchangeConfig", new EventMessage<string>.MessageHandler(onHttpHandler));
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=newExchange", new EventMessage<string>.MessageHandler(onHttpHandler));
		LoaderManager.RemoveListener("?m=exchange&p=exchange&cmd=lotteryExchange", new EventMessage<string>.MessageHandler(onHttpHandler));
	}
	
	/// <summary>
	/// Shows text first in the ticker, before its welcome line.
	/// </summary>
	public void SetContext(string text) {
		Boardcast.gameObject.SendMessage("setMessage", text);
	}
	
	private void onUIManagerHandler(IEventData<string> e) {
		switch (e.EventKey) {
			case "exchange_item":
				EventData<string, Dictionary<string, object>> data1 = (EventData<string, Dictionary<string, object>>)e;
				onExchangeItem(data1.Data);
				break;
			case "update_player_info":
				LbMyBcoinsText.text = string.Format("当前星河币：{0}", app.Player.Ticket);
				break;
			default:
				break;
		}
	}

	private void onHttpHandler(IEventData<string> e) {
		switch (e.EventKey) {
			case "?m=exchange&p=exchange&cmd=getExchangeConfig":
				EventData<string, Dictionary<string, object>> data1 = (EventData<string, Dictionary<string, object>>)e;
				setContext(data1.Data);
				break;
			case "?m=exchange&p=exchange&cmd=newExchange":
			// Both replies share one award popup path.
			case "?m=exchange&p=exchange&cmd=lotteryExchange":
				isDoing = false;
				EventData<string, Dictionary<string, object>> data2 = (EventData<string, Dictionary<string, object>>)e;
				setAwardContext(data2.Data);
				break;
			default:
				break;
		}
	}
	
	private void setContext(Dictionary<string, object> data) {
		setWaiting(false);
		if (data.ContainsKey("lotteryFree")) {
			lotterFree = System.Convert.ToInt32(data["lotteryFree"]);
			LbLotteryText.text = string.Format("消耗{0}星河币", lotterFree);
		}
		LbMyBcoinsText.text = string.Format("当前星河币：{0}", app.Player.Ticket);
		
		if (data.ContainsKey("list")) {
			// Fills cards by index up to Items.Length, so the list needs at least as many entries
			// as there are cards; extra entries are ignored.
			object[] list = data["list"] as object[];
			int count = Items.Length;
			for (int i = 0; i < count; i++) {
				Items[i].SetContext(list[i] as Dictionary<string, object>);
			}
		}
	}

	private void setWaiting(bool isWaiting) {
		WaitingSprite.SetActive(isWaiting);
		ItemContainer.SetActive(!isWaiting);
		LotterContainer.SetActive(!isWaiting);
	}
	
	private void setAwardContext(Dictionary<string, object> data) {
		
		int type = System.Convert.ToInt32(data["type"]);
		switch ((ProductType)type) {
			case ProductType.Chips:
				
				AwardCueSprite.gameObject.SetActive(false);
				AwardChipsSprite.gameObject.SetActive(true);

				// Shows the money value from the reply as sent, with no conversion.
				LbAwardText.text = string.Format("恭喜你获得\n[FFF01B]{0}[-]筹码", data["money"]);
				break;
			case ProductType.Props:
				// The cue list must already be a CueGoodsOwned array; the as-cast gives null for
				// any other type, and then only the sprite visibility changes.
				CueGoodsOwned[] cues = data["cues"] as CueGoodsOwned[];
				if (cues != null && cues.Length > 0) {
					CueGoodsOwned cue = cues[0];
					AwardCueSprite.atlas = OutResourse.Instance.GetCueSpriteByName(cue.cueImageName);
					AwardCueSprite.spriteName = cue.cueImageName;
					AwardCueSprite.MakePixelPerfect();
					
					LbAwardText.text = string.Format("恭喜你获得\n[FFF01B]{0}[-]", cue.name);
				}
				
				AwardCueSprite.gameObject.SetActive(true);
				AwardChipsSprite.gameObject.SetActive(false);
				break;
			default:
				break;
		}
		
		// For a type other than chips or props, the popup still opens with whatever text and
		// sprites it showed last.
		AwardContainer.SetActive(true);
		AwardBackground.SetActive(true);
		// Starts from zero scale so TweenScale grows the popup to full size over 0.4 seconds.
		AwardContainer.transform.localScale = Vector3.zero;
		
		TweenScale.Begin(AwardContainer, 0.4f, Vector3.one);
		// Stops the lottery swing and resets the chest to zero rotation before the popup shows.
		if (twChest != null) {
			twChest.enabled = false;
		}
		
		ObjChest.transform.eulerAngles = Vector3.zero;
	}
	
	private void onExchangeItem(Dictionary<string, object> data) {
		if (isDoing) {
			UIManager.ShowSystemTips("正在兑换...", UIManager.SystemTipType.CommonType);
			return;
		}
		// Cost and pid come from the card's own config entry, both converted to int.
		if (app.Player.Ticket < System.Convert.ToInt32(data["cost"])) {
			showBcoinsNotEnoughDlg();
			return;
		}
		isDoing = true;
		http.CallExchangeItem(System.Convert.ToInt32(data["pid"]));
	}
	
	public void onClickAward() {
		AwardContainer.SetActive(false);
		AwardBackground.SetActive(false);
	}
	
	private void onClickLottery() {
		SoundEffect.PlayBtnEffect();
		if (isDoing) {
			UIManager.ShowSystemTips("正在兑换...", UIManager.SystemTipType.CommonType);
			return;
		}

		if (app.Player.Ticket < lotterFree) {
			showBcoinsNotEnoughDlg();
			return;
		}
		isDoing = true;
		// The chest swings ping-pong between z=340 and z=20, that is 20 degrees either side of
		// upright, each leg taking 0.15 seconds.
		twChest = TweenRotation.Begin(ObjChest, 0.15f, ObjChest.transform.localRotation);
		twChest.enabled = true;
		twChest.from = new Vector3(0f, 0f, 340f);
		twChest.to = new Vector3(0f, 0f, 20f);
		twChest.style = UITweener.Style.PingPong;

		// Sends the lottery request half a second later so the swing is seen first; isDoing
		// already blocks repeat clicks in the meantime.
		Invoke("callLottery", 0.5f);
	}
	
	private void callLottery() {
		http.CallExchangeLottery();
	}
	
	private void onClickClose() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose("exchange/ExchangeView");
	}
	
	/// <summary>
	/// The dialog's delegate closes this view and opens the task view with setBoxView(2).
	/// </summary>
	private void showBcoinsNotEnoughDlg () {
		UIManager.ShowConfirmDlg("星河币不足，快去做日常任务赚取星河币吧！", "确定", "取消",
              	null, delegate() {
			UIManager.Instance.CloseAndDispose("exchange/ExchangeView");
			TaskView Tview = UIManager.Instance.CreateUI<TaskView>("task/TaskView",
				transform.parent, true, UIManager.UILayer.LayerDialog, true);
			Tview.setBoxView(2);
		});
	}
}
