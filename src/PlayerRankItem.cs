/*
 * Fills one leaderboard row from a RankData and, for ranks 1 to 3, opens that player's profile on
 * click. The background, rank label and avatar are each checked for null, so rows without some of
 * these widgets can use the same component. A rank of 0 or above 100 is shown as "?".
 */
using System;
using UnityEngine;

public class PlayerRankItem : MonoBehaviour 
{
	public UISprite bg;
	public UILabel LbRank;
	public UILabel LbName;
	public UILabel LbPoint;
	public UIPhoto headSprite;

	public RankData data;

	void Start () 
	{	
	}
	
	public void SetContext(RankData chip) 
	{	
		this.data = chip;
		if(bg != null) {
			// The GameObject name must be "item" followed by a number, as PlayerRankView names its
			// clones. Odd numbers show the background stripe: item3 shows it and item4 does not.
			int num = Convert.ToInt32(name.Substring("item".Length));
			bg.gameObject.SetActive(num % 2 != 0);
		}
		if(LbRank != null) {
			LbRank.text = (this.data.rank == 0 || this.data.rank > 100) ? "?" : this.data.rank.ToString();
		}
		LbName.text = this.data.name;
		LbPoint.text = this.data.point.ToString();
		if(headSprite != null)
		{
			// A temporary PlayerData carries only the mid, the icon and a fixed Sex of 1, just
			// enough for the avatar.
			PlayerData pd = new PlayerData();
			pd.Mid = this.data.mid;
			pd.Icon = this.data.icon;
			pd.Sex = 1;
			headSprite.SetPlayer(pd);
		}
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		if(panel != null){
			GameObject.Destroy(panel);
		}
	}
	private void onClickPlayer(){
		if(data.rank > 0 && data.rank <= 3)
		{
			PlayerView player = UIManager.Instance.CreateUI<PlayerView>("playerInfo/PlayerView",
			                                                            UIManager.Instance.UIContainer,
			                                                            true,
			                                                            UIManager.UILayer.LayerTips, true);
			player.SetContext(this.data.mid);
		}
	}
}
