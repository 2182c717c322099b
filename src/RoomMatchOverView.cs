/*
 * Shows the end-of-match result screen between the local player and the rival, filled in by show
 * from a MatchEndGameOverData. show marks the winner and loser, counts bankruptcy, and sets the
 * texts, cup sprites and center tips. It then starts two animations: the win-sign tween, whose
 * finish calls tweenMove, and an auto-close countdown whose end leaves the room. In the final
 * stage tweenMove flies the chip sprites to the winner and counts the award over; in other stages
 * it enables the buttons. Each bottom button and the countdown end send the leave-room request,
 * broadcast the next view and destroy this object through setGONull.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Events;

public class RoomMatchOverView : MonoBehaviour {
	
	/// <summary>
	/// 左方朋友头像
	/// </summary>
	public UIPhoto rivalFrame;
	/// <summary>
	/// 左方朋友输赢标志
	/// </summary>
	public UISprite rivalWLSign;
	/// <summary>
	/// 左方朋友头像遮罩输
	/// </summary>
	public UISprite rivalFrameMask;
	/// <summary>
	/// 左方朋友名
	/// </summary>
	public UILabel rivalNameLabel;
	/// <summary>
	/// 破产标志
	/// </summary>
	public UISprite rivalBankrupt;
	/// <summary>
	/// 左方朋友总金钱
	/// </summary>
	public UILabel rivalTotalMoneyLabel;
	/// <summary>
	/// 左方飞筹码指向的位置标记
	/// </summary>
	public GameObject rivalChipSign;
	/// <summary>
	/// 左方开始的物件
	/// </summary>
	public GameObject rivalChipInfo;
	
	/// <summary>
	/// 右方自己头像
	/// </summary>
	public UIPhoto selfFrame;
	/// <summary>
	/// 右方自己输赢标志
	/// </summary>
	public UISprite selfWLSign;
	/// <summary>
	/// 右方自己头像遮罩输
	/// </summary>
	public UISprite selfFrameMask;
	/// <summary>
	/// 右方自己名
	/// </summary>
	public UILabel selfNameLabel;
	/// <summary>
	/// 破产标志
	/// </summary>
	public UISprite selfBankrupt;
	/// <summary>
	/// 右方自己总金钱
	/// </summary>
	public UILabel selfTotalMoneyLabel;
	/// <summary>
	/// 右方飞筹码指向的位置标记
	/// </summary>
	public GameObject selfChipSign;
	/// <summary>
	/// 右方开始的物件
	/// </summary>
	public GameObject selfChipInfo;
	
	/// <summary>
	/// 杯子
	/// </summary>
	public UISprite cup;
	/// <summary>
	/// 杯子 比较小的
	/// </summary>
	public UISprite littleCup;
	/// <summary>
	/// 花朵
	/// </summary>
	public UISprite flower;
	/// <summary>
	/// vs
	/// </summary>
	public UISprite vs;
	/// <summary>
	/// 获取冠军时的奖杯
	/// </summary>
	public GameObject cupGO;
	/// <summary>
	/// 中间部分 底部的描述
	/// </summary>
	public UILabel centerBDownTipLabel;
	/// <summary>
	/// 中间部分 最上方冠军描述
	/// </summary>
	public UILabel centerWTipLabel;
	/// <summary>
	/// 中间部分 阶段标志
	/// </summary>
	public UILabel stageTypeTitleLabel;
	/// <summary>
	/// 中间部分 冠军奖励
	/// </summary>
	public UILabel awardLabel;
	
	/// <summary>
	/// 底部按钮 - 返回大厅
	/// </summary>
	public GameObject backGO;
	/// <summary>
	/// 底部按钮 - 进入下一场
	/// </summary>
	public GameObject nextMatchGO;
	/// <summary>
	/// 底部按钮 - 确定按钮
	/// </summary>
	public GameObject sureGO;
	
	/// <summary>
	/// 筹码集合
	/// </summary>
	public UISprite[] chipsList = new UISprite[12];
	
	/// <summary>
	/// 赛事结束的数据
	/// </summary>
	MatchEndGameOverData overData;
	/// <summary>
	/// Set in show, and true only when the local player's Mid equals winnerMid. It picks which side
	/// gets the chips, the award counter and the champion layout.
	/// </summary>
	bool isWin;
	/// <summary>
	/// Pixel-perfect scale of the winner's sign, captured in show before dealWithWLSign uses it as
	/// the tween target; it starts at one.
	/// </summary>
	Vector3 winSignScale = Vector3.one;
	// Use this for initialization
	void Awake () {
		// The money labels stay blank unless onFlashUpdate writes the counted award into the
		// winner's label.
		selfTotalMoneyLabel.text = string.Empty;
		rivalTotalMoneyLabel.text = string.Empty;
		setChipInfoShow();
		// Every chip sprite stays hidden until chipsFly shows and moves it.
		foreach(UISprite item in chipsList) {
			NGUITools.SetActive(item.gameObject, false);
		}
	}
	void Start () {
	}
	void Update () {
	}
	
	public void show(MatchEndGameOverData data) {
		global::data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_OVER_GAME_INIT);
		
		overData = data;
		// The buttons stay disabled until tweenMove (earlier stages) or onFlashEnd (final) enables
		// them, so no exit can start mid-animation.
		setBtnEnable(false);
		checkLevelChange();
		List<MatchOverUserData> arr = data.overUserList;
		int winMid = data.winnerMid;
		isWin = false;
		// isWin depends only on whether self is the winner, not on item. Each entry is then
		// matched against winMid to decide whether it describes the winner or the loser, and the
		// loser's totalChips decides the bankrupt mark.
		foreach (MatchOverUserData item in arr) {
			if (GameConfig.selfPlayerData.Mid == winMid) { // 赢的选手为己方
				isWin = true;
				if(winMid == item.mid) {
					selfWLSign.spriteName = "roomUIYouWin";
					selfWLSign.MakePixelPerfect();
					winSignScale = selfWLSign.transform.localScale;
					NGUITools.SetActive(selfFrameMask.gameObject, false);
					NGUITools.SetActive(selfBankrupt.gameObject, false);
				} else { // 输的是 朋友
					rivalWLSign.spriteName = "roomUIOverLoseSign";
					rivalWLSign.MakePixelPerfect();
					NGUITools.SetActive(rivalFrameMask.gameObject, true);
					// The rival lost with chips below the first match place's MinChips, so the
					// local player's MakeBanrupt counter goes up.
					bool banrupt = isBankrupt(item.totalChips);
					if(banrupt) {
						GameConfig.selfPlayerData.MakeBanrupt ++;
					}
					NGUITools.SetActive(rivalBankrupt.gameObject, banrupt);
				}
			} else { // 赢的选手为 朋友
				isWin = false;
				if(winMid == item.mid) {// 赢的是 朋友
					rivalWLSign.spriteName = "roomUIYouWin";
					rivalWLSign.MakePixelPerfect();
					winSignScale = rivalWLSign.transform.localScale;
					NGUITools.SetActive(rivalFrameMask.gameObject, false);
					NGUITools.SetActive(rivalBankrupt.gameObject, false);
				} else { // 输的是 己方
					selfWLSign.spriteName = "roomUIOverLoseSign";
					selfWLSign.MakePixelPerfect();
					NGUITools.SetActive(selfFrameMask.gameObject, true);
					// Here the local player lost. Going below the minimum raises BankruptTimes,
					// while tasks 5 and 7 (with false) are updated on every local loss, bankrupt
					// or not.
					bool banrupt = isBankrupt(item.totalChips);
					if(banrupt) {
						GameConfig.selfPlayerData.BankruptTimes ++;
					}
					NGUITools.SetActive(selfBankrupt.gameObject, banrupt);
					// 破产
					TaskZFunction.updateTaskStatus(new int[]{5},null);
					TaskZFunction.updateTaskStatus(new int[]{7},new object[]{false});
				}
			}
		}
		rivalNameLabel.text = GameConfig.rivalPlayerData.Name;
		selfNameLabel.text = GameConfig.selfPlayerData.Name;
		stageTypeTitleLabel.text = getStageContent(data);
		awardLabel.text = data.championAward.ToString();
		// Starting text of the auto-close countdown; setContext rewrites it on each update of
		// valueToCloseTime.
		centerBDownTipLabel.text = string.Format("[06BD74]{0}s[-]后自动关闭", data.roomCloseTime);
		setPhoto(GameConfig.selfPlayerData);
		// lastRivalPlayerData, not rivalPlayerData, supplies the rival photo; setPhoto sends it to
		// rivalFrame because its Mid differs from self.
		setPhoto(GameConfig.lastRivalPlayerData);
		dealWithCenterPart(data, isWin);
		dealWithWLSign(isWin);
		setCup(GameConfig.gamePlace, isWin, data.stage);
		valueToCloseTime(data.roomCloseTime);
		setChipInfoShow();
	}
	
	/// <summary>
	/// In the final (stage 2) only the winner's side shows its chip info object; in stages 0 and 1
	/// both are hidden.
	/// </summary>
	private void setChipInfoShow() {
		if (overData.stage == 2) {
			if (isWin) {
				selfChipInfo.SetActive(true);
				rivalChipInfo.SetActive(false);
			} else {
				selfChipInfo.SetActive(false);
				rivalChipInfo.SetActive(true);
			}
		} else {
			selfChipInfo.SetActive(false);
			rivalChipInfo.SetActive(false);
		}
	}
	
	/// <summary>
	/// 销毁整个模块
	/// </summary>
	public void gameDestroy() {
		// Nulls the references, stops this object's tweens and destroys the GameObject.
		setGONull();
	}
	
	/********************************内部函数********************************/
	void onGameOverNextMatch() {
		// Disabling first keeps a repeated click from sending another leave request.
		setBtnEnable(false);
		SoundEffect.PlayBtnEffect();
		// Unlike the other two exits, this one broadcasts match_new_game instead of
		// show_match_gameview.
		UIManager.Instance.Message.Boardcast("match_new_game");
		SocketManager.Instance.Sender.sendUserOutMatchRoom(GameConfig.gamePlace.PlaceId, GameConfig.MatchHallID);
		gameDestroy();
	}
	void onGameOverSure() {
		setBtnEnable(false);
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.Message.Boardcast<bool>("show_match_gameview", true);
		SocketManager.Instance.Sender.sendUserOutMatchRoom(GameConfig.gamePlace.PlaceId, GameConfig.MatchHallID);
		gameDestroy();
	}
	/// <summary>
	/// 返回大厅
	/// </summary>
	void onGameOverBackHall() {
		setBtnEnable(false);
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.Message.Boardcast<bool>("show_match_gameview", true);
		SocketManager.Instance.Sender.sendUserOutMatchRoom(GameConfig.gamePlace.PlaceId, GameConfig.MatchHallID);
		gameDestroy();
	}
	void checkLevelChange(){
		// The level implied by the stored Exp is compared with the stored Level, and only a rise
		// is applied.
		LevelConfig lvSets = AppController.Instance.XConfig.LevelSets;
		int serverLevel = lvSets.GetLevelByExp(GameConfig.selfPlayerData.Exp).Level;
		if(serverLevel>GameConfig.selfPlayerData.Level){
			GameConfig.selfPlayerData.Level = serverLevel;
			UIManager.CheckLevelUpChange();
			//等级提升任务
			TaskZFunction.updateTaskStatus(new int[]{14},null);
			//提升等级成功后给服务器回包
			LoaderManager.RegistListener("?m=member&p=gateway&cmd=levelup",onLevelUpHandler);
			// The listener for the levelup reply is registered just before this call so the reply
			// reaches onLevelUpHandler.
			LoaderManager.Instance.PhpCaller.CallLevelUp();
		}
	}
	void onLevelUpHandler(IEventData<string> e){
		// Removes itself so it handles one reply. A positive int payload is added to the player's
		// Money; zero or less is ignored.
		LoaderManager.RemoveListener("?m=member&p=gateway&cmd=levelup",onLevelUpHandler);
		if(((EventData<string, int>)e).Data>0){
			AppController.Instance.Player.Money += ((EventData<string, int>)e).Data;
		}
	}
	
	/// <summary>
	/// 设置头像和名字处理
	/// </summary>
	private void setPhoto(PlayerData info) {
		// The side is chosen by Mid: the local player's Mid goes to selfFrame, any other player to
		// rivalFrame.
		bool isSelf = info.Mid == GameConfig.selfPlayerData.Mid;
		if(isSelf) {
			selfFrame.SetPlayer(info);
		} else {
			rivalFrame.SetPlayer(info);
		}
	}
	/// <summary>
	/// 返回阶段名称
	/// </summary>
	/// <returns>
	/// The stage content.
	/// </returns>
	/// <param name='data'>
	/// Data.
	/// </param>
	string getStageContent(MatchEndGameOverData data) {
		// 0 is the preliminary, 1 the semifinal and 2 the final; any other stage falls back to the
		// preliminary label.
		int stage = data.stage;
		switch(stage) {
		case 0:
			return "预选赛";
		case 1:
			return "半决赛";
		case 2:
			return "决赛";
		}
		return "预选赛";
	}
	/// <summary>
	/// 中间部分赢得显示描述
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	/// <param name='isWin'>
	/// Is win.
	/// </param>
	void dealWithCenterPart(MatchEndGameOverData data, bool isWin) {
		int stage = data.stage;
		// A final win shows nextMatchGO and hides sureGO. A win in stage 0 or 1 shows sureGO with
		// the next-round text. A loss shows nextMatchGO, and a loss in the final also hides cupGO
		// and shows the runner-up text.
		if (isWin && stage == 2)
		{ // 赢得冠军
			NGUITools.SetActive(sureGO, false);
			NGUITools.SetActive(nextMatchGO, true);
			centerWTipLabel.text = "恭喜您赢得冠军！";
		} else if (isWin)
		{ // 赢的比赛
			NGUITools.SetActive(sureGO, true);
			NGUITools.SetActive(nextMatchGO, false);
			centerWTipLabel.text = "恭喜您成功晋级下一场";
			if(stage == 1){
				centerWTipLabel.text = "恭喜您成功晋级决赛！";
			}else if(stage == 0)
			{
				centerWTipLabel.text = "恭喜您成功晋级半决赛！";
			}
		} else {// 输了比赛
			NGUITools.SetActive(sureGO, false);
			NGUITools.SetActive(nextMatchGO, true);
			if(stage == 2){
				NGUITools.SetActive(cupGO, false);
				centerWTipLabel.text = "恭喜您赢得亚军！加油！";
			} else {
				centerWTipLabel.text = "很遗憾您被淘汰了！";
			}
		}
	}
	/// <summary>
	/// 设置输赢标志
	/// 片飞入效果
	/// 然后再门从大变小的效果
	/// </summary>
	void dealWithWLSign(bool isWin) {
		// The winner's sign starts at five times winSignScale and shrinks to it in 0.2 s, while
		// the other sign fades in from alpha 0 over the same time.
		UISprite sp = isWin? selfWLSign : rivalWLSign;
		UISprite unSp = isWin? rivalWLSign : selfWLSign;
		sp.transform.localScale = 5 * winSignScale;
		TweenScale t = TweenScale.Begin(sp.gameObject, 0.2f, winSignScale);
		t.method = UITweener.Method.EaseInOut;
		t.eventReceiver = gameObject;
		// NGUI calls tweenMove on this object when the shrink finishes, which moves on to the
		// chips or the buttons.
		t.callWhenFinished = "tweenMove";
		unSp.alpha = 0;
		TweenAlpha ta = TweenAlpha.Begin(unSp.gameObject, 0.2f, 1);
	}
	void valueToCloseTime(int v){
		// Counts v down to 0 over v seconds, so the label drops about one per second. For v = 15
		// it shows 15 down to 0 over 15 s, then itweenEnd leaves the room.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			 "from", v,
			 "to", 0,
			 "time", v,
			 "onupdate", "setContext",
			 "oncomplete", "itweenEnd"
			 ));	
	}
	void setContext(int v) {
		centerBDownTipLabel.text = string.Format("[06BD74]{0}s[-]后自动关闭", v);
	}
	/// <summary>
	/// Same exit as the back and sure buttons, without the click sound.
	/// </summary>
	void itweenEnd() {
		setBtnEnable(false);
		UIManager.Instance.Message.Boardcast<bool>("show_match_gameview", true);
		SocketManager.Instance.Sender.sendUserOutMatchRoom(GameConfig.gamePlace.PlaceId, GameConfig.MatchHallID);
		setGONull();
	}
	private void setGONull() {
		rivalFrame = null; 
		rivalNameLabel = null;
		rivalTotalMoneyLabel = null;
		rivalBankrupt = null;
		
		selfFrame = null;
		selfNameLabel = null;
		selfTotalMoneyLabel = null;
		
		cup = null;
		vs = null;
		centerBDownTipLabel = null;
		centerWTipLabel = null;
		stageTypeTitleLabel = null;
		awardLabel = null;
		
		nextMatchGO = null;
		sureGO = null;
		// Stopping the tweens before Destroy keeps pending setContext or onFlashUpdate callbacks
		// from running against the nulled labels.
		iTween.Stop(this.gameObject);
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Called by the win-sign tween. Only the final has chips to fly, so earlier stages enable the
	/// buttons right away.
	/// </summary>
	void tweenMove() {
		if (overData.stage == 2) {
			chipsFly();
		} else {
			setBtnEnable(true);
		}
	}
	void chipsFly() {
		// The award counts from 0 to championAward in 1 s, capped at Int32.MaxValue for the int
		// conversion.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			 "from", 0,
			 "to", Convert.ToInt32(Math.Min(Int32.MaxValue, overData.championAward)),
			 "time", 1f,
			 "onupdate", "onFlashUpdate",
			 "oncomplete", "onFlashEnd"
			 ));
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndeffectMoveChips, 1f, false);
		foreach(UISprite item in chipsList) {
			NGUITools.SetActive(item.gameObject, true);
			StartCoroutine(move(item));
		}
	}
	/// <summary>
	/// The winner's label shows the counted amount and awardLabel shows the rest; with
	/// championAward 5000 and value 2000 they read "+2000" and "3000".
	/// </summary>
	void onFlashUpdate(int value) {
		if (isWin) {
			selfTotalMoneyLabel.text = "+" + value;
		} else {
			rivalTotalMoneyLabel.text = "+" + value;
		}
		awardLabel.text = (overData.championAward - value).ToString();
	}
	void onFlashEnd() {
		// Forced to "0" because the last update may not land exactly on the award, and a capped
		// award never reaches it.
		awardLabel.text = "0";
		setBtnEnable(true);
	}
	
	IEnumerator move(UISprite sp) {
		// Each chip waits a random delay, in twentieths of a second, before flying, so the chips
		// leave in a staggered stream.
		yield return new WaitForSeconds(NGUITools.RandomRange(0, 20) / 20f);
		
		GameObject endSign = isWin ? selfChipSign : rivalChipSign;
		Vector3[] paths = new Vector3[2];
		paths[0] = sp.transform.position;
		paths[1] = endSign.transform.position;
		
		Hashtable args = new Hashtable();
		args.Add("path", paths);
		args.Add("easeType", iTween.EaseType.easeOutCubic);
		args.Add("movetopath", true);
		// Random flight time in tenths of a second, up to 0.6 s; chipDisappear hides the chip on
		// arrival.
		args.Add("time", NGUITools.RandomRange(0, 6)/10f);
		args.Add("oncomplete", "chipDisappear");
		args.Add("oncompleteparams", sp);
		args.Add("oncompletetarget", gameObject);
		iTween.MoveTo(sp.gameObject, args);
	}
	void chipDisappear(UISprite sp) {
		NGUITools.SetActive(sp.gameObject, false);
	}
	/// <summary>
	/// 设置下按钮的可点击状态
	/// </summary>
	void setBtnEnable(bool isEnable) {
		// All three bottom buttons switch together.
		UIButton.setIsEnabled (backGO, isEnable);
		UIButton.setIsEnabled (nextMatchGO, isEnable);
		UIButton.setIsEnabled (sureGO, isEnable);
	}
	/// <summary>
	/// 设置杯子
	/// </summary>
	void setCup(GamePlace place, bool isWin, int stage) {
		// Only a final win shows the cup and flower instead of vs.
		if (isWin && stage == 2) {
			NGUITools.SetActive(cup.gameObject, true);
			NGUITools.SetActive(flower.gameObject, true);
			NGUITools.SetActive(vs.gameObject, false);
		} else {
			NGUITools.SetActive(cup.gameObject, false);
			NGUITools.SetActive(flower.gameObject, false);
			NGUITools.SetActive(vs.gameObject, true);
		}
		
		// Place index 0 picks the normal cups, 1 the elite ones, and any other index the masters
		// ones.
		int index = AppController.Instance.XData.PlaceData.GetIndexByPlace(place);
		string spName = "roomUIMOverNormalCup";
		string spNameL = "roomUIMOverNormalCupL";
		//普级
		if (index == 0) {
			spName = "roomUIMOverNormalCup";
			spNameL = "roomUIMOverNormalCupL";
		} else if (index == 1) {
			//精英
			spName = "roomUIMOverElitistCup";
			spNameL = "roomUIMOverElitistCupL";
		} else {
			//大师
			spName = "roomUIMOverMastersCup";
			spNameL = "roomUIMOverMastersCupL";
		}
		cup.spriteName = spName;
		littleCup.spriteName = spNameL;
		cup.MakePixelPerfect();
		littleCup.MakePixelPerfect();
	}
	
	/// <summary>
	/// A default GamePlace has PlaceId 0 and is swapped for the first match place; less money than
	/// its minimum (CheckGamePlace's code 2) counts as bankrupt.
	/// </summary>
	bool isBankrupt(long money, GamePlace place = new GamePlace()) {
		// A PlaceId of 0 marks the default argument; show passes none, so the first match place's
		// MinChips decides.
		if (place.PlaceId == 0) {
			place = AppController.Instance.XData.PlaceData.MatchPlaces[0];
		}
		return money < place.MinChips;
	}
}
