/*
 * Account-switch dialog. Start writes a prompt that depends on the current login type. Each login
 * button opens the login view on the dialog layer, starts that login type and then closes this
 * dialog.
 */
using UnityEngine;

public class SwitchAccountView : MonoBehaviour
{
	public UILabel LbContent;

	public GameObject BtnWeixin;

	public GameObject BtnWeibo;

	private void Start()
	{
		string loginTarget = AppConfig.Instance.LoginTarget;
		// Guest users get a prompt to log in another way. Any other login type names the current
		// account type, and an unknown type leaves the name blank.
		if (loginTarget == LoginType.guest.ToString())
		{
			LbContent.text = "当前为游客模式，为了您的账号安全，建议使用以上方式登录游戏，首次使用手机方式登录可获得[FFFF00]3000筹码[-]和[FFFF00]捷豹SLP01球杆[-]哦";
		}
		else
		{
			string text = string.Empty;
			if (loginTarget == LoginType.phone.ToString())
			{
				text = "手机";
			}
			else if (loginTarget == LoginType.weibo.ToString())
			{
				text = "微博";
			}
			else if (loginTarget == LoginType.weixin.ToString())
			{
				text = "微信";
			}
			LbContent.text = string.Format("您当前使用的{0}账号登陆，账号更安全", text);
		}
	}

	private void onClickPhone()
	{
		LoginView loginView = UIManager.Instance.CreateUI<LoginView>("loginView/LoginView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerDialog, true);
		loginView.StartLogin(LoginType.phone);
		onClickClose();
	}

	private void onClickWeixin()
	{
		LoginView loginView = UIManager.Instance.CreateUI<LoginView>("loginView/LoginView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerDialog, true);
		loginView.StartLogin(LoginType.weixin);
		onClickClose();
	}

	private void onClickWeibo()
	{
		LoginView loginView = UIManager.Instance.CreateUI<LoginView>("loginView/LoginView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerDialog, true);
		loginView.StartLogin(LoginType.weibo);
		onClickClose();
	}

	private void onClickClose()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose(gameObject, "notice/NoticeView");
	}
}
