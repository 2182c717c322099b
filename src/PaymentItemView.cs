/*
 * Shows one payment method button. SetContext picks the icon and name for a mode, with mode 0 or
 * below using the SMS icon. A click broadcasts the stored mode as "payment_selected".
 */
using UnityEngine;

public class PaymentItemView : MonoBehaviour 
{
	public UISprite SpriteIcon;
	public UILabel LbPayName;

	private int payMode;
	public void SetContext(int mode)
	{
		payMode = mode;
		SpriteIcon.spriteName = mode > 0 ? "pay_" + mode : "pay_sms";
		SpriteIcon.MakePixelPerfect();
		string name = string.Empty;
		UIString.PayModeName.TryGetValue(mode, out name);
		LbPayName.text = name;
	}

	private void onClickPay()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.Message.Boardcast<int>("payment_selected", payMode);
	}
}
