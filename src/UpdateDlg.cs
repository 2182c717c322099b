/*
 * Update dialog fed by the stored client version. Start fills in the text and reward, hides the
 * close button for forced updates and chooses install or download wording based on ApkReady.
 * Download installs a ready package or opens the link, then quits on a forced update or closes
 * otherwise. Close clears ApkReady and loads scene 1.
 */
using UnityEngine;

public class UpdateDlg : MonoBehaviour
{

	public GameObject BtnClose;

    public GameObject androidSubmitItem;

    public GameObject iosSubmitItem;

	public UILabel LbContent;

	public UILabel LbReward;

	public UILabel LbText1;

	public UILabel LbText2;
	public UILabel LbText3;

	public UILabel underline;
	private ClientVersion nClient;

	// Use this for initialization
	void Start()
	{
		nClient = AppController.Instance.XData.CVersion;
		LbContent.text = nClient.Content;
		// A forced update has no close button, so the dialog can only be left through a download
		// button.
		BtnClose.SetActive(!nClient.IsForce);
        NGUITools.SetActive(iosSubmitItem, false);
        NGUITools.SetActive(androidSubmitItem, true);
		NGUITools.SetActive(LbText1.gameObject,true);
		NGUITools.SetActive(underline.gameObject,true);
		LbReward.text = nClient.money.ToString();
		if (AppController.Instance.XData.ApkReady == 1)
		{
			LbText1.text = "已下载";
			LbText2.text = "立即安装";
			underline.text = "____";
		}
		else
		{
			LbText1.text = string.Empty;
			LbText2.text = "立即下载";
			underline.text = string.Empty;
		}
	}

	/// <summary>
	/// 关闭按钮
	/// </summary>
	private void onClickClose()
	{
		SoundEffect.PlayBtnEffect();
		AppController.Instance.XData.ApkReady = 0;
		UIManager.Instance.CloseAndDispose(gameObject, "systemDlg/UpdateDlg");
		Application.LoadLevelAsync(1);
	}

	/// <summary>
	/// 下载按钮
	/// </summary>
	private void onClickDownload()
	{
		if (AppController.Instance.XData.ApkReady == 1)
		{
			// ApkReady 1 means a package is already downloaded, so it is installed by version code
			// instead of opening the link.
			ExtendInterface.CallUpdateApk(string.Empty, nClient.VersionCode.ToString(), 1);
		}
		else
		{
			Application.OpenURL(nClient.LinkUrl);
			if (nClient.IsForce)
			{
				Application.Quit();
			}
			else
			{
				onClickClose();
			}
		}
	}

	private void onClickIOSDownload()
    {
        Application.OpenURL(nClient.LinkUrl);
        if (nClient.IsForce)
        {
            Application.Quit();
        }
        else
        {
            onClickClose();
        }
    }
}
