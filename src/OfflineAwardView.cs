/*
 * Shows an offline gift button that counts down to the next award time kept in app data. Start
 * registers the reward response listener, which OnDestroy removes. Each response plays effects,
 * reloads the award time and refreshes the view. Once the time is reached, the gift animates and a
 * click requests the award.
 */
using UnityEngine;
using System;

public class OfflineAwardView : MonoBehaviour
{
	[SerializeField]
	public UISprite ImgSprite;
	[SerializeField]
	public UILabel TimeLabel;
	AppController app;
	DateTime awardTime;

	TweenScale tween;

	void Start ()
	{
		app = AppController.Instance;
		UIEventListener.Get (this.gameObject).onClick += onClickGift;
		LoaderManager.RegistListener ("?m=member&p=rewards&cmd=active", onAwardHandler);

		awardTime = Helper.UnixToDateTime (app.XData.AwardNext);

		tween = ImgSprite.gameObject.GetComponent<TweenScale> ();
		tween.enabled = false;

		setContext ();
	}

	void onAwardHandler (Elvevex.Events.IEventData<string> data)
	{
		SoundEffect.Instance.PlayEffect (SoundEffect.Instance.SndGetMoneyEffect, 1);
        UIManager.ShowAnimationChip();
		UIManager.Instance.Message.Boardcast("update_player_info");
		awardTime = Helper.UnixToDateTime (app.XData.AwardNext);
		setContext ();
	}

	void setContext ()
	{
		// Remaining time is the next award time minus the current time in app data; zero or less
		// means the award is ready.
		TimeSpan surTime = awardTime - app.XData.CurrentTime;
		bool isOk = surTime.Ticks <= 0;

		TimeLabel.gameObject.SetActive (!isOk);
		tween.enabled = isOk;

		if (isOk) {
			ImgSprite.spriteName = "gift_on";
			ImgSprite.MakePixelPerfect ();
			ImgSprite.transform.localPosition = new Vector3 (0, -10, 0);
		} else {
			ImgSprite.spriteName = "gift_off";
			ImgSprite.MakePixelPerfect ();
			ImgSprite.transform.localPosition = Vector3.zero;
			// The ticks become a DateTime so "mm:ss" can format them: 90 seconds left shows 01:30.
			TimeLabel.text = isOk ? "00:00" : new DateTime (surTime.Ticks).ToString ("mm:ss");
		}
	}

	void onClickGift (GameObject go)
	{
        SoundEffect.PlayBtnEffect();
		if ((awardTime - app.XData.CurrentTime).Ticks <= 0) {
			LoaderManager.Instance.PhpCaller.CallOfflineAward ();
		} else {
			UIManager.ShowSystemTips ("现在还不能领取奖励!");
		}
	}

	void Update ()
	{
		// Runs on every 60th frame, about once a second at 60 fps.
		if (Time.frameCount % 60 == 0) {
			setContext ();
		}
	}

	void OnDestroy ()
	{
		LoaderManager.RemoveListener ("?m=member&p=rewards&cmd=active", onAwardHandler);
	}
}
