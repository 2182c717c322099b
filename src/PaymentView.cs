/*
 * Shows the payment methods for one product and starts the chosen payment. SetContext adds a
 * button for each pay mode that is neither filtered nor SMS, and folds a supported SMS mode into
 * the template button PayItem, which reports mode 0. A choice, from a click or made automatically,
 * arrives as "payment_selected"; mode 0 is swapped for the stored SMS mode before PaymentHelper
 * starts the payment. A waiting state then replaces the buttons until a result event arrives or
 * ten seconds pass. Listeners are added in Awake and removed in OnDestroy.
 */
using Elvevex.Events;
using System.Collections.Generic;
using UnityEngine;

public class PaymentView : MonoBehaviour 
{
	public UILabel LbName;
	public UILabel LbPrice;
	public UIGrid Contain;
	public PaymentItemView PayItem;
	public GameObject ObjWaiting;

	private IProductData product;
	/// <summary>
	/// Holds the last supported SMS mode met in ListPayMode; 0 means none was found, and then the
	/// SMS button is hidden.
	/// </summary>
	private int smsMode;

	private void Awake()
	{
		UIManager.RegistListener("payment_selected", onUIManagerHandler);
		UIManager.RegistListener("pay_goods_error", onUIManagerHandler);
		UIManager.RegistListener("pay_code_error", onUIManagerHandler);
		UIManager.RegistListener("pay_order_failed", onUIManagerHandler);
		UIManager.RegistListener("payment_failed", onUIManagerHandler);
		UIManager.RegistListener("payment_success", onUIManagerHandler);
	}
	private void onUIManagerHandler(IEventData<string> e)
	{
		switch(e.EventKey){
		case "payment_selected":
			int mode = (e as EventData<string,int>).Data;
			DebugUtils.Log(">>>>>>>>>>>>>pay mode:", mode);
			// The SMS button sends 0, so the real SMS mode code is put in here.
			if(mode == 0)
			{
				mode = smsMode;
			}
			PaymentHelper.CreatePayment(mode, product);
			setWaiting(true);
			// closeWaiting brings the buttons back if no result event has arrived within 10
			// seconds.
			Invoke("closeWaiting", 10);
			break;

		case "pay_goods_error":
			UIManager.ShowSystemTips("商品配置出错，请联系管理员!", UIManager.SystemTipType.CommonType, 2);
			setWaiting(false);
			break;
		case "pay_code_error":
			UIManager.ShowSystemTips("计费码配置错误，请联系管理员!", UIManager.SystemTipType.CommonType, 2);
			setWaiting(false);
			break;
		case "pay_order_failed":
			UIManager.ShowSystemTips("下单失败，请稍后重试!", UIManager.SystemTipType.CommonType, 2);
			setWaiting(false);
			break;
		case "payment_failed":
			UIManager.ShowSystemTips("支付失败，请稍后重试!", UIManager.SystemTipType.CommonType, 2);
			setWaiting(false);
			break;
		case "payment_success":
			UIManager.ShowSystemTips("支付成功！若未及时收到商品，请重启游戏后查看", UIManager.SystemTipType.CommonType, 4);
			setWaiting(false);
			break;
		}
	}
	private void closeWaiting(){
		setWaiting(false);
	}
	private void setWaiting(bool isWaiting)
	{
		ObjWaiting.SetActive(isWaiting);
		Contain.gameObject.SetActive(!isWaiting);
	}

	private void onClickClose()
	{
		SoundEffect.PlayBtnEffect();
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		UIManager.RemoveListener("payment_selected", onUIManagerHandler);
		UIManager.RemoveListener("pay_goods_error", onUIManagerHandler);
		UIManager.RemoveListener("pay_code_error", onUIManagerHandler);
		UIManager.RemoveListener("pay_order_failed", onUIManagerHandler);
		UIManager.RemoveListener("payment_failed", onUIManagerHandler);
		UIManager.RemoveListener("payment_success", onUIManagerHandler);
	}

	public void SetContext(IProductData data)
	{
		this.product = data;
		LbName.text = data.ProductName;
		LbPrice.text = data.ProductPrice;

		DebugUtils.Log(">>>>>>>> pay mode list:", JSONFXControl.getJsonString(data.ListPayMode));
		int all = -1;
		int payMode = 0;
		foreach(KeyValuePair<int,int> kvp in data.ListPayMode)
		{
			payMode = kvp.Key;
			if(PaymentHelper.IsFilterMode(payMode))
			{
				continue;
			}
			//sms
			if(PaymentHelper.IsPaymentSms(payMode)){
				if(PaymentHelper.IsSupportSms(payMode))
				{
					smsMode = payMode;
				}
				continue;
			}
			
			PaymentItemView item = ((GameObject)Instantiate(PayItem.gameObject)).GetComponent<PaymentItemView>();
			item.transform.parent = Contain.transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.SetContext(payMode);

			// all tracks how many buttons exist: -1 means none yet, a mode value means exactly
			// one, and -2 means two or more. For example, a single mode 5 leaves all at 5, and a
			// supported SMS mode as well turns it into -2.
			all = all == -1 ? payMode : -2;
		}
		if(smsMode > 0)
		{
			PayItem.SetContext(0);
			all = all == -1 ? 0 : -2;
		}
		else
		{
			PayItem.gameObject.SetActive(false);
		}
		Contain.Reposition();
		// When exactly one method is available, it is broadcast at once and the user never has to
		// choose; this view's own listener picks the event up and starts the payment.
		if(all >= 0)
		{
			UIManager.Instance.Message.Boardcast<int>("payment_selected", all);
		}
	}
}
