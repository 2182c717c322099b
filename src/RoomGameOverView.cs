/*
 * Drives the end-of-match result screen of a two-player room. `show` fills in names, photos,
 * experience, bankrupt marks, chip multiples and win counters from `RoomGameOverData` and
 * `GameConfig`. It also updates the local player's stats and tasks and opens a
 * `RoomGameOverMulView`. When that view broadcasts `EVENT_ROOM_OVER_MUL_END`, an animation chain
 * runs through tween callbacks named by string: win and lose signs, then the winner's frame light,
 * then a count-up of the chips moved while chip sprites fly from loser to winner, and finally the
 * experience labels and the again, change-table or recharge buttons. `showFace` registers the
 * socket listeners that `removeEvent` later drops, and the leave actions that call
 * `disappearRight` end in `gameDestroy`.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;
using System;
using Elvevex.Events;
using Elvevex.Net;

public class RoomGameOverView : MonoBehaviour {
	public GameObject rivalTalkTOGO;
	public GameObject rivalExpGO;
	public UISprite rivalTalkTOContentSpr;
	public UIPhoto rivalFrame;
	public UISprite rivalFrameMask;
	public UISprite rivalWLSign;
	public UISprite rivalBankrupt;
	public UISprite rivalFrameLight;
	public UISprite rivalFrameCircle;
	public UILabel rivalNameLabel;
	public UILabel rivalWinLoseMoneyLabel;
	public UILabel rivalExp;
	public Transform rivalChipPoint;
	
	public GameObject selfTalkTOGO;
	public GameObject selfExpGO;
	public UISprite selfTalkTOContentSpr;
	public UIPhoto selfFrame;
	public UISprite selfFrameMask;
	public UISprite selfWLSign;
	public UISprite selfBankrupt;
	public UISprite selfFrameLight;
	public UISprite selfFrameCircle;
	public UILabel selfNameLabel;
	public UILabel selfWinLoseMoneyLabel;
	public UILabel selfExp;
	public Transform selfChipPoint;


	public UILabel VsCount1;
	public UILabel VsCount2;
	public UILabel baseChipsLabel;
	public UISprite baseChipsSpr;
	public Transform baseChipPoint;

	public Transform CountSymbolTran;
	public GameObject rivalWinLoseGroup;
	public GameObject selfWinLoseGroup;

	public GameObject againGO;
	public GameObject changeTableGO;
	public GameObject recharteGO;
	public GameObject chipsGO;

	public UISprite[] listChips = new UISprite[10];
	
	/// <summary>
	/// Start, end and middle points of the three-point path that every flying chip follows;
	/// `onFlashEnd` sets them before any `move` coroutine starts.
	/// </summary>
	private Vector3 startChipPos = Vector3.zero;	//临时位置 起始
	private Vector3 currentChipPos = Vector3.zero;	//临时位置 终点
	private Vector3 currentCenterPos = Vector3.zero;	//临时位置 中间
	/// <summary>
	/// Natural scale of the winner's sign after `MakePixelPerfect`, used as the target of its
	/// shrink tween.
	/// </summary>
	private Vector3 winSignScale = Vector3.one;
	/// <summary>
	/// Kept so that `onClickShowMulView` can replay the multiple view with the same data.
	/// </summary>
	private RoomGameOverData overData;

	private bool isWin;
	/// <summary>
	/// Amount shown in the count-up; the loss branch of `show` stores the absolute value, so it
	/// counts upward in both outcomes.
	/// </summary>
	private long winLoseMoney;
	private string winLoseSign = string.Empty;

	public UILabel tipWords;
	public UISprite tipWordsBg;
	string[] tipStr;
	/// <summary>
	/// The winner's light and circle, chosen in `show`; `Update` rotates the circle whenever this
	/// field is non-null.
	/// </summary>
	private UISprite winnerFramLight;
	private UISprite winnerFramCircle;
	private Vector3 winnerFramePosition;
	private RoomGameOverMulView overMulView;

	// Use this for initialization
	void Awake () {
		// `show` picks one of these tips at random unless one of the chip-cap tips replaces it.
		tipStr = new string[]{"误入黑八或最后击入黑八时母球同时落袋，都将判输",
			"开球后第二杆将区分花色（非同时击入不同花色）。全色球（1~7号），花色球（9~15号）",
			"区分花色后，需将己方球组全部落袋后（不论球序），方可击打8号球",
			"善于使用左侧的微调及加塞，可以更好地控制出杆方向及母球走位",
			"系统将收取赢家一定数量的台费"};
		VsCount1.text = String.Empty;
		VsCount2.text = String.Empty;
		rivalWinLoseMoneyLabel.text = String.Empty;
		selfWinLoseMoneyLabel.text = String.Empty;
		// Chip sprites stay hidden until `onFlashEnd` places them at the start point and launches
		// them.
		foreach(var item in listChips) {
			item.gameObject.SetActive(false);
		}
		NGUITools.SetActive(selfWLSign.gameObject, false);
		NGUITools.SetActive(rivalWLSign.gameObject, false);
	}

	void Update() {
		if(winnerFramCircle != null) {
			// Spins the winner's circle around the winner frame's world position at 20 degrees per
			// second, independent of frame rate.
			winnerFramCircle.transform.RotateAround(winnerFramePosition, Vector3.back, 20*Time.deltaTime);
		}
	}

	/// <summary>
	/// Resets bubbles, experience labels and frame effects and registers the rival's again and exit
	/// listeners; `disappearExp` also disables the `Animator`, which `tweenMoveEnd` later turns
	/// back on.
	/// </summary>
	public void showFace(){
		NGUITools.SetActive(rivalTalkTOGO, false);
		NGUITools.SetActive(selfTalkTOGO, false);
		disappearExp();
		NGUITools.SetActive(rivalFrameLight.gameObject, false);
		NGUITools.SetActive(selfFrameLight.gameObject, false);
		NGUITools.SetActive(rivalFrameCircle.gameObject, false);
		NGUITools.SetActive(selfFrameCircle.gameObject, false);
		addEvent();
	}

	//data房间游戏结束
	public void show( RoomGameOverData data){
		overData = data;
		// `VsCount1` holds the rival's win count and `VsCount2` the local player's.
		VsCount1.text = GameConfig.rivalWinTimes.ToString();
		VsCount2.text = GameConfig.selfWinTimes.ToString();

		//对比升级
		checkLevelChange();
		
		// The winner test compares the local `Mid` with `winnerID` and not with the loop entry, so
		// every entry goes through the branch for the same outcome; inside it, the winner's entry
		// and the other entry fill different widgets.
		List<GameOverUserData> users = data.listPlayer;
		int winnerID = data.winnerID;
		isWin = false;
		winLoseSign = "-";
		foreach(GameOverUserData user in users) {
			if(GameConfig.selfPlayerData.Mid == winnerID) {			// 自己获胜
				isWin = true;
				winLoseSign = "+";
				if(winnerID == user.userID) {
					winLoseMoney = user.userWinTotalChips;
					NGUITools.SetActive(selfBankrupt.gameObject, false);
					// A `broatcastType` of 3 counts as a clear-up for the winner: it increments
					// `Clearup` and, outside Challenge places, updates task 4.
					if(data.broatcastType == 3) {
						GameConfig.selfPlayerData.Clearup++;
						if(GameConfig.gamePlace.PlaceType != GameType.Challenge)
							TaskZFunction.updateTaskStatus(new int[]{4}, null);
					}

					NGUITools.SetActive(selfFrameMask.gameObject, false);
					selfExp.text = "EXP +" + user.userAddExp.ToString();
				} else {
					// The rival's final chips are stored in `rivalPlayerData.Money`; bankruptcy
					// means being below the minimum of the first money place, because no place is
					// passed to `isBankrupt`.
					GameConfig.rivalPlayerData.Money = user.userTotalChips;
					bool isRivalBankrupt = isBankrupt(user.userTotalChips); //结束时筹码为0是策划/玩家设定为 对方破产/对方成为破产者
					if(isRivalBankrupt) GameConfig.selfPlayerData.MakeBanrupt++;
					NGUITools.SetActive(rivalBankrupt.gameObject, isRivalBankrupt);
					NGUITools.SetActive(rivalFrameMask.gameObject, true);
					rivalExp.text = "EXP +" + user.userAddExp.ToString();
				}
			} else {		// 自己失败
				isWin = false;
				winLoseSign = "-";
				if(winnerID == user.userID) {
					NGUITools.SetActive(rivalBankrupt.gameObject, false);
					NGUITools.SetActive(rivalFrameMask.gameObject, false);
					rivalExp.text = "EXP +" + user.userAddExp.ToString();
				} else {
					// `Math.Abs` keeps the count-up positive; the minus sign comes from
					// `onFlashUpdate`.
					winLoseMoney = Math.Abs(user.userWinTotalChips);
					bool isSelfBankrupt = isBankrupt(user.userTotalChips);					//结束时筹码为0是策划/玩家设定为 对方破产/对方成为破产者
					if(isSelfBankrupt) GameConfig.selfPlayerData.BankruptTimes++;
					NGUITools.SetActive(selfBankrupt.gameObject, isSelfBankrupt);
					NGUITools.SetActive(selfFrameMask.gameObject, true);
					selfExp.text = "EXP +" + user.userAddExp.ToString();
				}
			}
		}

		//rival
		rivalNameLabel.text = GameConfig.rivalPlayerData.Name;

		//self
		selfNameLabel.text = GameConfig.selfPlayerData.Name;

		// NGUI colour markup tints only the multiple; for example, base 100 and multiple 4 read
		// "100 × 4倍" with the 4 coloured.
		baseChipsLabel.text = data.roomBaseChip.ToString() + " × [ffad38]" + data.totalMultiple.ToString() + "[-]倍";
		baseChipsSpr.transform.localScale = new Vector3(406, 69.1f, 1);

		// `setPhoto` chooses the frame by comparing `Mid`, and the rival photo comes from
		// `lastRivalPlayerData`.
		setPhoto(GameConfig.selfPlayerData);
		setPhoto(GameConfig.lastRivalPlayerData);
		setSelfBankrupt(GameConfig.selfPlayerData);
		// `setSelfBankrupt` just set these buttons, but they are hidden again here so they only
		// appear when `tweenMoveEnd` calls `setSelfBankrupt` a second time.
		NGUITools.SetActive(againGO, false);
		NGUITools.SetActive(changeTableGO, false);
		NGUITools.SetActive(recharteGO, false);

		// From here on `Update` spins the winner's circle, although it stays inactive until
		// `frameHaveLight` shows it.
		winnerFramLight = isWin ? selfFrameLight : rivalFrameLight;
		winnerFramCircle = isWin ? selfFrameCircle : rivalFrameCircle;
		winnerFramePosition = isWin ? selfFrame.transform.position : rivalFrame.transform.position;
		// This listener starts the animation chain once the multiple view finishes; `removeEvent`
		// drops it.
		RoomManager.ShareInstance.Message.AddListener(GameConfig.EVENT_ROOM_OVER_MUL_END, onListerMulEnd);
		overMulView = UIManager.Instance.CreateView<RoomGameOverMulView>(GameConfig.ROOM_OVER_MUL_UI_URL,transform,UIManager.UILayer.LayerBaseUI,"GameOverMulPanel");
		overMulView.gameObject.transform.localPosition = new Vector3(-354.2468f, 294.5758f, -10f);
		overMulView.show(data);
		// Sends the local values after the `Clearup`, `MakeBanrupt` or `BankruptTimes` counters
		// above may have changed.
		SocketManager.Instance.Sender.sendUserValueInfo(GameConfig.selfPlayerData);
		int index = NGUITools.RandomRange(0, tipStr.Length - 1);
		tipWords.text = tipStr[index];
		// Cap tips for a win. The first applies when the win is at most base times multiple and
		// the rival ended with 0, e.g. base 100 × 5 = 500, win 300, rival 0. The second applies
		// when the win is exactly half of the local `Money`, e.g. 800 of 1600, and it overrides
		// the first if both match.
		if(isWin) {
			if(winLoseMoney <= data.roomBaseChip * data.totalMultiple && GameConfig.rivalPlayerData.Money == 0)
				tipWords.text = "该局赢取筹码总数，不超过对方原有筹码数";
			if(winLoseMoney * 2 == GameConfig.selfPlayerData.Money)
				tipWords.text = "该局赢取筹码总数，不超过自己原有筹码数";
		}

	}
	private void onListerMulEnd (IEventData<string> data) {
		 dealWithWLSign (isWin);
	}

	private void dealWithWLSign(bool isWin) {
		// Whoever wins gets the "roomUIYouWin" sprite on their side and the other side gets the
		// lose sprite.
		UISprite winSignSp = isWin ? selfWLSign : rivalWLSign;
		UISprite loseStteSp = isWin ? rivalWLSign : selfWLSign;
		NGUITools.SetActive(winSignSp.gameObject, true);
		winSignSp.spriteName = "roomUIYouWin";
		winSignSp.MakePixelPerfect();
		winSignScale = winSignSp.transform.localScale;
		// The sign starts at five times its natural size and shrinks back over 0.2 s; on finish
		// the tween calls `frameHaveLight` by name on this object, so that method name must keep
		// matching.
		winSignSp.transform.localScale = 5 * winSignScale;
		TweenScale winTS = TweenScale.Begin(winSignSp.gameObject, 0.2f, winSignScale);
		winTS.method = UITweener.Method.EaseInOut;
		winTS.eventReceiver = gameObject;
		winTS.callWhenFinished = "frameHaveLight";

		NGUITools.SetActive(loseStteSp.gameObject, true);
		loseStteSp.spriteName = "roomUIOverLoseSign";
		loseStteSp.MakePixelPerfect();
		// The loser's sign fades in from transparent over the same 0.2 s.
		loseStteSp.alpha = 0;
		TweenAlpha.Begin(loseStteSp.gameObject, 0.2f, 1);
	}

	/// <summary>
	/// Fades the winner's light in over 0.1 s, shows the spinning circle, then calls `tweenMove` by
	/// name to start the chip stage.
	/// </summary>
	private void frameHaveLight() {
		winnerFramLight.alpha = 0;
		NGUITools.SetActive(winnerFramLight.gameObject, true);
		NGUITools.SetActive(winnerFramCircle.gameObject, true);
		TweenAlpha ta = TweenAlpha.Begin(winnerFramLight.gameObject, 0.1f, 1f);
		ta.eventReceiver = gameObject;
		ta.callWhenFinished = "tweenMove";
	}

	/// <summary>
	/// Drops all listeners and cancels pending bubble-hiding invokes before clearing references and
	/// destroying the view, so no callback runs on the cleared fields.
	/// </summary>
	public void gameDestroy(){
		removeEvent();
		CancelInvoke("disappearLeft");
		CancelInvoke("disappearRight");
		NGUITools.SetActive(gameObject, false);
		rivalTalkTOGO = null;
		rivalTalkTOContentSpr = null;
		rivalFrame = null;
		rivalBankrupt = null;
		rivalNameLabel = null;
		selfTalkTOGO = null;
		selfTalkTOContentSpr = null;
		selfFrame = null;
		selfBankrupt = null;
		selfNameLabel = null;
		baseChipsLabel = null;
		NGUITools.Destroy(gameObject);
	}
	private void removeEvent(){
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Again,CmdBackAgain);
		SocketManager.RemoveListener(CmdServer.Cmd_Back_User_Exit,CmdBackUserExit);
		// Also covers the level-up listener that `checkLevelChange` may have registered without
		// its reply having arrived yet.
		LoaderManager.RemoveListener("?m=member&p=gateway&cmd=levelup", onLevelUpHandler);
		RoomManager.ShareInstance.Message.RemoveListener(GameConfig.EVENT_ROOM_OVER_MUL_END, onListerMulEnd);
	}

	private void addEvent(){
		SocketManager.RegistListener(CmdServer.Cmd_Back_Again,CmdBackAgain);
		SocketManager.RegistListener(CmdServer.Cmd_Back_User_Exit,CmdBackUserExit);
	}

	//显示对方 同意再来一局
	private  void CmdBackAgain(IEventData<CmdServer> data){
		// Shows the rival's again bubble, plays the matching voice for the rival's sex, and hides
		// the bubble after 2 seconds through `disappearLeft`.
		rivalTalkTOContentSpr.spriteName = "roomUIOverAgainFront";
		rivalTalkTOContentSpr.color = Color.black;
		NGUITools.SetActive(rivalTalkTOGO.gameObject, true);
		NGUITools.SetActive(rivalTalkTOContentSpr.gameObject, true);
		RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.FACE_AGAIN, new SoundPlayData().Init(1, 1f ,0,0f, GameConfig.rivalPlayerData.Sex));
		Invoke("disappearLeft", 2);
	}

	//退菜场
	private void CmdBackUserExit (IEventData<CmdServer> data) {
		// Same bubble flow as `CmdBackAgain`, with the back-to-hall sprite and exit sound.
		rivalTalkTOContentSpr.spriteName = "roomUIOverBackHallFront";
		rivalTalkTOContentSpr.color = Color.black;
		NGUITools.SetActive(rivalTalkTOGO.gameObject, true);
		NGUITools.SetActive(rivalTalkTOContentSpr.gameObject, true);
		RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.FACE_EXIT, new SoundPlayData().Init(1, 1f, 0, 0f, GameConfig.rivalPlayerData.Sex));
		Invoke("disappearLeft", 2);
	}

	//如果升级
	private void checkLevelChange() {
		// Derives the level from the current experience; when it exceeds the stored `Level`, it
		// stores the new level, refreshes the UI, updates task 14 and requests the level-up
		// reward, which `onLevelUpHandler` applies.
		LevelConfig levelSets = AppController.Instance.XConfig.LevelSets;
		int prevLevel = levelSets.GetLevelByExp(GameConfig.selfPlayerData.Exp).Level;
		if (prevLevel > GameConfig.selfPlayerData.Level) {
			GameConfig.selfPlayerData.Level = prevLevel;
			UIManager.CheckLevelUpChange();
			// 升级任务
			TaskZFunction.updateTaskStatus(new int[]{14}, null);
			LoaderManager.RegistListener("?m=member&p=gateway&cmd=levelup", onLevelUpHandler);
			LoaderManager.Instance.PhpCaller.CallLevelUp();
		}
	}

	//升级相应
	private void onLevelUpHandler(IEventData<string> e) {
		// One-shot: it unregisters itself first, then adds a positive reward amount to the
		// player's `Money`.
		LoaderManager.RemoveListener("?m=member&p=gateway&cmd=levelup", onLevelUpHandler);
		if (((EventData<string, int>)e).Data > 0) {
			AppController.Instance.Player.Money += ((EventData<string, int>)e).Data;
		}
	}


	//回大厅
	private void onGameOverBackHall(){
		// Marks this departure as player-initiated, unlike the again and change-table paths, which
		// set the flag false.
		GameConfig.isInitiativaLeave = true;
		SoundEffect.PlayBtnEffect();
		SocketManager.Instance.Sender.sendBackHall(GameConfig.hallAllotRoomData.tableID);
		disappearRight();
		BackHallAutoEnterData bhaed = new BackHallAutoEnterData();
		bhaed.setNormalData();
		RoomManager.ShareInstance.Message.Boardcast (GameConfig.EVENT_ROOM_GO_BACK_HALL, bhaed);
	}

	//再来一局
	private void onGameOverAgain(){
		GameConfig.isInitiativaLeave = false;
		// The button is disabled immediately so repeated clicks cannot send `sendAgain` twice.
		UIButton.setIsEnabled(againGO, false);
		SoundEffect.PlayBtnEffect();
		RoomLoginData loginData = GameConfig.roomLoginData;
		GamePlace place = GameConfig.gamePlace;
		// A result of 0 lets the player stay: it broadcasts the again event, tells the server and
		// tears the view down. Codes 3, 4, 5 and 6 show a reason, and every non-zero code ends in
		// the back-to-hall broadcast below.
		int self = AppController.Instance.XData.CheckGamePlace(place);
		switch (self) {
		case 0:
			RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_ROOM_GO_AGAIN);
			SocketManager.Instance.Sender.sendAgain();
			disappearRight();
			return;
		case 3:
			UIManager.ShowSystemTips(string.Format("筹码超出{0}，请前往高级场玩！",place.MaxChips), UIManager.SystemTipType.ErrorType);
			break;
		case 4:	case 5:
			UIManager.ShowSystemTips("您的等级不足以进入该房间", UIManager.SystemTipType.ErrorType);
			break;
		case 6:
			UIManager.ShowSystemTips(string.Format("您拥有的筹码超过{0}，无法进入该场次",place.MaxChips), UIManager.SystemTipType.ErrorType);
			break;
		}
		BackHallAutoEnterData bhaed = new BackHallAutoEnterData();
		bhaed.setNormalData();
		RoomManager.ShareInstance.Message.Boardcast (GameConfig.EVENT_ROOM_GO_BACK_HALL, bhaed);
	}

	//充值
	private void onGameOverRecharge(){
		SoundEffect.PlayBtnEffect();
		ChipData[] allChips = AppController.Instance.XData.Payment;
		// Opens the payment view with the first entry of the payment list.
		UIManager.CreatePaymentView(allChips[0]);
	}

	//换场次
	private void onGameOverChangeTable(){
		GameConfig.isInitiativaLeave = false;
		UIButton.setIsEnabled(changeTableGO, false);
		SoundEffect.PlayBtnEffect();
		RoomManager.ShareInstance.Message.Boardcast<int>(GameConfig.EVENT_ROOM_GO_CHANGE_TABLE, GameConfig.gamePlace.PlaceId);
		disappearRight();
	}

	private void onClickShowMulView(){
		// The multiple view is replayed only after its previous run has completed.
		if (overMulView != null && overMulView.isShowComplete) {
			SoundEffect.PlayBtnEffect();
			overMulView.show(overData);
		}
	}

	private void disappearLeft(){
		NGUITools.SetActive(rivalTalkTOGO.gameObject, false);
		NGUITools.SetActive(rivalTalkTOContentSpr.gameObject, false);
	}
	/// <summary>
	/// Hides the local bubble and then destroys the whole view, which ends every path that calls
	/// it.
	/// </summary>
	private void disappearRight(){
		NGUITools.SetActive(selfTalkTOGO.gameObject, false);
		NGUITools.SetActive(selfTalkTOContentSpr.gameObject, false);
		gameDestroy();
	}
	private void animationEnd(){
		// Hides the view 0.01 s later through `autoDis`.
		Invoke("autoDis", 0.01f);
	}
	private void autoDis() {
		NGUITools.SetActive(gameObject, false);
	}
	private void disappearExp(){
		// The `Animator` stays off until `tweenMoveEnd` enables it with the experience labels.
		gameObject.GetComponent<Animator>().enabled = false;
		NGUITools.SetActive(selfExpGO, false);
		NGUITools.SetActive(rivalExpGO, false);
	}

	private void tweenMove() {
		if (winLoseMoney != 0) {
			// Counts from 0 to the amount over one second, calling `onFlashUpdate` for each value;
			// the `long` is clamped before conversion, so 3,000,000,000 shows as 2,147,483,647.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", Convert.ToInt32(Math.Min(Int32.MaxValue, winLoseMoney)), "time", 1f, "onupdate", "onFlashUpdate", "oncomplete", "tweenMoveEnd"));
		} else {
			tweenMoveEnd();
		}
		// The chip flight starts right away, alongside the number count-up. With a zero amount no
		// count-up runs, so tweenMoveEnd is called directly.
		onFlashEnd();
	}

	IEnumerator move(UISprite sp) {
		// A random delay in tenths of a second staggers the chips so they do not leave together.
		yield return new WaitForSeconds(NGUITools.RandomRange(0, 10) / 10f);
		Vector3[] paths = new Vector3[3];
		paths[0] = startChipPos;
		paths[1] = currentCenterPos;
		paths[2] = currentChipPos;
		Hashtable args = new Hashtable();
		args.Add("path", paths);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("movetopath", true);
		// Each chip also gets a random flight time in tenths of a second.
		args.Add("time", NGUITools.RandomRange(0, 6) / 10f);
		
		// On arrival, `chipDisappear` runs on this view with the chip as its argument and hides
		// it.
		args.Add("oncomplete", "chipDisappear");
		args.Add("oncompleteparams", sp);
		args.Add("oncompletetarget", gameObject);
		iTween.MoveTo(sp.gameObject, args);
	}

	private void onFlashUpdate(int value) {
		// Both labels show the same value, with the winner's side marked plus and the loser's
		// marked minus.
		if(isWin) {
			selfWinLoseMoneyLabel.text = "+" + value.ToString();
			rivalWinLoseMoneyLabel.text = "-" + value.ToString();
		} else {
			rivalWinLoseMoneyLabel.text = "+" + value.ToString();
			selfWinLoseMoneyLabel.text = "-" + value.ToString();
		}
	}

	private void tweenMoveEnd() {
		// Final stage: turns the `Animator` and experience labels back on and reveals the again,
		// change-table or recharge buttons.
		gameObject.GetComponent<Animator>().enabled = true;
		NGUITools.SetActive(selfExpGO, true);
		NGUITools.SetActive(rivalExpGO, true);
		setSelfBankrupt(GameConfig.selfPlayerData);
	}
	private void onFlashEnd() {
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndeffectMoveChips);
		// Chips fly from the loser's chip point through the count symbol to the winner's chip
		// point.
		currentCenterPos = CountSymbolTran.position;
		if (isWin) {
			startChipPos = rivalChipPoint.position;
			currentChipPos = selfChipPoint.position;
		} else {
			startChipPos = selfChipPoint.position;
			currentChipPos = rivalChipPoint.position;
		}
		// Every chip is reset to the start point and shown before its own coroutine moves it.
		foreach (UISprite sp in listChips) {
			sp.transform.position = startChipPos;
			sp.gameObject.SetActive(true);
			StartCoroutine(move(sp));
		}
	}

	private void chipDisappear(UISprite sp) {
		NGUITools.SetActive(sp.gameObject, false);
	}

	private void setPhoto(PlayerData info) {
		bool isSelf = info.Mid == GameConfig.selfPlayerData.Mid;
		if (isSelf) {
			selfFrame.SetPlayer(info);
		} else {
			rivalFrame.SetPlayer(info);
		}
	}

	private void setSelfBankrupt(PlayerData info) {
		// Not bankrupt shows again and change-table; bankrupt shows recharge. Challenge places
		// always hide change-table and move the again button to x 38.
		bool bankrupt = isBankrupt(info.Money, GameConfig.gamePlace);
		NGUITools.SetActive(againGO,!bankrupt);
		NGUITools.SetActive(changeTableGO,!bankrupt);
		if(GameConfig.gamePlace.PlaceType == GameType.Challenge) {
			NGUITools.SetActive(changeTableGO, false);
			Vector3 pos = againGO.transform.localPosition;
			pos.x = 38f;
			againGO.transform.localPosition = pos;
		}
		NGUITools.SetActive(recharteGO, bankrupt);
	}
	
	/// <summary>
	/// A place whose `PlaceId` is 0 is replaced by the first money place; with a minimum of 1000,
	/// 999 chips count as bankrupt and 1000 do not.
	/// </summary>
	private bool isBankrupt(long money, GamePlace place = default(GamePlace)) {
		if (place.PlaceId == 0)
			place = AppController.Instance.XData.PlaceData.MoneyPlaces[0];
		// Less money than the place's minimum (CheckGamePlace's code 2) counts as bankrupt.
		return money < place.MinChips;
	}

}
