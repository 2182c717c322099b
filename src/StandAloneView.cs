/*
 * Top-level stand-alone screen. Start begins the rotating hint text, the hall sound and the
 * slide-in of four group cards. show fills each StandAloneGView from the configured groups and
 * sums the stars across all groups. The practice button starts a practice table. Closing saves or
 * uploads the stand-alone data, restores hall music and removes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

public class StandAloneView : MonoBehaviour
{
    public GameObject content;
    public UILabel starTxt;
    public UILabel hintTxt;
    private Dictionary<int, StandAloneGroupData> standAloneStandardDict;
    public StandAloneGView[] standAloneGViewDict;
    private RandomHintStr hintStr;

	private void Start()
    {
        hintStr = new RandomHintStr();
        startHint();
        SoundEffect.PlayHallNoise(true);
        StartCoroutine(onFlashItems());
    }

    private void startHint()
    {
        CancelInvoke("setHintTxt");
        // A hint appears after 0.1 seconds and changes every 3 seconds. Cancelling first keeps
        // repeated calls from stacking timers, and OnDestroy cancels the timer too.
        InvokeRepeating("setHintTxt", 0.1f, 3f);
    }
    private void setHintTxt()
    {
        this.hintTxt.text = hintStr.getRandomStr();
    }
   
    private void OnDestroy()
    {
        CancelInvoke("setHintTxt");
    }

    IEnumerator onFlashItems()
    {
        // The cards slide to x 0, 305, 610 and 915, each starting 0.1 seconds after the one
        // before. standAloneGViewDict needs at least four entries.
        TweenPosition.Begin(standAloneGViewDict[0].gameObject, 0.3f, new Vector3(0, 0, 0));
        yield return new WaitForSeconds(0.1f);
        TweenPosition.Begin(standAloneGViewDict[1].gameObject, 0.3f , new Vector3(305, 0, 0));
        yield return new WaitForSeconds(0.1f);
        TweenPosition.Begin(standAloneGViewDict[2].gameObject, 0.3f , new Vector3(610, 0, 0));
        yield return new WaitForSeconds(0.1f);
        TweenPosition.Begin(standAloneGViewDict[3].gameObject, 0.3f , new Vector3(915, 0, 0));
    }

    public void show()
    {
        NGUITools.SetActive(gameObject, true);
        this.standAloneStandardDict = AppController.Instance.XConfig.standAloneConfig.standAloneStandardDict;

        StandAloneGroupData groupData;
        int totalStar = 0;
        int groupTotalStar = 0;
        StandAloneGroupData[] gda = new StandAloneGroupData[standAloneStandardDict.Count];
        // Groups are taken in the dictionary's value order and matched to card slots by index. The
        // dictionary therefore needs at least as many entries as there are cards, and any extra
        // groups are not shown.
        standAloneStandardDict.Values.CopyTo(gda, 0);
        for (int i = 0; i < standAloneGViewDict.Length; i++)
        {
            groupData = gda[i];
            //计算总成绩
            totalStar += groupData.standAlonePhpData == null ? 0 : groupData.standAlonePhpData.totalStar;
            groupTotalStar += groupData.groupMaxStar;
            //调用每一个关卡组的显示控制
            standAloneGViewDict[i].show(groupData);
        }
        // Values are in half-star units, so totals of 45 and 240 show 22.5/120.
        this.starTxt.text = "[ffff00]" + (totalStar / 2f) + "[-]/" + (groupTotalStar / 2f);
    }

    private void onAloneButton()
    {
        SoundEffect.PlayBtnEffect();
        GameConfig.gamePlace = new GamePlace();
        GameConfig.gamePlace.PlaceType = GameType.Practice;
        GameConfig.gamePlace.TableID = 1;
        GameConfig.gamePlace.TableBkID = 3;
        // Scene 2 loads only when scene 1 is active.
        if (Application.loadedLevel == 1)
        {
            Application.LoadLevel(2);
        }
    }

	private void onCloseButton()
	{
		if (AppConfig.Instance.NetworkReach == NetworkReachability.NotReachable)
		{
			AppController.Instance.XConfig.standAloneConfig.getStandAloneAllData();
		} else
		{
			LoaderManager.Instance.PhpCaller.SendSubStandAloneAllData(AppController.Instance.XConfig.standAloneConfig.getStandAloneAllData());
		}
		SoundEffect.PlayBtnEffect();
		// Hall music plays only when a SoundEffect instance exists.
		if (null != SoundEffect.Instance)
		{
			SoundEffect.PlayHallMusic();
		}
		content = null;
		standAloneGViewDict = null;
		UIManager.Instance.RemovePop();
		Destroy(gameObject);
	}
}
