/*
 * Shows one group's level grid. show fills the star total and up to ten StandAloneStarItem slots
 * from the group's saved level results, then starts onFlashItems to animate them in. A click on a
 * slot reaches onEnterLevelGame through SendMessageUpwards from StandAloneStarItem. That method
 * lets a level start only when it is the first level or the level before it has stars, then stores
 * the level in GameConfig and loads scene 2. showNextLevelHint is called after show by the group
 * card and needs standAloneGroupData to be set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

public class StandAloneGItemView : MonoBehaviour
{
	public UILabel levelNameLabel;
	public UILabel starTxt;
	public UILabel hintTxt;
	private StandAloneGroupData standAloneGroupData;
	public StandAloneStarItem[] starItem = new StandAloneStarItem[10];

	public void show(StandAloneGroupData standAloneGroupData)
	{
		this.standAloneGroupData = standAloneGroupData;
		this.levelNameLabel.text = standAloneGroupData.groupName;
		// Stars are kept in half-star units and halved for display. For example, totalStar 7 and
		// groupMaxStar 60 give "3.5/30", with the earned part coloured by NGUI markup.
		this.starTxt.text = "[ffff00]" + (standAloneGroupData.standAlonePhpData.totalStar / 2f).ToString() + "[-]/" + standAloneGroupData.groupMaxStar / 2f;

		//获取php存储的关卡信息
		Dictionary<int, StandAloneLPhpData> phpDict = standAloneGroupData.standAlonePhpData.levelPhpDict;
		StandAloneLPhpData lPhpData;
		StandAloneStarItem standAloneStarItem;
		int count = 0;
		bool unlock = true;
		// Slots are filled in the dictionary's enumeration order, one slot per level. unlock
		// carries whether the previous level has stars, so only the very first level, or an
		// unplayed level right after a starred one, is drawn open. For example, stars 2, 0, 0 give
		// slot 0 two stars, slot 1 open with grey stars, and slot 2 locked.
		foreach (KeyValuePair<int, StandAloneLPhpData> pair in phpDict)
		{
			lPhpData = pair.Value;
			standAloneStarItem = starItem[count];
			standAloneStarItem.show(lPhpData, (unlock && lPhpData.star == 0));
			count++;
			unlock = lPhpData.star > 0;
		}
		StartCoroutine(onFlashItems());
	}

	public void showNextLevelHint(int targetCount)
	{
		if (targetCount == -1)
		{
			this.hintTxt.text = string.Format("[ff5895]{0}:[-]恭喜您！您已解锁所有关卡！", standAloneGroupData.groupName);
		} else if (standAloneGroupData.standAlonePhpData != null && standAloneGroupData.standAlonePhpData.totalStar >= targetCount)
		{
            this.hintTxt.text = string.Format("[ff5895]{0}:[-]恭喜您！您当前拥有的星星数足够，可以继续下一关卡啦！", standAloneGroupData.groupName);
		} else
		{
			// targetCount is in half-star units, so integer division turns 15 into 7 for the text.
			this.hintTxt.text = string.Format("[ff5895]{0}:[-]收集{1}颗星星才可以继续下一个关卡，加油哦!", standAloneGroupData.groupName, targetCount / 2);
		}
	}

	private void onBackButton()
	{
		SoundEffect.PlayBtnEffect();
		LoaderManager.Instance.Message.Boardcast("ek_load_stand_alone_complete");
		Destroy(gameObject);
	}

	private void onEnterLevelGame(StandAloneLPhpData lPhpData)
	{
		SoundEffect.PlayBtnEffect();
		int levelID = lPhpData.levelID;
		int prevLevelID = levelID - 1;

		StandAlonePhpData standAlonePhpData = standAloneGroupData.standAlonePhpData;
		Dictionary<int, StandAloneLPhpData> phpDict = standAlonePhpData.levelPhpDict;
        // The keys of levelPhpDict are level IDs. The prevLevelID > 0 test keeps level 1 from
        // looking up key 0.
        if ((prevLevelID > 0 && phpDict[prevLevelID].star >= 1) || prevLevelID <= 0)  //第一关或者上一关拿到了1颗以上的星
		{
			Dictionary<int, StandAloneLevelData> levelDataDict = standAloneGroupData.levelDataDict;
			GameConfig.curSAloneLevelData = levelDataDict[levelID];
			GameConfig.gamePlace = new GamePlace();
			GameConfig.gamePlace.PlaceType = GameType.Single;
			GameConfig.gamePlace.TableID = 0;
			GameConfig.gamePlace.TableBkID = 3;
			// The scene only switches when scene 1 or scene 3 is loaded.
			if (Application.loadedLevel == 1 || Application.loadedLevel == 3)
			{
				Application.LoadLevel(2);
			}
        } else  //显示不能进入的提示
        {
            UIManager.ShowSystemTips("请先完成上一关", UIManager.SystemTipType.ErrorType,2f);
        } 
	}

	private IEnumerator onFlashItems()
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject obj = starItem[i].gameObject;
			obj.SetActive(true);
			Vector3 pos = obj.transform.localPosition;
            TweenPosition.Begin(obj, 0.2f, pos + new Vector3(0, 100, 0));
			// Alpha is set to 0 at once, then faded to 1 over the same 0.2 seconds as the 100-unit
			// rise.
			TweenAlpha.Begin(obj, 0, 0);
			TweenAlpha.Begin(obj, 0.2f, 1);
			// The first five items start together, and the other five start 0.2 seconds later.
			if (i == 4)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
