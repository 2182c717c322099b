using System.Collections;
using UnityEngine;
using data;

/// <summary>
/// The stake list of the create-room panel: one PrivateRoomDCItem per stake, kept in hashItems by
/// stake id; a tapped stake is marked and handed to msgSender as onChoiseDiChuItem.
/// </summary>
public partial class CreateDCPanel
{
    private void createItem(int count, NoSortHashTable hash)
    {
        PrivateRoomDCItem item;
        GameObject go;
        for (int i = 1; i <= count; i++)
        {
            if (hashItems.ContainsKey(i))
            {
                item = (PrivateRoomDCItem)hashItems[i];
            }
            else
            {
                go = GameObjectHand.creatGameObject(container.transform, "privateRoom/PrivateRoomDCItem", "DCItem" + i);
                item = go.GetComponent<PrivateRoomDCItem>();
                hashItems.Add(i, item);
            }
            item.show(PriRoomConfig.CURRENT_ITEM, (PrivateDiChuData)hash[i], this.gameObject);
        }
        uiGrid.repositionNow = true;
    }

    private void onClickDiChuItem(int id)
    {
        soundManager.PlaySound(soundManager.menu.clip, 0.6f);
        foreach (PrivateRoomDCItem item in hashItems.Values)
        {
            item.hideRed(id);
        }
        msgSender.SendMessage("onChoiseDiChuItem", id);
    }
}
