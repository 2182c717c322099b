using System.Collections;
using UnityEngine;

/// <summary>
/// The room rows of the private room list, kept in hashItems by row number from 1. Rows are made
/// as needed and never removed; rows past the current count are hidden.
/// </summary>
public partial class PrivateRoom
{
    private void createItem(int count)
    {
        PrivateRoomItem item;
        GameObject go;
        for (int i = 1; i <= count; i++)
        {
            if (hashItems.ContainsKey(i))
            {
                item = (PrivateRoomItem)hashItems[i];
                NGUITools.SetActive(item.gameObject, true);
            }
            else
            {
                go = GameObjectHand.creatGameObject(container.transform, "privateRoom/PrivateRoomItem", "PrivateRoomItem" + i);
                item = go.GetComponent<PrivateRoomItem>();
                hashItems.Add(i, item);
            }
        }
        foreach (int key in hashItems.Keys)
        {
            if (key > count)
            {
                NGUITools.SetActive(((PrivateRoomItem)hashItems[key]).gameObject, false);
            }
        }
    }
}
