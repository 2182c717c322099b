/*
 * Shows a player profile card. For the local player it allows editing of nickname and gender; for
 * any other player it is read-only. SetContext decides which. For the local player it draws the
 * cached data at once and then requests fresh info. For others it requests info by id and removes
 * the edit buttons and click components. Both server replies reach onUserInfoHandler, which
 * replaces player and redraws through setContent. An edit registers a listener on the edit
 * endpoint before each request and removes it on the reply; a success broadcasts
 * update_player_info.
 */
using UnityEngine;
using Elvevex.Events;
using data;

public class PlayerView : MonoBehaviour, IAnimation {

	public GameObject PhotoLoading;										// 头像loading动画
	public GameObject MaskCollider;										// 动画播放过程屏蔽点击
	public UISprite MdfSprite;											// 修改SpriteName

	public GameObject ObjGenderBg;										// 修改名字 性别显示
	public UISprite BtnGender;											// 切换性别按钮
	public UIPhoto HeadSprite; 											// 头像
	public UISprite medalSp;											// 勋章图片
	public UILabel LBGameID; 											// 唯一标示(不可修改): 
	public UILabel NameLabel; 											// 显示昵称属性
	public UIInput NameInput; 											// 输入框
	public UILabel LBMoney; 											// 金币

	public UILabel LBTickets;

	public UILabel LBLvValue; 											// 等级文本
	public UILabel LBLvRate; 											// x/y 文本
	public UISlider LevelBar; 											// 等级渐变显示

	public UILabel LBMaxMoney; 											// 最多金币
	public UILabel LBMaxWinMoney; 										// 最大赢取
	public UILabel LBMaxMultiple; 										// 牌最大倍数
	public UILabel LBGameTimes; 											// 游戏总次数
	public UILabel LBWinTimes; 											// 胜利的次数
	public UILabel LBWinRate; 											// 胜率
	public UILabel LBClearup;											// 遁逃总次数
	public UILabel pointName;											// 称号

	public UILabel LBNormal;											// 常规信息文本
	public UILabel LBMatch;												// 比赛信息文本
	public SelectBox right;												// 右切换箭头
	public SelectBox left;												// 左切换箭头
	public GameObject baseInfo;											// 基本信息面板
	public GameObject matchInfo;										// 比赛信息面板

	public UILabel LbMatchTotalTimes;									// 比赛总次数
	public UILabel LbMatch_1_Times;										// 万人比赛次数
	public UILabel LbMatch_2_Times;										// 四人比赛次数
	public UILabel LbMatch_3_Times;										// 两人比赛次数
	
	public UILabel LbMatchWinTotalTimes;								// 比赛胜利总次数
	public UILabel LbMatchWin_1_Times;									// 万人比赛胜利次数
	public UILabel LbMatchWin_2_Times;									// 四人比赛胜利次数
	public UILabel LbMatchWin_3_Times;									// 两人比赛胜利次数
	
	public GameObject ObjCamera;										// 照相机点击
	public GameObject ObjPhoto;											// 头像点击
	public GameObject ObjGender;										// 性别点击
	public GameObject ObjModify;										// 修改(昵称)按钮
	public GameObject ObjChips;											// 添加筹码按钮
	public GameObject ObjBcoins;										// 添加点券

	private int playerId;												// 查看玩家的ID值
	private PlayerData player;											// 查看玩家的信息专用
	private bool isMyself;												// 查看玩家是否为自己
	private bool mdfStatus;												// 修改状态
	private bool callingHttp;											// 是否正在等待网络连接完成
	/// <summary>
	/// true shows the basic-info page and false the match page. onClickArrow changes it, and
	/// SetCurPageInfo applies it.
	/// </summary>
	private bool _baseInfo = true;
	
