/*
 * Fills one exchange card from a config entry and, on click, broadcasts that same entry as
 * exchange_item for ExchangeView to handle. Chip products show only a cost. Prop products also
 * look up the cue by the entry's content id to show its stats, icon and stars.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeViewItem : MonoBehaviour {
	
	public UILabel LbItemName;
	public UISprite[] SpriteStars;
	public UILabel LbDescription;
	public UISprite SpriteChips;
	public UISprite SpriteCue;
	public UILabel LbFreeValue;
	public GameObject StarContainer;
		
	private Dictionary<string, object> itemData;
		
	public void SetContext(Dictionary<string, object> data) {
		itemData = data;
		LbItemName.text = System.Convert.ToString(itemData["name"]);
		
		int type = System.Convert.ToInt32(itemData["ptype"]);
		switch ((ProductType)type) {
			case ProductType.Chips:
				StarContainer.SetActive(false);
				LbDescription.text = string.Empty;
				LbFreeValue.text = System.Convert.ToString(itemData["cost"]);
				SpriteCue.gameObject.SetActive(false);
				SpriteChips.gameObject.SetActive(true);
				break;
			case ProductType.Props:
				StarContainer.SetActive(true);
				
				CueGoods cuedata = AppController.Instance.XConfig.goodsConfig.getCueGoodsByPnid(System.Convert.ToInt32(itemData["content"]));
				// If no cue matches the id, the stats, icon and stars keep their previous values,
				// but the cost and cue sprite still show.
				if (cuedata != null) {
					LbDescription.text = string.Format("力量  +{0}\n旋转  +{1}\n瞄准  +{2}\n时间  +{3}\n经验  x{4}\n耐久度  {5}",
						cuedata.power, cuedata.round, cuedata.targetLine, cuedata.time, cuedata.exp, cuedata.durable);
					SpriteCue.atlas = OutResourse.Instance.GetCueIconByName(cuedata.shopImageName);
					SpriteCue.spriteName = cuedata.shopImageName;
					SpriteCue.MakePixelPerfect();
					int count = SpriteStars.Length;
					for (int i = 0; i < count; i++) {
						// Fills stars left to right: quality 3 on five stars gives three full and
						// two empty.
						SpriteStars[i].spriteName = i < cuedata.quality ? "star_full" : "star_empty";
					}
				}
				LbFreeValue.text = System.Convert.ToString(itemData["cost"]);
				SpriteCue.gameObject.SetActive(true);
				SpriteChips.gameObject.SetActive(false);
				break;
			// Any other product type leaves everything but the name as it was.
			default:
				break;	
		}
	}
	
	private void onClickExchange() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.Message.Boardcast<Dictionary<string, object>>("exchange_item", itemData);
	}
}
