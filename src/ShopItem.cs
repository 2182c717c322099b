/*
 * Shows one shop offer: amount, icon, price, optional old price and hot styling; a click opens the
 * payment view for that offer.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	
	public UISprite Background;
	public UISprite HotSprite;
	public UISprite GoodsIcon;
	public UILabel LbGoods;
	public UILabel LbPrice;
	public UILabel LbPriceTxt;
	public UILabel LbOldPrice;
	public UILabel LbRedline;
	
	private ChipData theChip;

	public void SetContext(ChipData chip) {
		theChip = chip;
		LbGoods.text = getNumberText (theChip.Amount);
		GoodsIcon.spriteName = "icon_" + theChip.Icon;
		GoodsIcon.MakePixelPerfect ();
		// Only a ".00" part is removed: "6.00" shows as 6, while "6.50" stays as is.
		LbPrice.text = theChip.Price.Replace(".00","");
		// Places the label just right of the price text, using the price label's rendered width
		// times its scale.
		LbPriceTxt.transform.localPosition = new Vector3 (
			LbPrice.transform.localPosition.x+LbPrice.relativeSize.x*LbPrice.transform.localScale.x,
			-29,
			-1
			);
		LbOldPrice.text = string.Format ("原价:{0}", theChip.OldPrice);
		
		HotSprite.gameObject.SetActive(theChip.IsHot);
		
		if (theChip.IsHot)
		{
			Background.spriteName = "bg_hot";
			LbOldPrice.color = new Color(44/255f,70/255f,16/255f);			
			LbPrice.color	 = new Color(44/255f,70/255f,16/255f);
		}
		else
		{
			Background.spriteName = "bg_normal";
			LbOldPrice.color = new Color(34/255f,64/255f,91/255f);			
			LbPrice.color	 = new Color(34/255f,64/255f,91/255f);
		}
		
		// The old price and its red line show only when OldPrice is not empty.
		bool hasOldPrie = !string.IsNullOrEmpty(theChip.OldPrice);
		LbOldPrice.gameObject.SetActive(hasOldPrie);
		LbRedline.gameObject.SetActive(hasOldPrie);
	}
	
	private void onClickBuy() {
		SoundEffect.PlayBtnEffect();
		UIManager.CreatePaymentView(theChip);
	}
	
	private string getNumberText(int number)
	{
		// Above 10000 the amount is shown in 万: 20000 gives "2万" and 15000 gives "1.5万", while
		// exactly 10000 stays "10000".
		if (number > 10000)
		{
			return string.Format("{0}万", number % 10000 == 0 ? (number / 10000).ToString() : (number / 10000d).ToString("f1"));
		}
		else
		{
			return number.ToString();
		}
	}
	
}
