/*
 * Dialog with two button handlers, each of which first plays a button sound and closes this
 * dialog. onReLogin then destroys four named scene objects and reloads scene 0; onExit quits the
 * application.
 */
using UnityEngine;
using Elvevex;

public class KickUserDlg : MonoBehaviour
{

    // Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	public void show()
	{

    }

    void onReLogin()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose(gameObject, "systemDlg/KickUserDlg");
		
		// 重新设置变量
		GameObject obj = GameObject.Find("AppInitialize");
		// Each object is found by its exact name, so a renamed object survives the reload.
		NGUITools.Destroy(obj);
		obj = GameObject.Find("ExtendCallback");
		NGUITools.Destroy(obj);
		obj = GameObject.Find("OutResourse");
		NGUITools.Destroy(obj);
		obj = GameObject.Find("SoundEffect");
		NGUITools.Destroy(obj);
		
		Application.LoadLevelAsync(0);
	}
	
	void onExit()
    {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose(gameObject, "systemDlg/KickUserDlg");
        Application.Quit();
	}
		
}
