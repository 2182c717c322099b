/*
 * Displays one room card with its name, ante, energy cost and online count. The card is greyed
 * behind a lock showing the required level when the player is below it. Selecting it broadcasts
 * enter_room_model with the room.
 */
using UnityEngine;

public class HallEnergyViewItem : MonoBehaviour {
	public UILabel nameTxt;
	public UILabel bonus;
	public UILabel bonusTitle;
	public UILabel onlineNum;
	public UILabel energyCost;
	public UILabel energyCostTitle;
	public UISprite SpCenterBg;
	public GameObject lockMc;
	public UILabel Lblock;
	GamePlace tempdata;
	
	void Start(){
		
	}
	
	public void SetContext(GamePlace roomdata){
		tempdata = roomdata;
		nameTxt.text = tempdata.PlaceName;
		bonus.text = tempdata.Ante.ToString();
		energyCost.text = "-"+tempdata.Power.ToString();
		onlineNum.text = tempdata.OnlineCount.ToString();
		// A MinLevel of 0 never locks. For example, MinLevel 10 with the player at level 7 locks
		// the card and shows Lv.10.
		if (tempdata.MinLevel!=0 && AppController.Instance.Player.Level<tempdata.MinLevel)
		{
			Lblock.text=  string.Format("Lv.{0}解锁", tempdata.MinLevel);
			setAlpha(true);
		}
		else 
		{
			setAlpha(false);
		}
	}
	
	private void onSelectRoom()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.Message.Boardcast<GamePlace>("enter_room_model",tempdata);
	}
	private void setAlpha(bool isLock)
	{
		lockMc.SetActive(isLock);
		// Locked cards tint the cost, bonus and background widgets gray, and unlocked ones white.
		Color color=isLock?Color.gray:Color.white;
		energyCostTitle.color=energyCost.color=bonusTitle.color=bonus.color=SpCenterBg.color=color; 
	}
}
