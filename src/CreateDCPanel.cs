/*
 * Lists the selectable dichou entries. show stores the config and the message sender, reads the
 * room manager's dichou hash and passes its count and contents to createItem. hide deactivates the
 * panel's game object.
 */
using System.Collections;
using UnityEngine;

public partial class CreateDCPanel : MonoBehaviour
{
    public UIGrid uiGrid;
    public GameObject container;
    public UIScrollBar uiScrollBar;

    //data
    private GlobalConfig globalConfig;
    private SoundManager soundManager;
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

    public void show(GlobalConfig globalConfig, GameObject msgSender)
    {
        this.globalConfig = globalConfig;
        soundManager = globalConfig.soundManager;
        this.msgSender = msgSender;

        // The scroll is reset to the top on every show, so a reopened list starts at its first
        // entry.
        uiScrollBar.scrollValue = 0;
        hash = globalConfig.priRoomManager.roomDichouHash;
        int length = hash.Count;
        createItem(length, hash);
    }

    public void hide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }


  

}
