/*
 * Fills the first-purchase offer labels from the shared first-pay data in Start, and on pay opens
 * the payment view for that offer before closing itself. The chips total is the purchase amount
 * plus the bonus, e.g. amount 10000 and reward 5000 show 15000.
 */
using UnityEngine;

public class FirstPayView : MonoBehaviour {
	
	//首冲1
	public UILabel LbDiscript1;
	//首冲2
	public UILabel LbDiscript2;
	public UILabel LbPrice;
	public UILabel LbNewChips;
	
	private FirstPay payData;
	
	void Start () {
		payData = AppController.Instance.XData.mFirstPay;
		
		LbDiscript1.text = string.Format ("首次充值{0}或以上，加送[E6E60B]{1}[-]筹码!", payData.pay.Price ,payData.rewardChips);
		LbDiscript2.text = string.Format ("充值成功后，系统自动赠送[ffee31]{0}[-]筹码", payData.rewardChips);
		LbPrice.text = string.Format ("{0} =", payData.pay.Price);
		LbNewChips.text = ( payData.pay.Amount + payData.rewardChips).ToString();
	}
	
	void onClickPay ()
	{
		//首冲内容内嵌到付费界面
		UIManager.CreatePaymentView (payData.pay);
		onClickClose();
	}

	void onClickClose ()
	{
		SoundEffect.PlayBtnEffect ();
		UIManager.Instance.CloseAndDispose (gameObject, "firstPay/FirstPayView");
	}
}
