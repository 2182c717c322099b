/*
 * Fills one chip shop tile from a ChipData and opens payment for that chip when the tile is
 * bought. A non-empty labelStr switches the tile to the highlighted background and shows the
 * HotItem badge. SetContext must run before a buy click, because onClickBuy passes the stored chip
 * on to the payment view.
 */
using Elvevex.Events;
using UnityEngine;

public class ChipShopItem : MonoBehaviour 
{
	public UISprite Background;
	public GameObject HotItem;
	public UILabel hotStr;
	public UISprite GoodsIcon;
	public UILabel LbGoods;
	public UILabel LbPrice;
	public UILabel LbOldAmount;
	public UILabel LbRedline;
	
	private ChipData theChip;

	public void SetContext(ChipData chip)
	{	
		this.theChip = chip;
		LbGoods.text = theChip.Amount.ToString();
		GoodsIcon.spriteName = "ChipShop_icon_" + theChip.Icon;
		GoodsIcon.MakePixelPerfect();
		LbPrice.text = theChip.Price + string.Empty;
		LbPrice.color = new Color(0.874f, 0.898f, 1);
		LbOldAmount.text = theChip.OldAmount;
        LbOldAmount.color = new Color(0.874f, 0.898f, 1);
        // The red line is shown only when an old amount exists, so a chip without OldAmount gets
        // no strike-through over an empty label.
        LbRedline.gameObject.SetActive(!string.IsNullOrEmpty(theChip.OldAmount));
		hotStr.text = theChip.labelStr;
		
        if (!string.IsNullOrEmpty(theChip.labelStr))
        {
            HotItem.SetActive(true);
			Background.spriteName = "ChipShop_Bg3";
			LbGoods.color = new Color(0.082f, 0.286f, 0.102f);
        }
        else
        {
            HotItem.SetActive(false);
			Background.spriteName = "ChipShop_Bg2";
			LbGoods.color = new Color(0.212f, 0.278f, 0.592f);
        }
	}
	
	private void onClickBuy()
	{
		SoundEffect.PlayBtnEffect();
        //打开支付界面
		UIManager.CreatePaymentView(theChip);
    }

    /// <summary>
    /// Numbers above 10000 are shown in units of 10000 with the 万 suffix: 30000 gives "3万" and
    /// 15000 gives "1.5万". 10000 itself stays "10000" because the test is strictly greater.
    /// </summary>
    private string getNumberText(int number)
    {
        if (number > 10000)
        {
            return string.Format("{0}万", number%10000==0?(number / 10000).ToString():(number/10000.0).ToString("f1"));
        }
        return number.ToString();
    }
}
