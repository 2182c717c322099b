/*
 * One level slot. showInit resets it to locked with all stars dark, and show unlocks it when open
 * is 1 and lights its stars. A click sends OnClickLevel to msgSender with either the "item_id" key
 * or an empty string.
 */
using UnityEngine;

public class SingleLevelView : MonoBehaviour
{

public UISprite lockSprite;

public GameObject msgSender;

public UISprite uiSprite;//不透明
private data.LevelData levelData;
public SingleStarView[] starList = new SingleStarView[3];

void Awake()
{

}
// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

public void show(data.LevelData levelData)
{
	this.levelData = levelData;
	NGUITools.SetActive(lockSprite.gameObject, levelData.open == 1?false:true);
	// A locked level gets a fully transparent sprite, and an open one an opaque sprite.
	uiSprite.color = new Color(1f,1f,1f,0f);
	if (levelData.open == 1)
	{
		uiSprite.color = new Color(1f,1f,1f,1f);
	}

	SingleStarView ssv = null;
	// starNum is capped at 3, so a starNum of 5 lights three stars; starList must hold at least
	// three entries.
	for (int i = 0, maxNum = levelData.starNum >= 3?3:levelData.starNum; i < maxNum; i++)
	{
		ssv = starList[i];
		ssv.show(true);
	}
}

public void showInit()
{
	levelData = null;
	NGUITools.SetActive(lockSprite.gameObject, true);
	foreach(SingleStarView ssv in starList)
	{
		ssv.show(false);
	}
}

void OnClickLevel()
{
	// An empty key is sent for a missing or closed level.
	string strkey = levelData == null || (levelData != null && levelData.open == 0)?string.Empty:(levelData.item+"_"+levelData.id);
	msgSender.SendMessage("OnClickLevel",strkey);
}

}
