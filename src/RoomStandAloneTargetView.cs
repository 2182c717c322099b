/*
 * Popup that shows the current level's goal before play. show writes the goal description and
 * starts the AnimationPopup component, which must sit on the same object. Begin broadcasts the
 * level-begin event, and back broadcasts a return to the hall's level list with this level
 * attached. Every exit goes through disappear, which removes the popup from UIManager and destroys
 * the object.
 */
using UnityEngine;
using data;

public class RoomStandAloneTargetView : MonoBehaviour
{
	public UILabel contentLabel;
	
	private StandAloneLevelData curSALevelData;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void show(StandAloneLevelData curSALevelData)
	{
		this.curSALevelData = curSALevelData;
		contentLabel.text = curSALevelData.aimDes;


		GetComponent<AnimationPopup>().show();
	}
	
	public void gameDestroy()
	{
		disappear();
	}
	
	void onBeginLevel()
	{
		SoundEffect.PlayBtnEffect();

		data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_STAND_ALONE_LEVEL_BEGIN);

		disappear();
	}
	
	void onBackHall()
	{
		SoundEffect.PlayBtnEffect();
		BackHallAutoEnterData backData = new BackHallAutoEnterData();
		backData.autoEnter = BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL;
		backData.Data = curSALevelData;
		RoomManager.ShareInstance.Message.Boardcast<BackHallAutoEnterData>(GameConfig.EVENT_ROOM_GO_BACK_HALL, backData);

		disappear();
	}
	
	private void disappear()
	{
		contentLabel=null;
		UIManager.Instance.RemovePop();
		Destroy(gameObject);
	}

}
