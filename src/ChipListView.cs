/*
 * Shows the chip reward cards for first payment, daily sign-in and level-up, reading state from
 * the game data once in Start. The first two cards are each drawn as either claimable or already
 * claimed. A click on a claimable card opens the matching shop or sign-in view and closes this
 * one.
 */
using UnityEngine;
using Elvevex.Events;

public class ChipListView : MonoBehaviour {
	
	public UILabel LbFirstpayTitle;
	public UISprite BtnFirstpayBack;
	public UILabel BtnFirstpayLabel;
	public UILabel LbFirstpayTxt;
	public UISprite BgFirstpay;
	public UISprite IconFirstpay;
	
	public UILabel LbDailyTitle;
	public UISprite BtnDailyBack;
	public UILabel BtnDailyLabel;
	public UILabel LbDailyTxt;
	public UISprite BgDaily;
	public UISprite IconDaily;

	public UILabel LbNextTitle;
	public UILabel LbNextLevelValue;
	public UILabel LbNextLevelAward;

	public UISprite[] SpriteLights;
	public UISprite[] bankruptSprs;
	public GameObject[] btnGOs;
	
	private UIManager ui;
	private AppController app;
	private XGameData gameData;
	
	private Color colorGreen = new Color(78 / 255f, 210 / 255f, 110 / 255f);

	void Start() {
		ui = UIManager.Instance;
		app = AppController.Instance;
		gameData = app.XData;

		setContext();
	}

	/// <summary>
	/// Plays the money sound and chip animation, then broadcasts update_player_info so listeners
	/// refresh the player's numbers.
	/// </summary>
	private void onAwardHandler(IEventData<string> data) {
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndGetMoneyEffect);
		UIManager.ShowAnimationChip();
		UIManager.Instance.Message.Boardcast("update_player_info");
	}

	private void setContext() {
		LbFirstpayTitle.text = "首冲";
		LbDailyTitle.text = "每日登陆";

		LbNextTitle.text = "升级奖励";
		
		
		// The reward is divided by 10000 for display, so 50000 chips shows as 5.
		LbFirstpayTxt.text = string.Format("首充≥{0}\n加送{1}万筹码", gameData.mFirstPay.pay.Price, gameData.mFirstPay.rewardChips / 10000f);
		LbDailyTxt.text = "连续登录3-5天\n可获得更多奖励";
		
		// Index 0 of btnGOs, SpriteLights and bankruptSprs belongs to the first-pay card and index
		// 1 to the daily card. The claimed look disables the button, greys the art, dims the
		// button to 0.23 alpha and the text to 0.4, and shows the overlay sprite.
		if (gameData.mFirstPay.HasPayAwards) {
			UIButton.setIsEnabled(btnGOs[0], true);
			BtnFirstpayLabel.text = "领取";
			BgFirstpay.color = IconFirstpay.color = Color.white;
			BtnFirstpayBack.color = colorGreen;
			BtnFirstpayBack.alpha = 1f;
			LbFirstpayTxt.alpha = 1f;
			
			SpriteLights[0].gameObject.SetActive (true);
			
			bankruptSprs[0].gameObject.SetActive(false);
		} else {
			UIButton.setIsEnabled(btnGOs[0], false);
			BtnFirstpayLabel.text = "已领取";
			BgFirstpay.color = IconFirstpay.color = Color.gray;
			BtnFirstpayBack.color = Color.black;
			BtnFirstpayBack.alpha = 0.23f;
			LbFirstpayTxt.alpha = 0.4f;

			SpriteLights[0].gameObject.SetActive (false);

			bankruptSprs[0].gameObject.SetActive(true);
		}
		
		// Same two looks as above, keyed on sign-in status: not yet signed means claimable.
		if (!gameData.IsSign) {
			UIButton.setIsEnabled(btnGOs[1], true);
			BtnDailyLabel.text = "领取";
			BgDaily.color = IconDaily.color = Color.white;
			BtnDailyBack.color = colorGreen;
			BtnDailyBack.alpha = 1f;
			LbDailyTxt.alpha = 1f;
			
			SpriteLights[1].gameObject.SetActive (true);

			bankruptSprs[1].gameObject.SetActive(false);
		} else {
			UIButton.setIsEnabled(btnGOs[1], false);

			BtnDailyLabel.text = "已领取";
			BgDaily.color = IconDaily.color = Color.gray;
			BtnDailyBack.color = Color.black;
			BtnDailyBack.alpha = 0.23f;
			LbDailyTxt.alpha = 0.4f;

			SpriteLights[1].gameObject.SetActive (false);

			bankruptSprs[1].gameObject.SetActive(true);
		}
		
		LbNextLevelValue.text = string.Format("现在等级Lv.{0}\n下一等级奖励", app.Player.Level);
		LbNextLevelAward.text = gameData.LevelUpAward.ToString();
	}

	private void onClickBack() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose(gameObject, "chipList/ChipListView");
	}
	
	/// <summary>
	/// Tells the cards apart by the last character of the clicked object's name, "1" for first pay
	/// and "2" for daily; a click on a card already claimed does nothing.
	/// </summary>
	private void onClickGetChip(GameObject go) {
		string name = go.name;
		if (name.EndsWith("1")) {
			if (gameData.mFirstPay.HasPayAwards) {
				UIManager.ShopPaymentView();
				onClickBack();
			}
		} else if (name.EndsWith("2")) {
			if (!gameData.IsSign) {
				SignInView signView = ui.CreateUI<SignInView>("loginAward/SignInView", 
				transform.parent, false, UIManager.UILayer.LayerWindow, true);
				onClickBack();
			}
		}
	}
	
	void OnDestroy() {
		ui = null;
		app = null;
		gameData = null;
	}
}
