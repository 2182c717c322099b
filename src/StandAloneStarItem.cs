/*
 * Draws one level slot in the grid. show colours up to six star sprites from the saved result or
 * shows a lock instead. A click forwards the slot's data up the hierarchy to onEnterLevelGame on
 * StandAloneGItemView. showUnlock and showDefault set only the number and the open or locked
 * state.
 */
using UnityEngine;
using data;

public class StandAloneStarItem : MonoBehaviour
{
    public UILabel idLabel;
    public GameObject starItem;
    public GameObject lockItem;
    public GameObject[] starItems = new GameObject[6];
    private StandAloneLPhpData phpData;

    private void Start()
    {
    }

    private void Update()
    {

    }

    public void show(StandAloneLPhpData phpData, bool needToShowUnLock)
    {
        this.phpData = phpData;
        this.idLabel.text = phpData.levelID.ToString();
        int star = phpData.star;

        // A slot opens when it has stars or when the caller flags it as the next playable level.
        if (star > 0 || needToShowUnLock)
        {
            NGUITools.SetActive(starItem, true);
            NGUITools.SetActive(lockItem, false);
            UISprite item;
            // With 3 stars, sprites 0 to 2 are coloured yellow and sprites 3 to 5 grey. The star
            // value must be between 0 and 6 to stay within starItems.
            for (int i = 0; i < star; i++)
            {
                item = starItems[i].GetComponent<UISprite>();
                item.color = new Color(255 / 255f, 228 / 255f, 0 / 255f);              
            }
            for (int i = star; i < 6; i++)
            {
                item = starItems[i].GetComponent<UISprite>();
                item.color = new Color(182 / 255f, 182 / 255f, 182 / 255f);
            }
        } else
        {
            NGUITools.SetActive(starItem, false);
            NGUITools.SetActive(lockItem, true);
        }
    }

    public void showUnlock(int id)
    {
        this.idLabel.text = id.ToString();
        NGUITools.SetActive(starItem, false);
        NGUITools.SetActive(lockItem, false);
    }

    public void showDefault(int id)
    {
        this.idLabel.text = id.ToString();
        NGUITools.SetActive(starItem, false);
        NGUITools.SetActive(lockItem, true);
    }

	private void onClickSAGItem()
	{
		gameObject.SendMessageUpwards("onEnterLevelGame", phpData);
	}
}
