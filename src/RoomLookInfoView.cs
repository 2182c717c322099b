/*
 * Shows a player's profile card in a room. `show` fills in name, sex icon, level, chips, win rate,
 * clear-ups, title, id and game count from `PlayerData`. It also toggles the widgets meant only
 * for other players (add friend, mute) or only for the local player (more chips). The mute button
 * flips the shared `GameConfig.isNoTalk` flag. The add-friend button sends one request at a time
 * and listens for the reply, a listener that `gameDestroy` also removes.
 */
using UnityEngine;

public class RoomLookInfoView : MonoBehaviour {
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel totalChipsLabel;
	public UILabel totalWinRateLabel;
	public UILabel clearTableLabel;
	public UILabel pointName;
	public UILabel gameId;
	public UILabel totalGame;
	public UISprite sexSprite;
	public UISprite noTalkSpr;
	public UIPhoto frame;
	public GameObject moreChipsGO;
	public GameObject noTalkGO;
	public GameObject AddFriendBtn;
	private PlayerData playerData;
	/// <summary>
	/// True while an add-friend request is waiting for its reply; it blocks a second request.
	/// </summary>
	private bool _isCalling;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void showFace(){
		NGUITools.SetActive (gameObject,false);
	}

	public void show(PlayerData data){
		DebugUtils.Log("data mid="+data.Mid, null);
		playerData = data;

		AddFriendBtn.SetActive(playerData.Mid != GameConfig.selfPlayerData.Mid);

		nameLabel.text = data.Name;
		Vector3 nameLabelPos = nameLabel.transform.localPosition;
		// Places the sex icon left of the name's centre by half the label's scaled width plus 20
		// units, and 2 units higher.
		float xoffset = nameLabel.transform.localScale.x * nameLabel.relativeSize.x / 2;
		nameLabelPos.x -= xoffset + 20;
		nameLabelPos.y += 2;
		sexSprite.spriteName  = getSexString(data.Sex);
		sexSprite.transform.localPosition = nameLabelPos;

		levelLabel.text = "Lv."+data.Level;
		totalChipsLabel.text = data.Money.ToString ();
		// Win rate is truncated to two decimals before display; 2 wins and 1 loss give 0.6667,
		// then 0.66, shown as about 66%, and no games give 0.
		float tmpNum = ((data.WinTimes + data.LoseTimes) <= 0) ? 0 : (float)data.WinTimes / (float)(data.WinTimes + data.LoseTimes);
		tmpNum = (int)(tmpNum * 100) / 100.00f;
		totalWinRateLabel.text = (tmpNum * 100) + "%";
		clearTableLabel.text = data.Clearup.ToString();
		pointName.text = AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(data.Exp, data.Point); 
		gameId.text = data.Mid.ToString();
		totalGame.text = (data.WinTimes + data.LoseTimes) + string.Empty;
		NGUITools.SetActive (gameObject,true);
		// The more-chips entry appears only on the local player's own card.
		NGUITools.SetActive (moreChipsGO, data.Mid == GameConfig.selfPlayerData.Mid);
		setNoTalk();
		setPhoto(data);
	}
	
	public void gameDestroy(){
		nameLabel = null;
		levelLabel = null;
		totalChipsLabel = null; 
		totalWinRateLabel = null;
		clearTableLabel = null;
		pointName = null;
		gameId = null;
		totalGame = null;
		sexSprite = null;
		noTalkSpr = null;
		moreChipsGO = null;
		noTalkGO = null;
		frame = null;
		playerData = null;
		NGUITools.SetActive(this.gameObject, false);
		NGUITools.Destroy(this.gameObject);
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addFriend",onAddHandler);
		_isCalling = false;
	}

	private void onMoreChipsEvent(){
		SoundEffect.PlayBtnEffect();
		UIManager.ShowSystemTips("功能暂未开放",UIManager.SystemTipType.ErrorType);
	}

	private void onNoTalkEvent(){
		SoundEffect.PlayBtnEffect();
		GameConfig.isNoTalk = !GameConfig.isNoTalk;
		setNoTalk();
	}

	private void setNoTalk(){
		// The sprite and 0.6 alpha show the mute state; the mute button itself is hidden on the
		// local player's own card.
		noTalkSpr.spriteName = GameConfig.isNoTalk ? "roomUIInfoNoExchangeBg" : "roomUIInfoNoExchange";
		noTalkSpr.MakePixelPerfect();
		noTalkSpr.alpha = GameConfig.isNoTalk ? 0.6f : 1;
		if (playerData.Mid == GameConfig.selfPlayerData.Mid) {
			NGUITools.SetActive(noTalkGO, false);
		} else {
			NGUITools.SetActive(noTalkGO, true);
		}
	}

	private string getSexString(int sex){
		// Any sex value other than 1 gets the girl icon.
		string sexStr = "roomUIInfoBoy";
		if(sex != 1){
			sexStr = "roomUIInfoGirl";
		}
		return sexStr;
	}

	private void setPhoto(PlayerData info) {
		bool isSelf = info.Mid == GameConfig.selfPlayerData.Mid;
		if (isSelf) {
			// The photo comes from `GameConfig`'s self or rival data; the passed player is only
			// used to choose between them.
			frame.SetPlayer(GameConfig.selfPlayerData);
		} else {
			frame.SetPlayer(GameConfig.rivalPlayerData);
		}
	}

	private void onAddFriend(){
		if(playerData.Mid == AppController.Instance.Player.Mid) {
			UIManager.ShowSystemTips("不能添加自己为好友",UIManager.SystemTipType.ErrorType);
			return;
		}
		// The already-a-friend check uses the local friend list before any request is sent.
		if (AppController.Instance.Player.getMyFriendData.isMyFriend(playerData.Mid)) {
			UIManager.ShowSystemTips("对方已经是您的好友了",UIManager.SystemTipType.ErrorType);
			return;
		}
		// While a request is pending, further clicks do nothing.
		if (!_isCalling) {
			_isCalling = true;
			LoaderManager.RegistListener("?m=friend&p=action&cmd=addFriend",onAddHandler);
			LoaderManager.Instance.PhpCaller.CallAddFriendByMid(playerData.Mid);
		}
	}
	
	private void onAddHandler(Elvevex.Events.IEventData<string> e) {
		LoaderManager.RemoveListener("?m=friend&p=action&cmd=addFriend",onAddHandler);
		_isCalling = false;
		// The listener is removed and the flag cleared on any reply, but the success tip appears
		// only when the reply carries friend data.
		if (((Elvevex.Events.EventData<string, FriendData>)e).Data != null) {
			UIManager.ShowSystemTips("添加好友成功",UIManager.SystemTipType.CommonType);
		}
	}
}
