using System;
using UnityEngine;

/// <summary>
/// VS bar of an online room: the room's base chip and the local player's live multiple. Tapping it
/// opens the multiple detail panel (RoomMultipleView) below the bar; the panel closes itself and
/// calls setVSArrow before it is destroyed.
/// </summary>
public class RoomVSView : MonoBehaviour
{
    /// <summary>
    /// Resource path of the multiple detail panel.
    /// </summary>
    public const string MULTIPLE_UI_URL = "room/RoomMultipleView";

    public UILabel baseChipLabel;
    public UILabel multipleLabel;
    public GameObject vsArrow;

    /// <summary>
    /// The open detail panel, or null while it is closed.
    /// </summary>
    [NonSerialized]
    public RoomMultipleView roomMultipleView;

    private bool hasMultiple;
    private data.RealTimeMultipleListData multipleData;

    /// <summary>
    /// Shows the base chip with no multiple, as at the start of a game.
    /// </summary>
    public void showDefault(int baseChip)
    {
        hasMultiple = false;
        baseChipLabel.text = baseChip.ToString();
        multipleLabel.text = string.Empty;
    }

    /// <summary>
    /// Shows the local player's total multiple; an open detail panel is refreshed too.
    /// </summary>
    public void show(data.RealTimeMultipleListData listData, int baseChip)
    {
        hasMultiple = true;
        multipleData = listData;
        baseChipLabel.text = baseChip.ToString();
        multipleLabel.text = string.Empty;
        foreach (data.RealTimeMultipleData r in listData.list)
        {
            if (r.userID == GameConfig.selfPlayerData.Mid)
            {
                multipleLabel.text = r.totalMultiple + "倍";
            }
        }
        if (roomMultipleView != null)
        {
            roomMultipleView.show(listData);
        }
    }

    public void gameDestroy()
    {
        if (roomMultipleView != null)
        {
            roomMultipleView.gameDestroy();
        }
        roomMultipleView = null;
        baseChipLabel = null;
        multipleLabel = null;
        vsArrow = null;
    }

    private void onClickVS()
    {
        SoundEffect.PlayBtnEffect();
        // Before the first multiple arrives there is nothing to detail.
        if (!hasMultiple)
        {
            return;
        }
        if (roomMultipleView != null)
        {
            roomMultipleView.autoDis();
            return;
        }
        roomMultipleView = UIManager.Instance.CreateView<RoomMultipleView>(MULTIPLE_UI_URL, transform, UIManager.UILayer.LayerBaseUI, "MultiplePanel");
        if (roomMultipleView != null)
        {
            vsArrow.transform.eulerAngles = new Vector3(0, 0, 180);
            roomMultipleView.show(multipleData);
        }
    }

    /// <summary>
    /// Sent upwards by RoomMultipleView as it closes.
    /// </summary>
    private void setVSArrow()
    {
        roomMultipleView = null;
        vsArrow.transform.eulerAngles = Vector3.zero;
    }
}
