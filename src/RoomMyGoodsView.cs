/*
 * Lists the player's owned cues, or GameConfig.SupposeCue in practice, as a scrolling grid of
 * RoomMyGoodsItemView cards that slides in from the right. createItem creates one card per index
 * and keeps it for later openings, so the pool only grows; every card is hidden, and then the
 * first ones matching the list are shown and filled. Cards report a selection through
 * refreshCurrentChoise, and disappear sends a cue-change request for that stored cue before
 * sliding the panel out and deactivating it in delayToDisappear.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomMyGoodsView : MonoBehaviour
{

    public GameObject item;

    public Transform content;

    private UIDraggablePanelIgnore uiDrag;

    private UIGrid uiGrid;

    /// <summary>
    /// Keyed by position in the cue list; entries are never removed.
    /// </summary>
    private Dictionary<int, RoomMyGoodsItemView> listItemView;

    public bool isShow;

    /// <summary>
    /// Last cue reported by an item card; null until a card has been chosen.
    /// </summary>
    private CueGoodsOwned goods;

    void Awake()
    {
        // Both components are read from content here, so content must be assigned before Awake
        // runs.
        uiDrag = content.GetComponent<UIDraggablePanelIgnore>();
        uiGrid = content.GetComponent<UIGrid>();
    }


    void Start()
    {


    }

    void Update()
    {

    }

    public void showFace(bool isPractice = false)
    {
        NGUITools.SetActive(gameObject, true);
        // Only an opening while isShow is false plays the slide-in tween; an already shown panel
        // is just refilled.
        if (isShow)
        {
            show(isPractice);
        }
        else
        {
            item.transform.localPosition = new Vector3(2000, 0, 0);
            TweenPosition tp = TweenPosition.Begin(item, 0.3f, new Vector3(-314, 0, 0));
            show(isPractice);

        }

    }

    public void show(bool isPractice = false)
    {
        // isClickUI stays true while the panel is open and is cleared in disappear.
        GameConfig.isClickUI = true;
        isShow = true;
        CueGoodsOwned[] listCue;
        if (!isPractice)
        {
            listCue = AppController.Instance.Player.myGoodsData.getMyCueList;
        }
        else
        {
            listCue = GameConfig.SupposeCue;
        }

        // A null list is treated as empty, which leaves every card hidden.
        if (listCue == null)
        {
            listCue = new CueGoodsOwned[0];
        }
        int size = listCue.Length;

        createItem(size);

        int index = 0;
        RoomMyGoodsItemView cuItemView =null;
        // createItem has ensured at least size entries, so indexing by position stays in range.
        foreach (CueGoodsOwned cueGoodsOwned in listCue)
        {
            cuItemView = listItemView[index];
            NGUITools.SetActive(cuItemView.gameObject, true);
            cuItemView.show(cueGoodsOwned);
            index++;
        }


        // After refilling, the grid is repositioned, the scroll is reset to the start, and the
        // content offset and clip range are restored to fixed values.
        uiGrid.repositionNow = true;
        uiDrag.SetDragAmount(0,0,false);
        content.transform.localPosition = new Vector3(789, 0, 0);

        UIPanel up = content.GetComponent<UIPanel>();
        content.GetComponent<UIPanel>().clipRange = new Vector4(-484, -21.8f, 1280, 560);
    }


    /// <summary>
    /// Refills existing cards without creating or activating them, so an earlier show must have
    /// built at least as many cards as the list holds.
    /// </summary>
    public void showChoise(bool isPractice = false)
    {
        GameConfig.isClickUI = true;
        isShow = true;
        CueGoodsOwned[] listCue;
        if (!isPractice)
        {
            listCue = AppController.Instance.Player.myGoodsData.getMyCueList;
        }
        else
        {
            listCue = GameConfig.SupposeCue;
        }

        if (listCue == null)
        {
            listCue = new CueGoodsOwned[0];
        }
        int size = listCue.Length;

        int index = 0;
        RoomMyGoodsItemView cuItemView;
        foreach (CueGoodsOwned cueGoodsOwned in listCue)
        {
            cuItemView = listItemView[index];
            cuItemView.show(cueGoodsOwned);
            index++;
        }
    }

    public void disappear()
    {
        if (goods != null)
        {
            // The first two arguments are 1 and 0 here, the reverse of the 0 and 1 sent when a
            // card is selected in RoomMyGoodsItemView.
            SocketManager.Instance.Sender.sendUserChangeCue(1, 0, goods.oid, goods.pnid, 1, GameConfig.selfPlayerData);
        }
        item.transform.localPosition = new Vector3(-314, 0, 0);
        TweenPosition tp = TweenPosition.Begin(item, 0.1f, new Vector3(2000, 0, 0));
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "delayToDisappear";
        isShow = false;
        GameConfig.isClickUI = false;
    }

    public void refreshCurrentChoise(CueGoodsOwned goods)
    {
        this.goods = goods;
    }

    public void gameDestroy()
    {

    }

    private void onClose()
    {
        SoundEffect.PlayBtnEffect();
        disappear();
    }

    private void delayToDisappear()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// 创建物品栏
    /// </summary>
    private void createItem(int count)
    {
        // Missing indices from 0 to count-1 are created; then every pooled card, including those
        // beyond count, is deactivated for show to reactivate.
        if (listItemView == null)
        {
            listItemView = new Dictionary<int, RoomMyGoodsItemView>();
        }
        for (int i = 0; i < count; i++)
        {

            if (!listItemView.ContainsKey(i))
            {
                RoomMyGoodsItemView view = UIManager.Instance.CreateView<RoomMyGoodsItemView>(GameConfig.ROOMGOODS_ITEM_UI_URL, content, UIManager.UILayer.LayerBaseUI, "RoomGoodsItemView_" + i);
                listItemView.Add(i, view);
            }
        }

        foreach (KeyValuePair<int, RoomMyGoodsItemView> kvp in listItemView)
        {
            NGUITools.SetActive(kvp.Value.gameObject, false);
        }

    }
}