	private void Awake()
	{
		UIManager.RegistListener("update_player_info", onUIManagerHandler);
		UIManager.RegistListener("upload_photo_start", onUIManagerHandler);
		// Both the own-info endpoint and the by-id endpoint feed the same handler.
		LoaderManager.RegistListener("?m=member&p=gateway&cmd=info", onUserInfoHandler);
		LoaderManager.RegistListener("?m=member&p=gateway&cmd=getUserInfo", onUserInfoHandler);
	}
	
	private void OnDestroy()
	{
		UIManager.RemoveListener("update_player_info", onUIManagerHandler);
		UIManager.RemoveListener("upload_photo_start", onUIManagerHandler);
		LoaderManager.RemoveListener("?m=member&p=gateway&cmd=info", onUserInfoHandler);
		LoaderManager.RemoveListener("?m=member&p=gateway&cmd=getUserInfo", onUserInfoHandler);

		// Cancels a delayed showModifyWithoutSound still pending from showModifyPart.
		CancelInvoke("showModifyWithoutSound");
	}

	private void onUIManagerHandler(IEventData<string> data) {
		// This view broadcasts update_player_info itself as well, so the head photo is redrawn
		// after its own edits as well as after an upload.
		if(data.EventKey == "update_player_info") {
			PhotoLoading.SetActive(false);
			HeadSprite.SetPlayer(player);
		}else if(data.EventKey == "upload_photo_start") {
			PhotoLoading.SetActive(true);
		}
	}
	
	private void onUserInfoHandler(IEventData<string> data) {
		
		// The cast expects an EventData carrying a PlayerData; any other payload type throws
		// InvalidCastException.
		EventData<string, PlayerData> e = (EventData<string, PlayerData>)data;
		player = e.Data;
		setContent();

		// Only a refresh of the local player is broadcast to other views.
		if(isMyself) {
			UIManager.Instance.Message.Boardcast("update_player_info");
		}
	}

	public void SetContext(int mid) {
		
		playerId = mid;
		if(playerId == AppController.Instance.Player.Mid) {  // 查看自己
			isMyself = true;
			player = AppController.Instance.Player;
			setContent();
			LoaderManager.Instance.PhpCaller.CallUserInfo();
		}else {  // 查看其他玩家 限制头像点击
			isMyself = false;
			LoaderManager.Instance.PhpCaller.GetUserInfoByMid(playerId);

			ObjCamera.SetActive(false);
			ObjModify.SetActive(false);
			ObjChips.SetActive(false);
			ObjBcoins.SetActive(false);
			// Removing UIButtonMessage stops the photo and gender objects from sending their click
			// messages. Removing UIButtonScale stops the photo's press scaling.
			Destroy(ObjPhoto.GetComponent<UIButtonMessage>());
			Destroy(ObjPhoto.GetComponent<UIButtonScale>());
			Destroy(ObjGender.GetComponent<UIButtonMessage>());
		}
	}
	
