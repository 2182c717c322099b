/*
 * Fills a fixed array of level slots from SingleModeManager.levelDataHash and handles the click
 * that each SingleLevelView forwards back here by SendMessage. show must run before OnClickLevel,
 * because the click handler reads the globalConfig that show stores and hide clears.
 */
using UnityEngine;

public class CoreLevelContentView : MonoBehaviour
{
public SingleLevelView[] levelList = new SingleLevelView[10];

private GlobalConfig globalConfig;

void Awake()
{
	// Hidden on wake, so it only appears once show is called.
	NGUITools.SetActive(this.gameObject,false);
}
// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

/// <summary>Shows the levels of the chosen stage (SingleModeConfig.currentItem), keys "item_id".</summary>
public void show(GlobalConfig globalConfig)
{
	this.globalConfig = globalConfig;
	NGUITools.SetActive(this.gameObject,true);
	System.Collections.NoSortHashTable levels = globalConfig.singleModeManager.levelDataHash;
	for (int i = 0; i < levelList.Length; i++)
	{
		levelList[i].msgSender = gameObject;
		levelList[i].showInit();
		// With currentItem 3 and i 0 the key is "3_1"; a slot with no matching key keeps the
		// locked look that showInit gave it.
		string key = global::data.SingleModeConfig.currentItem + "_" + (i + 1);
		if (levels.ContainsKey(key)) levelList[i].show((global::data.LevelData)levels[key]);
	}
}

public void hide()
{
	NGUITools.SetActive(this.gameObject,false);
	globalConfig = null;
}

public void OnClickLevel(string key)
{
	globalConfig.soundManager.PlaySound(globalConfig.soundManager.menu.clip,0.6f);
	if (string.IsNullOrEmpty(key))
	{
		globalConfig.publishUISetting.gameTipsShow(4,LangConfig.getString(116),string.Empty);
		globalConfig.soundManager.PlaySound(globalConfig.soundManager.taskFail.clip,0.6f);
		return ;
	}
	// A non-empty key is "item_id", so "3_2" loads the rule data for item 3, level 2 into
	// currentLevelData before the scene load starts.
	string[] data = key.Split('_');
	globalConfig.singleModeManager.getXMLSingleData(System.Convert.ToInt32(data[0]),System.Convert.ToInt32(data[1]));
	
	globalConfig.curGameModel = game.SingleGameExample.GAME_MODEL;
	globalConfig.curGoInRoomLevel = 8;
	global::data.SingleModeConfig.currentSingleScene =3;
	globalConfig.publishUISetting.SceneLoadStart(2);
}

}
