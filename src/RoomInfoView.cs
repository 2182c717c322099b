/*
 * Shows one lobby room row: the online count, the dichou value, the room's BMONEY from the XML
 * config as max win, and whether the player's money reaches the entry limit.
 */
using UnityEngine;

public class RoomInfoView : MonoBehaviour {
	public UISprite lockSp;
	public UILabel peopleNumTxt,dichouTxt,maxwinTxt;
	public int roomid;
	public UISprite btnChangeSp;
	
	private GlobalConfig globalConfig;
	
	// Use this for initialization
	void Awake () {
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	}
	
	public void setRoomInfo(int peopleNum, int dichou, int roomID, int selfMoney){
		roomid = roomID;
		peopleNumTxt.text = NumberHand.getNumberStr(peopleNum);
		int enterVip = 0;
		data.HallLimitData hallLimitData = null;
		hallLimitData = globalConfig.statusData.getHallLimitData(roomID);
		dichouTxt.text = "" + dichou;

		maxwinTxt.text = NumberHand.getNumberStr(globalConfig.xmlconfig.getRoomInfoDataById(roomID).BMONEY);
		// Without limit data the threshold stays 0, so any money of 0 or more unlocks the room.
		// Example: with downLimit 5000 and selfMoney 3000, the row shows the lock sprite and a
		// white button.
		if(hallLimitData!=null){
			enterVip = hallLimitData.downLimit;
		}
		
		if(selfMoney >= enterVip){
			if(roomid==1){
				btnChangeSp.color=Color.green;
			}else{
				btnChangeSp.color=Color.red;
			}
			lockSp.spriteName = "" + roomID;
			// Rescaled after each sprite name change so the scale matches the newly selected
			// sprite's inner size.
			lockSp.transform.localScale = new Vector3(lockSp.sprite.inner.width,lockSp.sprite.inner.height,1);
		}else{
			btnChangeSp.color=Color.white;
			lockSp.spriteName = "lock";
			lockSp.transform.localScale = new Vector3(lockSp.sprite.inner.width,lockSp.sprite.inner.height,1);
		}
	}

	public void refreshOnlineNum(int num){
		peopleNumTxt.text = NumberHand.getNumberStr(num);
	}
	
	void OnDestroy(){
	}
}
