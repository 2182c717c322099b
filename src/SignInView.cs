/*
 * Shows the five-day sign-in calendar from XData and handles claiming. setContext takes the
 * current day index from SignDays, greys out earlier days, highlights the current day and labels
 * today's or tomorrow's reward. The button reads claim or start game depending on IsSign. Claiming
 * sends the request; the reply handler plays a sound, broadcasts update_player_info, plays the
 * chip animation and redraws.
 */
using System;
using UnityEngine;
using data;
using Elvevex.Events;

public class SignInView : MonoBehaviour
{
	public UILabel[] LbDays;						 // “第X天”
	public UILabel[] LbMoney;	 					 // 金额
	public UILabel Lb3Ticket;						 // 第三天领点券
	public UILabel Lb5Ticket;						 // 第五天领点券
	public UISprite[] SignMarks;					 // ✔ 标识
	public GameObject[] SignMasks;					 // 遮住箭头
	public UISprite[] SignBorder;                    // 格子颜色
	public UISprite[] lights;						 // 格子灯光
	public UILabel BtnLabel;						 // 领取，开始游戏按钮
	public UISprite BtnBg;							 // 按钮背景
	
	private XGameData XDatas;
	
	/// <summary>
	/// Day captions for indices 0 to 4, filled in Start before setContext reads them.
	/// </summary>
	private string[] strArr;
	
	
	private void Start ()
	{
		strArr = new string[]{ "第一天", "第二天", "第三天", "第四天", "第五天" };
		
		XDatas = AppController.Instance.XData;
		LoaderManager.RegistListener("?m=member&p=rewards&cmd=login", onSignHandler);
		setContext();
	}
	
	private void setContext () 
	{
		int _day = (XDatas.IsSign && XDatas.SignDays == 0) ? 5 : XDatas.SignDays;  // 已签到且天数归零时视为五天全部签完
		// Every array is read at indices 0 to 4, so each needs at least five entries. For example,
		// SignDays 2 and not signed gives _day 2: days 0 and 1 are grey and masked, day 2 is today
		// and day 3 is tomorrow.
		for (int i = 0; i < 5; i ++) {
			LbMoney[i].text = XDatas.Signs [i].Money.ToString ();
			LbDays [i].text = strArr[i];
			SignMarks[i].spriteName = "Img_Icon_C" + (i + 1);
			SignMarks[i].MakePixelPerfect();
			if (i == 2) {
				Lb3Ticket.text = "+" + XDatas.Signs [i].Ticket.ToString ();
			}
			if (i == 4) {
				Lb5Ticket.text = "+" + XDatas.Signs [i].Ticket.ToString ();
			}
			if (i == _day) { // 当前第几天设置
				LbMoney[i].color = new Color(0.2235f, 0.3294f, 0.0824f);
				SignBorder[i].spriteName = "item_on";
			}else {
				LbMoney[i].color = new Color(0.1373f, 0.1569f, 0.4f);
				SignBorder[i].spriteName = "item_off";
			}
			// Days before _day count as claimed. They turn grey, and the ticket labels on days 3
			// and 5 fade to half alpha.
			if (i < _day) {
				SignBorder[i].color = Color.gray;
				lights[i].color = Color.gray;
				SignMarks[i].color = Color.gray;
				
				if (i == 2) {
					Lb3Ticket.alpha = 0.5f;
				}
				if (i == 4) {
					Lb5Ticket.alpha = 0.5f;
				}
			} else {
				SignBorder[i].color = Color.white;
				lights[i].color = Color.white;
				SignMarks[i].color = Color.white;
				
				if (i == 2) {
					Lb3Ticket.alpha = 1f;
				}
				if (i == 4) {
					Lb5Ticket.alpha = 1f;
				}
			}
			
			SignMasks[i].SetActive(i < _day);
		}
		if (XDatas.IsSign) {
			BtnLabel.text = "[763f0f]开始游戏[-]";                             // 已经签到
			BtnBg.color = new Color(1.000f, 0.933f, 0.192f);
			// Once signed, _day-1 is the day just claimed and _day is tomorrow. With all five
			// done, _day is 5, so the length check skips the tomorrow label.
			LbDays[_day - 1].text = strArr[_day - 1];
			if (LbDays.Length > _day) {
				LbDays[_day].text = "明日奖励";
				SignBorder[_day].spriteName = "item_on";
			}
		}else {
			BtnLabel.text = "领取奖励";                                          // 没有签到
			BtnBg.color = new Color (0.298f, 0.851f, 0.392f);
			LbDays[_day].text = "今日奖励";
			if (LbDays.Length > (XDatas.SignDays + 1)) {
				LbDays[_day + 1].text = "明日奖励";
			}
			SignBorder[_day].spriteName = "item_on";
		}
	}

	private void onClickSignIn (GameObject go) 
	{
		SoundEffect.PlayBtnEffect();

		if (XDatas.IsSign)
		{
			//  进入游戏
			if (go.name.EndsWith("BtnSignIn")) {         //  关闭之后进入随机房间
				UIManager.Instance.RemovePop();
				UIManager.Instance.Message.Boardcast("enter_room_model");
			}
		}else{
			LoaderManager.Instance.PhpCaller.CallSignInAward();	 //  签到领取
		}
		
	}
	
	private void onSignHandler(IEventData<string> data) {
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndGetMoneyEffect);
		UIManager.Instance.Message.Boardcast("update_player_info");
		UIManager.ShowAnimationChip();
		// setContext rereads XData, so the calendar reflects whatever IsSign and SignDays hold
		// when the reply arrives.
		setContext();
	}
	
	private void OnDestroy() 
	{
		LoaderManager.RemoveListener("?m=member&p=rewards&cmd=login", onSignHandler);
	}
	
	private void onClose() 
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose (gameObject, "loginAward/SignInView");
	}
}
