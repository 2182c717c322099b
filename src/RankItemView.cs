/*
 * Shows one row of a leaderboard, turning one of six ranking records into label text, a striped
 * background and a trophy sprite. A caller passes the record and a type code to show, which casts
 * the record and sends it to the matching private method. Each method follows the same order: it
 * sets the background stripe, picks the trophy, then fills the labels. The first three record
 * types share the same level, money and win-rate layout. The three daily record types reuse the
 * money and win-rate labels for their own two numbers.
 */
using UnityEngine;
using data;
using System;


public class RankItemView : MonoBehaviour
{
	/// <summary>
	/// Light and dark backgrounds take turns by rank parity to give the list its stripes; either
	/// one may be left unassigned.
	/// </summary>
	public UISprite bgLight;
	public UISprite bgDark;//暗色背景
	
	/// <summary>
	/// Shown only for ranks 1 to 3; the sprite name is chosen in winSignJudge.
	/// </summary>
	public UISprite winSign; //奖杯
	public UILabel uiRank;
	public UILabel uiName;
	public UILabel uiLevel;
	/// <summary>
	/// Holds money for the first three record types but clearTimes for the daily ones.
	/// </summary>
	public UILabel uiMoney;
	/// <summary>
	/// Holds wins with a percentage for the first three record types but cmoney for the daily ones.
	/// </summary>
	public UILabel uiWinRate;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	/// <summary>
	/// The code must match the record's real type: 1 level, 2 money, 3 win rate, 4 to 6 the daily
	/// records; a mismatched pair throws InvalidCastException on the cast.
	/// </summary>
	public void show(object ob, int currentItemData)
	{
		switch(currentItemData)
		{
			case 1: 
				showLevel((RankItemLevelData)ob);
				break;
			case 2: 
				showMoney((RankItemMoneyData)ob);
				break;
			case 3: 
				showWinRate((RankItemWinRateData)ob);
				break;
			case 4: 
				showQTLevel((RankItemDailyQTlData)ob);
				break;
			case 5: 
				showQTTimes((RankItemDailyQTData)ob);
				break;
			case 6: 
				showQTWMoney((RankItemDailyQTWData)ob);
				break;
			// An unknown code changes nothing, so the row keeps whatever it showed before.
			default: 
				break;
		}
	}
	
	private void showLevel(RankItemLevelData rankData)
	{
		if (bgLight)
		{
			// Even ranks get the light stripe; rank 0 is even, so it also gets light.
			NGUITools.SetActive(bgLight.gameObject, rankData.rank % 2 == 0 ? true : false);
		}
		if (bgDark)
		{
			// Reads the light stripe's state that was just set, so it must run after the light
			// toggle; dark shows exactly when light is hidden.
			NGUITools.SetActive(bgDark.gameObject, bgLight.gameObject.active == false ? true : false);
		}
		
		winSignJudge(rankData.rank);
		
		// Rank 0 means the player is outside the listed range, so it reads "100+".
		uiRank.text = rankData.rank == 0 ? "100+" : rankData.rank.ToString();
		uiName.text = rankData.name;
		uiLevel.text = "Lv " + rankData.level + "  " + rankData.levelTitle;
		uiMoney.text = NumberHand.getNumberStr(rankData.money);
		
		// Despite its name, this holds total games (wins + losses + flees) as a float, which makes
		// the division below a float division.
		float winRate = rankData.wintimes + rankData.losetimes + rankData.fleetimes;
		// With zero games there is nothing to divide, so the rate is shown as 0%.
		if (winRate == 0)
		{
			uiWinRate.text = rankData.wintimes + "  (0%)";
		}
		else
		{
			// Rounding to 4 decimals before multiplying keeps two decimals of percent: 3 wins out
			// of 4 games gives 0.75, shown as "3  (75%)"; 1 out of 3 gives 0.3333, shown as
			// 33.33%.
			uiWinRate.text = rankData.wintimes + "  (" + (System.Math.Round(rankData.wintimes / winRate, 4) * 100) + "%)";
		}
	}
	
	private void showMoney(RankItemMoneyData rankData)
	{
		if (bgLight)
		{
			NGUITools.SetActive(bgLight.gameObject, rankData.rank % 2 == 0 ? true : false);
		}
		if (bgDark)
		{
			NGUITools.SetActive(bgDark.gameObject, bgLight.gameObject.active == false ? true : false);
		}
		
		winSignJudge(rankData.rank);
		
		uiRank.text = rankData.rank == 0 ? "100+" : rankData.rank.ToString();
		uiName.text = rankData.name;
		
		uiLevel.text = "Lv " + rankData.level + "  " + rankData.levelTitle;
		uiMoney.text = NumberHand.getNumberStr(rankData.money);
		
		float winRate = rankData.wintimes + rankData.losetimes + rankData.fleetimes;
		if (winRate == 0)
		{
			uiWinRate.text = rankData.wintimes + "  (0%)";
		}
		else
		{
			uiWinRate.text = rankData.wintimes + "  (" + (System.Math.Round(rankData.wintimes / winRate, 4) * 100) + "%)";
		}
	}
	
