/*
 * Drives one group card on the group list. show paints the card as open (star count, progress bar,
 * perfect badge) or locked (cheapest chip cost, dark tint). It can also enter the group at once
 * when the back-to-hall auto-enter data names a level of this group. A click calls
 * enterGroupLevels, whose getUnlockGroup returns 1 for an open group and otherwise opens a
 * StandAloneTipsView saying what blocks or allows unlocking. Only an open group swaps the list for
 * a StandAloneGItemView, whose hint takes its star count from getUnlockNextGroupStar. In the
 * condition lists, id 1 entries are star conditions and id 2 entries are chip conditions.
 */
using UnityEngine;
using System.Collections.Generic;
using data;

public class StandAloneGView : MonoBehaviour
{
    public GameObject perfectItem;     //进度标识 满分
    public GameObject lockItem;
    public UISprite bgSpr;
    public UISprite starSpr;
    public UISprite signSpr;
    public UISprite signPerfect;       //显示满分
    public UISprite signProgress;
    public UILabel starLabel;
    public UILabel nameLabel;
    public UILabel lockChipLabel;
    private StandAloneGroupData standAloneGroupData;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void show(StandAloneGroupData standAloneGroupData)
	{
		this.standAloneGroupData = standAloneGroupData;

        //重置进度指示
        NGUITools.SetActive(perfectItem, false);
        // The bar is reset to height 1 at the badge position before either branch runs, so a
        // locked card keeps this reset state.
        signProgress.gameObject.transform.localScale = new Vector3(200, 1, 1);
        signProgress.gameObject.transform.localPosition = perfectItem.transform.localPosition;

        // The vertical scale of perfectItem serves as the bar's 100% height.
        float progressY = perfectItem.transform.localScale.y;     //获得进度指示100%值

		if (standAloneGroupData.open == 1) //open 1开 0关
		{
			NGUITools.SetActive(lockItem, false);
			this.starLabel.text = "[ffff00]" + (standAloneGroupData.standAlonePhpData.totalStar / 2f).ToString() + "[-]/" + standAloneGroupData.groupMaxStar / 2f;
			bgSpr.color = Color.white;
			signSpr.color = Color.white;
            if (standAloneGroupData.standAlonePhpData.totalStar == standAloneGroupData.groupMaxStar)
            {
                NGUITools.SetActive(perfectItem, true);     //显示满分标识
            }
            // For example, a badge height of 120 with totalStar 30 and groupMaxStar 60 gives a bar
            // of height 60. Equal totals also show the perfect badge.
            float progressNum = progressY * ((float)standAloneGroupData.standAlonePhpData.totalStar / (float)standAloneGroupData.groupMaxStar);  //进度值
            signProgress.gameObject.transform.localScale = new Vector3(200, progressNum, 1);     //设置进度值

        } else
        {
            NGUITools.SetActive(lockItem, true);
            this.lockChipLabel.text = getUnlockGroupChip().ToString();
            this.starLabel.text = string.Empty;
            bgSpr.color = Color.black;
            signSpr.color = new Color(0.2f, 0.2f, 0.2f);
        }
        this.nameLabel.text = standAloneGroupData.groupName;

		BackHallAutoEnterData data = AppController.Instance.XData.backHallAutoEnterData;
		if (data.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL)
		{
			System.Object obj = data.Data;
			if (obj != null)
			{
				// The stored object is cast directly, so anything other than a StandAloneLevelData
				// here throws InvalidCastException.
				StandAloneLevelData lPhpData = (StandAloneLevelData)obj;
				if (lPhpData.groupID == standAloneGroupData.groupID)
				{
					enterGroupLevels();
					// Replacing the auto-enter data after use makes the jump happen once, not on
					// every later show.
					AppController.Instance.XData.backHallAutoEnterData = new BackHallAutoEnterData();
				}
			}
		}
	}

	private void onStandAloneEnter()
	{
		SoundEffect.PlayBtnEffect();
		enterGroupLevels();
	}

	private void enterGroupLevels()
	{
		int unlock = getUnlockGroup();
		if (unlock == 1)
		{
			// Only result 1 (an open group) swaps the group list for the level grid. Any other
			// result leaves the tips popup from getUnlockGroup on screen.
			UIManager.Instance.CloseUI("standAlone/StandAloneView");
			StandAloneGItemView view = UIManager.Instance.CreateUI<StandAloneGItemView>("standAlone/StandAloneGroupItemView", transform.parent.parent.parent, true, UIManager.UILayer.LayerWindow, true);
			view.show(standAloneGroupData);
			view.showNextLevelHint(getUnlockNextGroupStar());
		}
	}

