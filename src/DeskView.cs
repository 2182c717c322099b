using UnityEngine;

/// <summary>
/// The table's skin: the desk itself and the sprite of its ball racks, which shows no rack, the
/// shared one, or one per player.
/// </summary>
public class DeskView : MonoBehaviour
{
    public enum GOLF_BAG
    {
        none,
        pub,
        self_rival
    }

    public UISprite golfBagSpr;

    public void show(GamePlace place)
    {
        NGUITools.SetActive(gameObject, true);
    }

    public void setTableGolfBagSpr(GOLF_BAG bag)
    {
        golfBagSpr.spriteName = "golfBag_" + bag;
        NGUITools.SetActive(golfBagSpr.gameObject, bag != GOLF_BAG.none);
    }
}