	private void showWinRate(RankItemWinRateData rankData)
	{
		if (bgLight)
		{
			NGUITools.SetActive(bgLight.gameObject, rankData.rank % 2 == 0 ? true : false);
		}
		if (bgDark)
		{
			NGUITools.SetActive(bgDark.gameObject, bgLight.gameObject.active == false ? true : false);
		}
		
		winSignJudge(rankData.rank);
		
		uiRank.text = rankData.rank == 0 ? "100+" : rankData.rank.ToString();
		uiName.text = rankData.name;
		uiLevel.text = "Lv " + rankData.level + "  " + rankData.levelTitle;
		uiMoney.text = NumberHand.getNumberStr(rankData.money);
		
		float winRate = rankData.wintimes + rankData.losetimes + rankData.fleetimes;
		if (winRate == 0)
		{
			uiWinRate.text = rankData.wintimes + "  (0%)";
		}
		else
		{
			uiWinRate.text = rankData.wintimes + "  (" + (System.Math.Round(rankData.wintimes / winRate, 4) * 100) + "%)";
		}
	}
	
	private void showQTLevel(RankItemDailyQTlData rankData)
	{
		if (bgLight)
		{
			NGUITools.SetActive(bgLight.gameObject, rankData.rank % 2 == 0 ? true : false);
		}
		if (bgDark)
		{
			NGUITools.SetActive(bgDark.gameObject, bgLight.gameObject.active == false ? true : false);
		}
		
		winSignJudge(rankData.rank);
		
		uiRank.text = rankData.rank == 0 ? "100+" : rankData.rank.ToString();
		uiName.text = rankData.name;
		uiLevel.text = "Lv " + rankData.level + "  " + rankData.levelTitle;
		// Daily rows show clear count and cmoney in place of money and win rate.
		uiMoney.text = NumberHand.getNumberStr(rankData.clearTimes);
		uiWinRate.text = NumberHand.getNumberStr(rankData.cmoney);
	}
	
	
	private void showQTTimes(RankItemDailyQTData rankData)
	{
		if (bgLight)
		{
			NGUITools.SetActive(bgLight.gameObject, rankData.rank % 2 == 0 ? true : false);
		}
		if (bgDark)
		{
			NGUITools.SetActive(bgDark.gameObject, bgLight.gameObject.active == false ? true : false);
		}
		
		winSignJudge(rankData.rank);
		
		uiRank.text = rankData.rank == 0 ? "100+" : rankData.rank.ToString();
		uiName.text = rankData.name;
		
		uiLevel.text = "Lv " + rankData.level + "  " + rankData.levelTitle;
		uiMoney.text = NumberHand.getNumberStr(rankData.clearTimes);
		uiWinRate.text = NumberHand.getNumberStr(rankData.cmoney);		
	}
	
	private void showQTWMoney(RankItemDailyQTWData rankData)
	{
		if (bgLight)
		{
			NGUITools.SetActive(bgLight.gameObject, rankData.rank % 2 == 0 ? true : false);
		}
		if (bgDark)
		{
			NGUITools.SetActive(bgDark.gameObject, bgLight.gameObject.active == false ? true : false);
		}
		
		winSignJudge(rankData.rank);
		
		uiRank.text = rankData.rank == 0 ? "100+" : rankData.rank.ToString();
		uiName.text = rankData.name;
		
		uiLevel.text = "Lv " + rankData.level + "  " + rankData.levelTitle;
		uiMoney.text = NumberHand.getNumberStr(rankData.clearTimes);
		uiWinRate.text = NumberHand.getNumberStr(rankData.cmoney);
	}
	//----------------------
	//Win  签
	//----------------------
	private void winSignJudge(int rank)
	{
		// The string "null" marks "no trophy"; it is not a null reference.
		string stateString = "null";	
		switch(rank)
		{
			case 1:
				stateString = "first";
				break;
			case 2:
				stateString = "second";
				break;
			case 3:
				stateString = "third";	
				break;
		}
		
		// When RankConfig.RANK_ITEM is 3, top-three rows use the "_clearTable" sprite variants,
		// e.g. rank 2 becomes "second_clearTable".
		stateString = stateString != "null" && RankConfig.RANK_ITEM == 3 ? stateString + "_clearTable" : stateString;
		
		if (stateString != "null")
		{
			winSign.spriteName = stateString;
			// Scales the sprite to the inner size of the newly assigned sprite so it draws at that
			// sprite's own pixel size.
			winSign.transform.localScale = new Vector3(winSign.sprite.inner.width, winSign.sprite.inner.height, 1);
			NGUITools.SetActive(winSign.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(winSign.gameObject, false);
		}	
	}
}