	/// <summary>
	/// Finds the cheapest chip price: the smallest nonzero condition among id 2 entries in every
	/// inner list, or 0 when there is none. For example, conditions 0, 5000 and 3000 give 3000.
	/// </summary>
	private long getUnlockGroupChip()
	{
		List<List<StandAloneGroupIneedwinData>> listIneedwin = this.standAloneGroupData.listIneedwin;
		long chip = long.MaxValue;
		foreach (List<StandAloneGroupIneedwinData> list in listIneedwin)
		{
			foreach (StandAloneGroupIneedwinData winData in list)
			{
				if (winData.id == 2)
				{
					if (winData.condition <= chip && winData.condition != 0)
					{
						chip = winData.condition;
					}
				}
			}
		}
		if (chip == long.MaxValue) chip = 0;
		return chip;
	}

    /// <summary>
    /// Runs the same scan for id 1 star conditions, except that a zero condition counts. If none is
    /// found, it returns 0.
    /// </summary>
    private int getUnlockGroupStar()
    {
        List<List<StandAloneGroupIneedwinData>> listIneedwin = this.standAloneGroupData.listIneedwin;
		int star = int.MaxValue;
        foreach (List<StandAloneGroupIneedwinData> list in listIneedwin)
        {
            foreach (StandAloneGroupIneedwinData winData in list)
			{
				if (winData.id == 1)
                {
					if (winData.condition <= star)
					{
						star = winData.condition;
					}
				}
			}
		}
		if (star == int.MaxValue) star = 0;
		return star;
    }

	/// <summary>
	/// 1:可以进入该关卡
	/// 2:筹码不足
	/// 3:星星不足
	/// 4:可以解锁
	/// </summary>
	/// <returns></returns>
	private int getUnlockGroup()
	{
		//检测是否可进入
		if (standAloneGroupData.open == 1)
		{
			// Open groups return early and show no popup.
			return 1;
		}

		long chip = getUnlockGroupChip();
		int star = getUnlockGroupStar();
		int type = 0;
		int needStar = 0;
		// Offline, the cached money is used; online, the player's current money is used.
		long userMoney = AppConfig.Instance.NetworkReach == NetworkReachability.NotReachable ? PlayerCache.UserMoney : AppController.Instance.Player.Money;
		DebugUtils.Log("userMoney=" + userMoney, null);
		Dictionary<int, StandAloneGroupData> standAloneStandardDict = AppController.Instance.XConfig.standAloneConfig.standAloneStandardDict;
		// needStar becomes the stars earned in the previous group (groupID - 1). It stays 0 when
		// that group or its saved data is missing.
		if (standAloneStandardDict.ContainsKey(standAloneGroupData.groupID - 1))
		{
			StandAloneGroupData data = standAloneStandardDict[standAloneGroupData.groupID - 1];
            if (data.standAlonePhpData != null)
			{
				needStar = data.standAlonePhpData.totalStar;
			}
        }
		// Stars are checked before chips. If 20 stars are required and 14 were earned, the result
		// is 3 whatever the money. With enough stars, a chip price above userMoney gives 2;
		// otherwise the result is 4.
		if (star > needStar)
		{
			type = 3;
		} else if (chip > userMoney)
		{
			type = 2;
		} else
		{
			type = 4;
		}

		// The earned stars are passed as nowStar and the required stars as maxStar.
		var view = UIManager.Instance.CreateUI<StandAloneTipsView>("standAlone/StandAloneTips", transform.parent.parent, false, UIManager.UILayer.LayerTips, false);
		view.showClear(
			type,
			needStar,
			star,
			standAloneGroupData.groupMaxStar,
			chip,
			userMoney,
			standAloneGroupData
		);
		return type;
	}

	/// <summary>
	/// 获取解锁下一组所需要的星星数量
	/// -1:表示已解锁所有组
	/// </summary>
	/// <returns></returns>
	private int getUnlockNextGroupStar()
    {
		// Returns the smallest id 1 condition of the next group (groupID + 1), or 0 if that group
		// has none. It returns -1 when no next group exists, which showNextLevelHint reads as all
		// groups unlocked.
		int nextStar = int.MaxValue;
		Dictionary<int, StandAloneGroupData> standAloneStandardDict = AppController.Instance.XConfig.standAloneConfig.standAloneStandardDict;
		if (standAloneStandardDict.ContainsKey(standAloneGroupData.groupID + 1))
		{
			StandAloneGroupData data = standAloneStandardDict[standAloneGroupData.groupID + 1];
			List<List<StandAloneGroupIneedwinData>> listIneedwin = data.listIneedwin;
			foreach (List<StandAloneGroupIneedwinData> list in listIneedwin)
			{
				foreach (StandAloneGroupIneedwinData winData in list)
				{
					if (winData.id == 1)
                    {
						if (winData.condition <= nextStar)
						{
							nextStar = winData.condition;
						}
					}
				}
			}
			if (nextStar == int.MaxValue) nextStar = 0;
		} else
		{
			nextStar = -1;  //已解锁所有组
        }
        return nextStar;
    }
}
