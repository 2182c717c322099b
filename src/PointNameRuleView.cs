/*
 * Fills a grid of rule rows with one row per level entry from the level config. It reuses rows
 * already in Items, clones the first row for extra entries and hides rows beyond the level count.
 * The grid is laid out at once and again half a second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointNameRuleView : MonoBehaviour
{
    public UIGrid container;

    public List<PointNameRuleItem> Items;

    private void Awake()
    {

    }

    #region button方法

    /// <summary>
    /// 关闭
    /// </summary>
    void onClickClose()
    {
        // Plays the button sound, removes the popup entry, then closes this object by its prefab
        // path.
        SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(this.gameObject, "pointNameRuleView/PointNameRuleView");
    }


    #endregion

    public void setContext()
    {
        LevelData[] datas = AppController.Instance.XConfig.LevelSets.getLevelDataArr();

        int count = datas.Length;
        int itemCount = Items.Count;
        for (int i = 0; i < count; ++i)
        {

            if (itemCount > i)
            {
                Items[i].SetContext(datas[i]);
                Items[i].gameObject.SetActive(true);
            }
            else
            {
                // Extra rows are cloned from Items[0], so Items must hold at least one row; each
                // clone is parented to the grid with zero position and unit scale.
                GameObject item = (GameObject)Instantiate(Items[0].gameObject);
                item.name = "item" + i.ToString();
                item.transform.parent = container.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;


                PointNameRuleItem itemScript = item.GetComponent<PointNameRuleItem>();
                itemScript.SetContext(datas[i]);

                Items.Add(itemScript);
            }
        }
        for (int i = count; i < itemCount; ++i)
        {
            Items[i].gameObject.SetActive(false);
        }
        container.Reposition();

        // Invoke finds setReposition by its name, so renaming that method silently stops the
        // delayed relayout.
        Invoke("setReposition", 0.5f);
    }

    void setReposition()
    {
        container.Reposition();
    }
}
