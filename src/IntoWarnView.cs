/*
 * A warning popup whose layout depends on showContext's type: 1 shows both the more-money and
 * quick-game buttons on a tall background. 2 shows only quick game, and any other value only more
 * money. Those two layouts use a shorter background without the divider. Each action closes and
 * destroys the popup.
 */
using UnityEngine;
using events;

public class IntoWarnView : MonoBehaviour {
	
	public GameObject btnMoreMoney;
	public GameObject btnQuickGame;
	public GameObject objBack;
	public GameObject objLine;
	public UILabel lbContext;
	
	private GlobalConfig globalConfig;
	private SoundManager soundManager;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Must be called before any button is used, since globalConfig and soundManager are set only
	/// here.
	/// </summary>
	public void showContext(GlobalConfig gbConfig,short type, string txtMsg)
	{
		globalConfig = gbConfig;
		soundManager = gbConfig.soundManager;
		if(type==1)
		{
			setNormalContext();
		}
		else if(type==2)
		{
			setGameContext();
		}
		else
		{
			setShopContext();
		}
		lbContext.text = txtMsg;
	}
	
	private void setNormalContext()
	{
		btnMoreMoney.SetActiveRecursively(true);
		btnQuickGame.SetActiveRecursively(true);
		btnMoreMoney.transform.localPosition = new Vector3(200f,-45f,-1);
		btnQuickGame.transform.localPosition = new Vector3(200f,-154f,-1);
		objBack.transform.localScale = new Vector3(620f,370f,1f);
		objLine.SetActiveRecursively(true);
	}
	
	private void setGameContext()
	{
		btnMoreMoney.SetActiveRecursively(false);
		btnQuickGame.SetActiveRecursively(true);
		// With one button shown, it takes the upper slot (-45), which the more-money button uses
		// in the two-button layout.
		btnQuickGame.transform.localPosition = new Vector3(200f,-45f,-1);
		objBack.transform.localScale = new Vector3(620f,260f,1f);
		objLine.SetActiveRecursively(false);
	}
	
	private void setShopContext()
	{
		btnMoreMoney.SetActiveRecursively(true);
		btnQuickGame.SetActiveRecursively(false);
		btnQuickGame.transform.localPosition = new Vector3(200f,-45f,-1);
		objBack.transform.localScale = new Vector3(620f,260f,1f);
		objLine.SetActiveRecursively(false);
	}
	
	private void onNavShop()
	{
		globalConfig.staEventControl.setEventData(data.StatisticsEventConfig.EVENT_SHOP_NOMONEY);
		// Records the no-money shop statistic, then asks the dispatcher to open window 4.
		LoginEventDispatcher.Instance().navToWindow(4);
		onExit();
	}
	private void onQuickGame(){		
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		
		ProcessEventDispatcher.Instance().onQuickPlay();
		onExit();
	}
	
	private void onExit(){
		soundManager.PlaySound(soundManager.menu.clip,0.6f);
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
