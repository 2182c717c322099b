/*
 * Popup for a locked group, built by StandAloneGView.getUnlockGroup. showClear picks the buttons
 * from type (3 not enough stars, 4 can unlock, 2 not enough chips) and fills the star and chip
 * labels. It also keeps the chip price and the group for the button handlers. Unlock either
 * deducts cached money offline or sends all stand-alone data to the server. Fight broadcasts
 * enter_room_model, and shop opens the Payment entry chosen in showClear. Unlock and fight close
 * the popup first.
 */
using UnityEngine;
using data;

public class StandAloneTipsView : MonoBehaviour
{
    public GameObject clearButton;
    public GameObject fightButton;
    public GameObject shopButton;

    public UILabel titleLabel;
    public UILabel starLabel;
    public UILabel chipLabel;
    public UILabel shopLabel;

    private StandAloneGroupData standAloneGroupData;
    private int payIndex = 0;
    private long unlockNeedMoney;

    private void Start()
    {
    }

    private void Update()
    {
    }

	public void showClear(int type, int nowStar, int maxStar, int groupMaxStar, long mixMoney, long selfMoney, StandAloneGroupData standAloneGroupData)
	{
		unlockNeedMoney = mixMoney;
		GetComponent<AnimationPopup>().show();
		this.standAloneGroupData = standAloneGroupData;
		// isAllStar is taken before nowStar is clamped to maxStar.
		bool isAllStar = nowStar >= groupMaxStar;
		nowStar = nowStar >= maxStar ? maxStar : nowStar;
		NGUITools.SetActive(clearButton, false);
		NGUITools.SetActive(fightButton, false);
		NGUITools.SetActive(shopButton, false);
		if (type == 3 || type == 4)
        {
			NGUITools.SetActive(clearButton, true);
			// For type 3 the unlock button is shown but disabled.
			if (type == 3) UIButton.setIsEnabled(clearButton, false);
			titleLabel.text = "解锁关卡";
		} else
		{
			NGUITools.SetActive(fightButton, true);
			NGUITools.SetActive(shopButton, true);
			// Steps through Payment cyclically: with three entries, payIndex goes 0, 1, 2, then
			// back to 0.
			payIndex = payIndex == AppController.Instance.XData.Payment.Length - 1 ? 0 : ++payIndex;
			ChipData data = AppController.Instance.XData.Payment[payIndex];
			shopLabel.text = string.Format("= {0}", data.Price);
			titleLabel.text = "您的筹码不足";
		}
		string starText = string.Empty;
		string chipText = string.Empty;
		if (isAllStar)
		{
			starText = "[ffe400]" + (groupMaxStar / 2f) + "[-]/" + (groupMaxStar / 2);
			chipText = "0";
		}
        else
        {
            // Values are in half-star units, so nowStar 14 and maxStar 20 show 7/10. The maximum
            // uses integer division.
            starText = "[ffe400]" + (nowStar / 2f) + "[-]/" + (maxStar / 2);
            chipText = mixMoney.ToString();
        }
		starLabel.text = starText;
		chipLabel.text = chipText;
	}

	/// <summary>
	/// 尝试解锁关卡
	/// </summary>
	private void onClearLevel()
	{
		// onCloseTips clears only the UI references, and Destroy takes effect later, so
		// standAloneGroupData and unlockNeedMoney are still readable here.
		onCloseTips();
		if (AppConfig.Instance.NetworkReach == NetworkReachability.NotReachable)
		{
            long money = PlayerCache.UserMoney;
            PlayerCache.UserMoney = money - unlockNeedMoney;
            AppController.Instance.XConfig.standAloneConfig.setOffLineGroupRecord(standAloneGroupData.groupID);
		} else
		{
			LoaderManager.Instance.PhpCaller.SendAllStandAloneData(standAloneGroupData.groupID, AppController.Instance.XConfig.standAloneConfig.getStandAloneAllData());
		}
	}
	/// <summary>
	/// 尝试挑战
	/// </summary>
    private void onFightLevel()
    {
        onCloseTips();
        UIManager.Instance.Message.Boardcast("enter_room_model");
    }

	/// <summary>
	/// 尝试购买
	/// </summary>
    private void onShopLevel()
    {
        SoundEffect.PlayBtnEffect();
        ChipData data = AppController.Instance.XData.Payment[payIndex];
        UIManager.CreatePaymentView(data);
    }

	private void onCloseTips()
    {
        SoundEffect.PlayBtnEffect();
        clearButton = null;
        fightButton = null;
        shopButton = null;
        titleLabel = null;
        starLabel = null;
        chipLabel = null;
        shopLabel = null;
        Destroy(gameObject);
    }
}