	private void setContent() {
		
		LBGameID.text = "(游戏ID:" + player.Mid.ToString() + ")";
		NameLabel.text = player.Name;
		NameInput.text = player.Name;
		
		// Sex 1 shows the male icon and any other value the female icon. The sprite name is later
		// read back as the current gender.
		bool sex = (player.Sex == 1);
		BtnGender.spriteName = sex ? "icon_male" : "icon_female";
		
		HeadSprite.SetPlayer(player);
		
		LBMoney.text = player.Money.ToString();
		LBTickets.text = player.Ticket.ToString();

		// The level is looked up from the config by experience and written back onto player.
		LevelData data = AppController.Instance.XConfig.LevelSets.GetLevelByExp(player.Exp);
		
		player.Level = data.Level;
		// The fill ratio is Exp over the level's MaxExp; for example, 450 of 1000 gives 0.45.
		float scale = (float)player.Exp /(float)(data.MaxExp);

		LBLvValue.text = data.Level.ToString();
		
		// [00ff00]...[-] is NGUI colour markup, so the current Exp shows in green before /MaxExp.
		LBLvRate.text = "[00ff00]" + player.Exp + "[-]/" + data.MaxExp;
		LevelBar.sliderValue = scale;
		LBMaxMoney.text = player.MaxMoney.ToString();
		LBMaxWinMoney.text = player.MaxWinMoney.ToString();
		LBMaxMultiple.text = player.MaxMultiple.ToString();
		LBGameTimes.text = (player.WinTimes + player.LoseTimes).ToString();
		LBWinTimes.text = player.WinTimes.ToString();
		// The divisor is at least 1 and the result is truncated to a whole percent. For example, 3
		// wins and 5 losses give 3/8 = 0.375, shown as 37%; with no games played it shows 0%.
		LBWinRate.text = (int)(((float)(player.WinTimes) / (float)((Mathf.Max(player.WinTimes + player.LoseTimes, 1)))) * 100) + "%";

		LBClearup.text = player.Clearup.ToString();
		LbMatchTotalTimes.text = player.matchTotalTime.ToString();
		LbMatch_1_Times.text = player.match_1_times.ToString();
		LbMatch_2_Times.text = player.match_2_times.ToString();
		LbMatch_3_Times.text = player.match_3_times.ToString();

		LbMatchWinTotalTimes.text = player.matchWinTime.ToString();
		LbMatchWin_1_Times.text = player.matchWin_1_times.ToString();
		LbMatchWin_2_Times.text = player.matchWin_2_times.ToString();
		LbMatchWin_3_Times.text = player.matchWin_3_times.ToString();

		pointName.text  = AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(player.Exp, player.Point);

		// Each redraw resets to read mode and hides the loading spinner, so an edit in progress
		// closes when fresh data arrives.
		SetCurPageInfo();
		SetMdfContext(false);
		PhotoLoading.SetActive(false);

		// A medal id of 0 hides the medal. Otherwise the sprite award_medal_<id> is shown at its
		// native pixel size.
		medalSp.gameObject.SetActive (player.CurTaskMedal != 0);
		if (player.CurTaskMedal != 0) {
			medalSp.spriteName = "award_medal_" + player.CurTaskMedal;
			medalSp.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Keeps exactly one panel active and gives the two arrows opposite Selected flags.
	/// </summary>
	private void SetCurPageInfo () {
		baseInfo.SetActive (_baseInfo);
		matchInfo.SetActive (!_baseInfo);
		right.Selected = !_baseInfo;
		left.Selected = _baseInfo;
	}

	private void SetMdfContext(bool mdf) {
		mdfStatus = mdf;
		if(mdfStatus) {
			NameInput.gameObject.SetActive(true);
			NameLabel.gameObject.SetActive(false);
			
			MdfSprite.spriteName = "mdf_submit";
			// The submit sprite is scaled to 88 and the modify sprite to 55; the two swap with the
			// mode.
			MdfSprite.transform.localScale = new Vector3(88, 88, 1.0f);
			NameInput.selected = true;
		}else {
			NameInput.gameObject.SetActive(false);
			NameLabel.gameObject.SetActive(true);
			// Leaving edit mode also hides the gender background; entering edit mode leaves it
			// unchanged.
			ObjGenderBg.SetActive(false);
			
			MdfSprite.spriteName = "btn_modify";
			MdfSprite.transform.localScale = new Vector3(55, 55, 1.0f);
		}
	}

	private void onClickBuy() {
		closeView();
		UIManager.ShopPaymentView();
	}

	private void onClickTickets() {  // 点券
		closeView();
		// Opens the task view as a dialog and calls setBoxView(2) on it.
		TaskView view = UIManager.Instance.CreateUI<TaskView>("task/TaskView", transform.parent, true, UIManager.UILayer.LayerDialog, true);
		view.setBoxView(2);
	}

	private void onClickGender() { // 性别切换
		
		// callingHttp blocks further toggles until onModifyHandler clears it. The icon flips at
		// once, and its new name decides the sex that is sent: male is 1, female is 0.
		if (!callingHttp) {
			BtnGender.spriteName = BtnGender.spriteName == "icon_male" ? "icon_female" : "icon_male";
			int sex = BtnGender.spriteName == "icon_male" ? 1 : 0;
			LoaderManager.RegistListener("?m=member&p=gateway&cmd=edit", onModifyHandler);
			LoaderManager.Instance.PhpCaller.CallModifyUserInfo(player.Name, sex);
			callingHttp = true;
		}
	}
	
	public void showModifyPart() { // 显示修改面板 暂时 编辑昵称
		// Edit mode opens after a 0.5 s delay.
		Invoke("showModifyWithoutSound", 0.5f);
	}

	private void showModifyWithoutSound() {
		SetMdfContext(true);
	}
	
	private void onClickModify() { // 修改按钮点击
		SoundEffect.PlayBtnEffect();
		if (mdfStatus) {
			// An empty entry falls back to the current name, so no request is sent for it.
			if(string.IsNullOrEmpty(NameInput.text)) {
				NameInput.text = player.Name;
			}
			int sex = BtnGender.spriteName == "icon_male" ? 1 : 0;
			// isEquel is true when the name differs. Only then is the label updated at once and a
			// request sent with the gender shown by the icon.
			bool isEquel = (player.Name != NameInput.text); 
			if(isEquel) { // 昵称设置过了
				NameLabel.text = NameInput.text;
				LoaderManager.RegistListener("?m=member&p=gateway&cmd=edit", onModifyHandler);
				LoaderManager.Instance.PhpCaller.CallModifyUserInfo(NameInput.text, sex);
				callingHttp = true;          
			}
			// Returns to read mode right away; the server reply arrives later in onModifyHandler.
			SetMdfContext(false);
		}else {
			SetMdfContext(true);
		}
	}
	
	private void onModifyHandler(IEventData<string> data) {
		
		// Cleared whatever the result, so gender toggling works again after a failed edit.
		callingHttp = false;

		EventData<string, bool> eData = (EventData<string, bool>)data;
		// On success, player takes the name from the input and the sex from the icon, then other
		// views are told to resync.
		if(eData.Data) {
			player.Name = NameInput.text;
			player.Sex = BtnGender.spriteName == "icon_male" ? 1 : 0;
			NameLabel.text = player.Name;
			HeadSprite.SetPlayer(player);
			UIManager.Instance.Message.Boardcast("update_player_info");       // 通知大厅昵称同步
		}
		// Removed after every reply, matching the registration made before each request.
		LoaderManager.RemoveListener("?m=member&p=gateway&cmd=edit", onModifyHandler);
	}

	public void OnAnimationStart() {
		
		MaskCollider.SetActive(false);
	}

	public void OnAnimationEnded() {
		
		MaskCollider.SetActive(true);
	}

	private void closeView() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "playerInfo/PlayerView");
	}
	
	private void onClickUploadPhoto() {
		
		ExtendInterface.CallUploadPhoto();
	}

	/// <summary>
	/// The arrow callbacks act only when the box becomes selected. The right arrow shows the match
	/// page and the left arrow the base page.
	/// </summary>
	private void onClickRight (bool selected) {
		if (selected) {
			onClickArrow(false);
		}
	}

	private void onClickLeft (bool selected) {
		if (selected) {
			onClickArrow(true);	
		}
	}

	private void onClickArrow (bool isBaseInfo) {
		// Clicking the page already shown does nothing, not even the sound. The label of the
		// chosen page turns white and the other turns pale blue.
		if (_baseInfo == isBaseInfo) {
			return;
		}
		SoundEffect.PlayBtnEffect();

		_baseInfo = isBaseInfo;
		if (isBaseInfo)  {
			LBNormal.color = Color.white;
			LBMatch.color = new Color (0.75f, 0.835f, 1f);
		}
		else {
			LBNormal.color = new Color (0.75f, 0.835f, 1f);
			LBMatch.color = Color.white;
		}
		SetCurPageInfo ();
	}
}
