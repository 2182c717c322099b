/*
 * Runs the private room lobby. showFace stores the config, resets CURRENT_ITEM to 1 and raises the
 * loading prompt. show, called afterwards, builds the room list through the room manager in one of
 * four ways and fills the rows. Header handlers pick a sort column in PriRoomConfig, flip its
 * direction and rebuild. The create form and the tip panel are built on first use under creater
 * and hide each other when shown. The search keeps digits only and asks the server for a room, and
 * checkMima compares a typed password with the wanted room's before joining.
 */
using UnityEngine;
using System.Collections;
using System;
using data;
using events;
using System.Text.RegularExpressions;

public partial class PrivateRoom : MonoBehaviour
{
    //arrow
    public UISprite IDArrow;
    public UISprite roomNameArrow;
    public UISprite dichouArrow;
    public UISprite renshuArrow;
    public UISprite mimaArrow;
    //input
    public UIInput uiInputFindID;
    //button
    public UIImageButton hallBtn;
    public UIImageButton privateBtn;
    public UIImageButton createBtn;

    public GameObject container;
    public GameObject moduleContainer;
    public GameObject creater;
    public UIGrid uiGrid;
    public UIScrollBar uiScrollBar;

    //data
    private GlobalConfig globalConfig;
    private PriRoomManager priRoomManager;
    private HelpView helpView;
    private CreatePriRoom createPriRoom;
    private ErlSocketManager hallSocket;
    private PrivateRoomTips privateRoomTips;
    private GameObject msgSender;
    /// <summary>
    /// Row components keyed from 1 upward. show reads keys 1 to Count, so createItem has to provide
    /// at least that many.
    /// </summary>
    private NoSortHashTable hashItems = new NoSortHashTable();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showFace(GlobalConfig globalConfig, GameObject msgSender)
    {
        this.globalConfig = globalConfig;
        this.msgSender = msgSender;

        if (hallSocket == null)
        {
            hallSocket = globalConfig.GetComponent<ErlSocketManager>();
        }

        NGUITools.SetActive(this.gameObject, true);

        //default hidden
        NGUITools.SetActive(creater.gameObject, false);

        changeArrows();

        uiInputFindID.text = LangConfig.getString(141);

        hallBtn.isUnClick = false;
        privateBtn.isUnClick = true;

        // Each lobby entry resets the selected stake to item 1, which CreatePriRoom then uses
        // until the player picks another.
        PriRoomConfig.CURRENT_ITEM = 1;

        // Prompt 60 stays up until show hides it.
        globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(60), null, string.Empty);

    }

    //kind = { 1:"default 4 orders",2:"choise count",3:"choiseDichou",4:"find in hash" };
    public void show(int kind = 1)
    {
        hallBtn.isUnClick = false;
        privateBtn.isUnClick = true;
        changeArrows();

        // Hides the loading prompt raised by showFace or onRefresh.
        globalConfig.publishUISetting.systemPromptOneShow(false, string.Empty, null, string.Empty);

        priRoomManager = globalConfig.priRoomManager;
        ArrayList listData = null;
        // kind 1 sorts by FIRST_INDEX and the per-column directions. Kinds 2 and 3 also pass
        // USER_MOST_COUNT or DICHOU_PLACE to the manager, and 4 takes the lookup result unsorted.
        // kind must be 1 to 4, otherwise listData stays null.
        switch (kind)
        {
            case 1:
                listData = priRoomManager.createHash(priRoomManager.lists,
                PriRoomConfig.FIRST_INDEX,
                PriRoomConfig.ID_INDEX,
                PriRoomConfig.NAME_INDEX,
                PriRoomConfig.DICHOU_INDEX,
                PriRoomConfig.RENSHU_INDEX,
                PriRoomConfig.MIMA_INDEX);
                break;
            case 2:
                listData = priRoomManager.choiseUserCountData(priRoomManager.lists,
                    PriRoomConfig.USER_MOST_COUNT,
                     PriRoomConfig.FIRST_INDEX,
                PriRoomConfig.ID_INDEX,
                PriRoomConfig.NAME_INDEX,
                PriRoomConfig.DICHOU_INDEX,
                PriRoomConfig.RENSHU_INDEX,
                PriRoomConfig.MIMA_INDEX);
                break;
            case 3:
                listData = priRoomManager.choiseDichouData(priRoomManager.lists,
                    PriRoomConfig.DICHOU_PLACE,
                     PriRoomConfig.FIRST_INDEX,
                PriRoomConfig.ID_INDEX,
                PriRoomConfig.NAME_INDEX,
                PriRoomConfig.DICHOU_INDEX,
                PriRoomConfig.RENSHU_INDEX,
                PriRoomConfig.MIMA_INDEX);
                break;
            case 4:
                listData = priRoomManager.lookForRoom(); //hash 直接装没排序的
                break;
        }

        int length = listData.Count;
        createItem(length); //创建item

        PrivateRoomData privateRoomData = null;
        PrivateRoomItem privateRoomItem = null;

        int index = 0;
        // index is 1 for the first room, which matches the hashItems keys; PrivateRoomItem uses
        // its parity for row shading.
        foreach (object data in listData)
        {
            index++;
            privateRoomData = data as PrivateRoomData;
            privateRoomItem = (PrivateRoomItem)hashItems[index];
            privateRoomItem.show(index, privateRoomData, hallSocket);
        }

        // The grid is laid out again and scrolled to the top once the rows are filled.
        uiGrid.repositionNow = true;
        uiScrollBar.scrollValue = 0;
    }

    /// <summary>
    /// A direction of 1 points a column arrow at 0 degrees; any other value, such as -1 after a
    /// flip, turns it 180 degrees on x.
    /// </summary>
    private void changeArrows()
    {
        Vector3 vecLeft = new Vector3(0, 0, 0);
        Vector3 vecRight = new Vector3(180, 0, 0);
        IDArrow.transform.eulerAngles = PriRoomConfig.ID_INDEX == 1 ? vecLeft : vecRight;
        roomNameArrow.transform.eulerAngles = PriRoomConfig.NAME_INDEX == 1 ? vecLeft : vecRight;
        dichouArrow.transform.eulerAngles = PriRoomConfig.DICHOU_INDEX == 1 ? vecLeft : vecRight;
        renshuArrow.transform.eulerAngles = PriRoomConfig.RENSHU_INDEX == 1 ? vecLeft : vecRight;
        mimaArrow.transform.eulerAngles = PriRoomConfig.MIMA_INDEX == 1 ? vecLeft : vecRight;
    }

    /// <summary>
    /// Clears the held references, tells the dispatcher to return to the hall, then deactivates and
    /// destroys this screen.
    /// </summary>
    private void onBack()
    {
        hashItems.Clear();
        priRoomManager = null;
        helpView = null;
        globalConfig = null;
        LoginEventDispatcher.Instance().gotoHallFromPRoom();
        NGUITools.SetActive(this.gameObject, false);
        Destroy(this.gameObject);
    }

    private void onHall()
    {
        onBack();
    }

    //help
    private void onHelp()
    {
        if (helpView == null)
        {
            // The help view is built once from help/helpView and reused.
            GameObject go = GameObjectHand.creatGameObject(moduleContainer.transform, "help/helpView", "helpView", new Vector3(0, 0, -1));
            helpView = go.GetComponent<HelpView>();
            go = null;
        }
        helpView.show();
    }

    private void onRefresh()
    {
        // Asks the server for a fresh list and raises prompt 60, which the next show hides.
        hallSocket.getPrivateRoomList();
        globalConfig.publishUISetting.systemPromptOneShow(true,LangConfig.getString(60),null, string.Empty);
    }

    private void onCreateRoom()
    {
        if (createPriRoom == null)
        {
            GameObject go = GameObjectHand.creatGameObject(creater.transform, "privateRoom/Panel_CreateRoom", "Panel_CreateRoom", new Vector3(0, 0, -10));
            createPriRoom = go.GetComponent<CreatePriRoom>();
            go = null;
        }

        NGUITools.SetActive(creater.gameObject, true);
        // Unity's object test is true only for a created and not yet destroyed component, so the
        // tips panel is hidden only if it exists.
        if (privateRoomTips)
        {
            privateRoomTips.hide();
        }

        createPriRoom.show(globalConfig);
    }

    public void showTips(int kind, string title, string message, bool isShowTips = true)
    {
        if (privateRoomTips == null)
        {
            GameObject go = GameObjectHand.creatGameObject(creater.transform, "privateRoom/Panel_Tips", "Panel_Tips", new Vector3(0, 0, -10));
            privateRoomTips = go.GetComponent<PrivateRoomTips>();
            go = null;
        }
        NGUITools.SetActive(creater.gameObject, true);
        if (createPriRoom)
        {
            createPriRoom.hide();
        }

        // This game object is passed so the tips panel can send checkMima back here.
        privateRoomTips.show(kind, title, message, this.gameObject, isShowTips);
    }

    /// <summary>
    /// FIRST_INDEX 0 picks the ID column and the sign flip reverses its direction, e.g. 1 becomes
    /// -1. The handlers below use 1 to 4 for name, stake, count and password.
    /// </summary>
    private void onRefreshID()
    {
        PriRoomConfig.FIRST_INDEX = 0;
        PriRoomConfig.ID_INDEX *= -1;
        show();
    }

    private void onRefreshName()
    {
        PriRoomConfig.FIRST_INDEX = 1;
        PriRoomConfig.NAME_INDEX *= -1;
        show();
    }

    private void onRefreshDichou()
    {
        PriRoomConfig.FIRST_INDEX = 2;
        PriRoomConfig.DICHOU_INDEX *= -1;
        show();
    }

    private void onRefreshRenshu()
    {
        PriRoomConfig.FIRST_INDEX = 3;
        PriRoomConfig.RENSHU_INDEX *= -1;
        show();
    }

    private void onRefreshMima()
    {
        PriRoomConfig.FIRST_INDEX = 4;
        PriRoomConfig.MIMA_INDEX *= -1;
        show();
    }

    /// <summary>
    /// Keeps only digits, so "12a3" becomes "123". An empty result brings back the dimmed
    /// placeholder 141.
    /// </summary>
    private void onFindRoomByID()
    {
        string str = uiInputFindID.text;
        string strValue = string.Empty;
        foreach (char cha in str.ToCharArray())
        {
            strValue += Regex.Replace(cha.ToString(), @"[^0-9]", string.Empty);
        }
        str = strValue;
        uiInputFindID.text = str;
        str = str == LangConfig.getString(141) ? string.Empty : str;
        uiInputFindID.label.color = new Color(0.21176f, 0.21176f, 0.21176f, 1.0f);
        if (str.Length <= 0)
        {
            uiInputFindID.text = LangConfig.getString(141);
            uiInputFindID.label.color = new Color(0.21176f, 0.21176f, 0.21176f, 0.58823f);
        }
    }

    /// <summary>
    /// Keeps the first ten digits: "12345678901" becomes "1234567890". int.TryParse still rejects
    /// anything above 2147483647, and that case shows not-found tip 151 just like an empty field.
    /// </summary>
    private void onFindRoomFromServer()
    {
        string str = uiInputFindID.text;
        string strValue = string.Empty;
        foreach (char cha in str.ToCharArray())
        {
            strValue += Regex.Replace(cha.ToString(), @"[^0-9]", string.Empty);
        }
        str = strValue;
        if (str.Length >= 10)
        {
            str = str.Substring(0, 10);
        }
        uiInputFindID.text = str;

        NoSortHashTable roomDataHash = priRoomManager.roomDataHash;
        int roomId;
        if (str.Length > 0 && int.TryParse(str, out roomId))
        {
            hallSocket.lookForRoomByID(roomId);
            globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(155), null, string.Empty);
        }
        else
        {
            showTips(PrivateRoomTips.SHOW_NO_EXIT, LangConfig.getString(143), LangConfig.getString(151), true);
        }

    }

    /// <summary>
    /// Called by PrivateRoomTips with the digits-only input. Empty input shows tip 146 again.
    /// Otherwise it compares the input with the stored password of currentWantEnterData, then joins
    /// on a match or shows tip 147. Nothing happens when no room is pending.
    /// </summary>
    public void checkMima(string mima)
    {
        if (string.IsNullOrEmpty(mima))
        {
            showTips(PrivateRoomTips.SHOW_MIMA, LangConfig.getString(150), LangConfig.getString(146), true);
        }
        else
        {
            PrivateRoomData privateData = priRoomManager.currentWantEnterData;
            if (privateData != null)
            {
                if (privateData.passward == mima)
                {
                    hallSocket.joinPrivateRoom(privateData.roomId, mima);
                }
                else//not right
                {
                    showTips(PrivateRoomTips.SHOW_MIMA, LangConfig.getString(150), LangConfig.getString(147), true);
                }
            }
        }
    }
}
