using System.Collections;
using UnityEngine;
using data;

/// <summary>
/// The stake filter of the private room list: one PrivateRoomDCItem per stake, kept in hashItems
/// by stake id. A tapped stake becomes PriRoomConfig.DICHOU_PLACE and msgSender shows the rooms
/// of that stake (PrivateRoom.show(3)).
/// </summary>
public partial class PrivateRoomDCPanel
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
            item.show(PriRoomConfig.DICHOU_PLACE, (PrivateDiChuData)hash[i], this.gameObject);
        }
        uiGrid.repositionNow = true;
    }

    private void onClickDiChuItem(int id)
    {
        PriRoomConfig.DICHOU_PLACE = id;
        foreach (PrivateRoomDCItem item in hashItems.Values)
        {
            item.hideRed(id);
        }
        NGUITools.SetActive(this.gameObject, false);
        msgSender.SendMessage("show", 3);
    }
}
