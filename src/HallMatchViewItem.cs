/*
 * Shows one match place card with its name, ante, chip award and online count. The card locks when
 * the player's level is below the place's nonzero MinLevel. Selecting it broadcasts
 * enter_room_model with the place.
 */
using UnityEngine;

public class HallMatchViewItem : MonoBehaviour {
	public UILabel LbPlaceName;
	public UILabel LbAwardValue;
	
	public UISprite SpCenterBg;
	public UILabel LbOnlineCount;
	public UILabel LbAnteValue;
    public GameObject lockMc;
    public UILabel Lblock;

	private GamePlace thePlace;

	public void SetContext (GamePlace data)
	{
		thePlace = data;
		LbPlaceName.text = thePlace.PlaceName;
		LbAnteValue.text = thePlace.Ante.ToString();
		LbAwardValue.text = thePlace.ChipsAward.ToString();
		LbOnlineCount.text = thePlace.OnlineCount.ToString();
        // A MinLevel of 0 means no level requirement.
        if (thePlace.MinLevel != 0 && AppController.Instance.Player.Level < thePlace.MinLevel)
        {
           lockMc.SetActive(true);
           Lblock.text = string.Format("Lv.{0}解锁", thePlace.MinLevel);
           setAlpha(true);
           
        }
        else
        {
            lockMc.SetActive(false);
            setAlpha(false);
        }
	}
	
	private void onSelectRoom()
	{
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.Message.Boardcast<GamePlace>("enter_room_model",thePlace);
	}
    private void setAlpha(bool isLock)
    {
        // Only the background is tinted: gray when locked, white otherwise.
        Color color = isLock ? Color.gray : Color.white;
        SpCenterBg.color = color;
    }
}
