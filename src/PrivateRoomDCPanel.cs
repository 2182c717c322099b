/*
 * Stake selection panel for the lobby. show stores the hash, config and message sender, activates
 * itself and builds PriRoomConfig.DICHOU_ITEMS_NUM entries through createItem, so the count comes
 * from config and not from the hash size.
 */
using System.Collections;
using UnityEngine;
using data;

public partial class PrivateRoomDCPanel : MonoBehaviour
{
    public GameObject container;
    public UIGrid uiGrid;

    //data
    private GlobalConfig globalConfig;
    private NoSortHashTable hash;
    private GameObject msgSender;
    private NoSortHashTable hashItems = new NoSortHashTable();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(NoSortHashTable hash, GlobalConfig globalConfig, GameObject msgSender)
    {
        this.hash = hash;
        this.globalConfig = globalConfig;
        this.msgSender = msgSender;
        NGUITools.SetActive(this.gameObject, true);
        createItem(PriRoomConfig.DICHOU_ITEMS_NUM, hash);
    }
    

}
