/*
 * Offers chips for sale in two modes. SetContext() is for a bankrupt player and starts at the
 * first payment option; SetContext(roomId) is for a player short of a room's minimum and picks a
 * fitting option. The player can cycle through the options and buy the selected one, or close the
 * view and go to the task view or send a room broadcast.
 */
using UnityEngine;

public class BankruptView : MonoBehaviour {
	public UISprite SpTitle;
	public UILabel LbTitle;
	public UILabel LbDescript;
	public UILabel LbChipsLabel;
	public UILabel LbPriceLabel;
	public GameObject brankruptItem;
	public GameObject noEnoughItem;
	
	/// <summary>
	/// Cached in Awake, so both SetContext overloads depend on Awake having run first.
	/// </summary>
	private ChipData[] payments;
	private int payIndex;
	
	private float bFreeTime;
	private int bFreeCount;
	
	private AppController app;
	private int status;
	
	void Awake(){
		app = AppController.Instance;
		payments = app.XData.Payment;
	}
	
	public void SetContext() {
		SpTitle.spriteName = "icon_bankrupt";
		LbTitle.text = "你破产了";
		LbDescript.text = "立即补充筹码，把失去的赢回来！";
		
		payIndex = 0;
		ChipData cdata = payments[payIndex];
		LbChipsLabel.text = cdata.Amount.ToString();
		LbPriceLabel.text = string.Format("={0}", cdata.Price);
		
		NGUITools.SetActive(brankruptItem, true);
		NGUITools.SetActive(noEnoughItem, false);
	}
	
	public void SetContext(int roomId){
		SpTitle.spriteName = "icon_lackChip";
		LbTitle.text = "筹码不足";
		GamePlace gp = app.XData.PlaceData.GetPlaceById(roomId);
		LbDescript.text = string.Format("您至少需要[ffee31]{0}[-]筹码才能进入[ffee31]{1}[-]!", gp.MinChips, gp.PlaceName);
		
		ChipData chipData = app.XData.GetFitPaymentData(gp.MinChips);
		LbChipsLabel.text = chipData.Amount.ToString();
		LbPriceLabel.text = string.Format("={0}", chipData.Price);
		// Stores the chosen option's position so later cycling and buying continue from it; this
		// relies on GetFitPaymentData returning an entry of that same array.
		payIndex = System.Array.IndexOf<ChipData>(app.XData.Payment, chipData);
		
		NGUITools.SetActive(brankruptItem, false);
		NGUITools.SetActive(noEnoughItem, true);
	}
	
	void onClickSwitchPrice() {
		
		// Wraps around: with three options the index goes 0, 1, 2, then back to 0.
		payIndex = payIndex == payments.Length - 1 ? 0 : payIndex += 1;
		ChipData cdata = payments[payIndex];
		LbChipsLabel.text = cdata.Amount.ToString();
		LbPriceLabel.text = string.Format("= {0}", cdata.Price);
	}
	
	void onClickBuy() {
		SoundEffect.PlayBtnEffect();
		ChipData data = payments[payIndex];
		
		UIManager.CreatePaymentView(data);
	}
	
	private void onClose() {
		
		SoundEffect.PlayBtnEffect();
		
		UIManager.Instance.CloseAndDispose(gameObject, "bankrupt/BankruptView");
	}
	
	private void onGetBccoin() {
		onClose();
		TaskView Tview = UIManager.Instance.CreateUI<TaskView>("task/TaskView",
			transform.parent, true, UIManager.UILayer.LayerDialog, true);
		Tview.setBoxView(2);
	}
	
	private void onGetChip() {
		onClose();
		UIManager.Instance.Message.Boardcast("enter_room_model");
	}
	
	private void OnDestroy() {
		app = null;
	}
}
