/*
 * The same banner as the offline tip, but without a button. It slides in from the top edge,
 * SetContext sets the text, icon and width and schedules onClose, and onClose slides it out and
 * destroys it. ReceiveClose starts that close at once, cancelling any scheduled one.
 */
using UnityEngine;

public class SystemTips : MonoBehaviour
{

	public UISprite Background;

	public UISprite icon;

	public UILabel ContentText;

	private Vector3 bPos;

	private TweenPosition closeTween;
	// Use this for initialization
	void Start()
	{
		Camera uiCamera = NGUITools.FindCameraForLayer(1);
		Vector3 pos = new Vector3(0, Screen.height, 0);
		Vector3 worldPos = UIManager.Instance.CCamera.ScreenToWorldPoint(pos);
		Vector3 localPos = transform.parent.InverseTransformPoint(worldPos);

		bPos = transform.localPosition;
		bPos.y = localPos.y;
		transform.localPosition = bPos;
			
		TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, bPos.y - 35, bPos.z));
	}

	public void SetContext(string message, UIManager.SystemTipType tipsType,float stayTime = 2f)
	{
		ContentText.text = message;
        ContentText.color = new Color(0.85f, 0.87f, 1f, 1f);
		Vector3 temp = Background.transform.localScale;
		// The width is the text's scaled size plus 100. For example, a text scale of 20 and a
		// relativeSize.x of 10 give 300, which puts the icon at -125.
		temp.x = ContentText.transform.localScale.x * ContentText.relativeSize.x + 100;
		Background.transform.localScale = temp;

		// icon
		switch (tipsType)
		{
			case UIManager.SystemTipType.CommonType:
				icon.spriteName = "img_tips_logo_common";
				break;
			case UIManager.SystemTipType.ErrorType:
				icon.spriteName = "img_tips_logo";
				break;
		}

		setLogoAndTxtPos(temp);
		// Clearing the pending close, tween and destroy lets a new message restart the stay time
		// on the same tip.
		CancelInvoke("onClose");
		StopCloseTween();
		Invoke("onClose", stayTime);

		// bPos stays zero until Start runs. After that, each message replays the slide from the
		// top.
		if (bPos != Vector3.zero)
		{
			transform.localPosition = bPos;
			TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, bPos.y - 35, bPos.z));
		}
	}

	private void setLogoAndTxtPos(Vector3 temp)
	{
		Vector3 logoPos = icon.gameObject.transform.localPosition;
        logoPos.x = (-1 * (temp.x / 2)) + 25;
		icon.gameObject.transform.localPosition = logoPos;

		Vector3 txtPos = ContentText.gameObject.transform.localPosition;
		txtPos.x = icon.gameObject.transform.localPosition.x + icon.gameObject.transform.localScale.x + 10;
		ContentText.gameObject.transform.localPosition = txtPos;
	}

	private void onClose()
	{
		closeTween = TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, bPos.y + 60, bPos.z));
		Invoke("onDestory", 0.5f);
	}

	private void StopCloseTween()
	{
		if (null != closeTween)
		{
			closeTween.enabled = false;
			closeTween = null;
		}
		CancelInvoke("onDestory");
	}

	private void onDestory()
	{
		Destroy(gameObject);
	}

	// The older client's tips (PublishUISetting.systemTipsShow).
	public void playTips()
	{
		NGUITools.SetActive(gameObject, true);
	}

	/**
	 * 接收响应系统提示关闭时触发前一个关闭方法
	 * */
	public void ReceiveClose()
	{
		// Cancelling first keeps a scheduled onClose from running a second close later.
		CancelInvoke("onClose");
		StopCloseTween();
		onClose();
	}
}
