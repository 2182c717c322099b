/*
 * Settings panel that shows the version and login type and mirrors the sound, target-ball and
 * auto-update switches. Each toggle handler stores its setting in SoundEffect or PlayerCache and
 * then calls SetContext, which reads every switch back. The tabs therefore show the stored values
 * rather than just the click state.
 */
using UnityEngine;
using Elvevex.Events;
using data;

public class SetterView : MonoBehaviour {
	
	public Tabbox BoxMusic;							// 背景音乐开启状态 true 为开启
	public Tabbox BoxEffect;						// 音效开启状态
	public Tabbox BoxVoice;							// 语音开启状态
	public Tabbox BoxDuang;							// 震动开启状态 
	public Tabbox BoxTarget;                        // 目标显示
	public Tabbox BoxAutoUpdate; 					// 自动更新

	public GameObject ObjAccount;					// 账号
	public GameObject ObjAutoUpdata; 				// 自动更新

	public UILabel LbVersion; 						// 版本号
	public UILabel LbAccount;
	public UISprite iconLogin;
	
	private AppController app;
	
	private void Start () 
	{
		app = AppController.Instance;
		LbVersion.text = string.Format ("版本V{0}", AppConfig.Instance.VersionName);

		string loginType = AppConfig.Instance.LoginTarget;
		// LoginTarget is compared with the enum names as strings. An unknown value hides the
		// account row, but the icon still gets MakePixelPerfect.
		if (loginType == LoginType.guest.ToString())
		{
			LbAccount.text = "游客登录";
			iconLogin.spriteName = "guestIcon";
		}
		else if (loginType == LoginType.weibo.ToString())
		{
			LbAccount.text = "微博登录";
			iconLogin.spriteName = "icon_sina";
		}
		else if (loginType == LoginType.phone.ToString())
		{
			LbAccount.text = "手机登陆";
			iconLogin.spriteName = "phoneIcon";
		}
		else if (loginType == LoginType.weixin.ToString())
		{
			LbAccount.text = "微信登录";
			iconLogin.spriteName = "icon_weixin";
		}
		else
		{
			ObjAccount.SetActive(false);
		}
		iconLogin .MakePixelPerfect ();

		SetContext ();
	}
	
	private void SetContext () 
	{
		SoundEffect sndEffect = SoundEffect.Instance;
		BoxMusic.IsTab = sndEffect.EnabledMusic;
		BoxEffect.IsTab = sndEffect.EnabledEffect;
		BoxVoice.IsTab = sndEffect.EnabledVoice;
		BoxTarget.IsTab = PlayerCache.TargetBall;  // 目标开启状态
		BoxAutoUpdate.IsTab = PlayerCache.AutoUpdate;  // 自动更新
	}
	
    private void onClickMusic (bool selected) 
	{
		SoundEffect.PlayBtnEffect();
		SoundEffect.SetMusic(selected);
		SetContext ();
	}
	
    private void onClickEffect (bool selected) 
	{
		SoundEffect.PlayBtnEffect();
		SoundEffect.SetEffect(selected);
		SetContext ();
	}
	
    private void onClickVoice (bool selected) 
	{
		SoundEffect.PlayBtnEffect ();
		SoundEffect.SetVoice(selected);
		SetContext ();
	}

	private void onClickShake(bool selected) 
	{
		SoundEffect.PlayBtnEffect ();
	}

	private void onClickTargetBall(bool selected) {
		SoundEffect.PlayBtnEffect ();
		// Stored in PlayerCache; SetContext then reads it back into BoxTarget.
		PlayerCache.TargetBall = selected;
		SetContext();
	}
	
	private void onClickAccount() 
	{
		SoundEffect.PlayBtnEffect ();
		// GetBack runs before the switch-account dialog is created in the main UI container.
		UIManager.Instance.GetBack();
		UIManager.Instance.CreateUI<LoginView>("loginView/SwitchAccountView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerDialog, true);
	}
	
	private void onClickUpdate() 
	{
		SoundEffect.PlayBtnEffect ();
		// IsLatestVersion chooses between a 2-second tip and the update dialog. Only the dialog
		// path also calls GetBack.
		if (app.XData.IsLatestVersion) {
			UIManager.ShowSystemTips ("当前已经是最新版本！", UIManager.SystemTipType.CommonType, 2f);
		}
		else {
			UIManager.ShowUpdateDlg ();
			UIManager.Instance.GetBack();
		}
	}
	
	// The older client's settings panel (PublishUISetting.setterViewShow) opens and closes it.
	public void init(GlobalConfig globalConfig, SoundManager soundManager)
	{
		// Activates the panel and redraws the switches. hide only deactivates the object, so the
		// stored settings are untouched.
		NGUITools.SetActive(gameObject, true);
		SetContext();
	}

	public void hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	private void onClickAutoUpdate(bool selected) {
		SoundEffect.PlayBtnEffect ();
		PlayerCache.AutoUpdate = selected;
		SetContext ();
	}

}
