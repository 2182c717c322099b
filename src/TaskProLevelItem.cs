/*
 * One tile in the progression task groups, keyed by group id with a display name. The tile
 * compares its id with the player's current group id. Lower ids show as finished, the same id is
 * highlighted, and higher ids are locked. Only the current group's tile opens its task list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskProLevelItem : MonoBehaviour {
	public UILabel groupNameTxt;
	public UISprite itemSp;
	public GameObject itemRect;
	public GameObject finishItem;
	public GameObject lockItem;

	KeyValuePair<int, string> _kv;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetContext(KeyValuePair<int, string> kv) {
		_kv = kv;
		groupNameTxt.text = _kv.Value;
		// The group id picks the sprite, e.g. key 2 gives "level_2".
		itemSp.spriteName = "level_" + _kv.Key;

		lockItem.SetActive(false);
		finishItem.SetActive(false);

		int curgid = AppController.Instance.Player.myTasksData.CurProTaskGroupId;

		itemRect.SetActive(false);
		if (_kv.Key < curgid) {
			finishItem.SetActive(true);
		} else if (_kv.Key == curgid) {
			itemRect.SetActive(true);
		} else {
			lockItem.SetActive(true);
		}
	}

	void onClickTaskList() {
		SoundEffect.PlayBtnEffect();
		int curgid = AppController.Instance.Player.myTasksData.CurProTaskGroupId;
		if (_kv.Key != curgid) {
			if (_kv.Key > curgid) {
				UIManager.ShowSystemTips("该任务为锁定状态", UIManager.SystemTipType.ErrorType);
			} else {
				UIManager.ShowSystemTips("该组任务已经完成", UIManager.SystemTipType.ErrorType);
			}
			return ;
		}

		// Broadcasts the whole id-and-name pair to whichever listener shows the group's task list.
		UIManager.Instance.Message.Boardcast<KeyValuePair<int, string>>("task show pro list", _kv);
	}
}
