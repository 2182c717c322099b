/*
 * Drives the create-private-room form. show fills the room name with the player's nick, the
 * password with a placeholder and the stake label with item 1's text, and it must run before the
 * input handlers, which use the config and sound manager it stores. The input handlers treat each
 * placeholder text as empty and dim it, and the password keeps digits only. onDiChu toggles the
 * stake list and rotates the arrow, and onChoiseDiChuItem records the chosen id in
 * PriRoomConfig.CURRENT_ITEM. A new touch on nothing, or on an object tagged PrivateCreateRoom,
 * closes the list. onSureCreateRoom checks name and money, then either asks the hall socket to
 * create the room or starts a scene load in trusteeship mode.
 */
using UnityEngine;
using System;
using data;
using System.Text.RegularExpressions;

public class CreatePriRoom : MonoBehaviour
{
    public UIInput roomNameInput;
    public UIInput passwordInput;

    public UILabel dichuLabel;
    public CreateDCPanel createDCPanel;
    public UISprite arrow;

    //data
    private GlobalConfig globalConfig;
    private SoundManager soundManager;
    private ErlSocketManager hallSocket;
    /// <summary>
    /// Rotation the arrow gets while the stake list is open; Vector3.zero is used while it is
    /// closed.
    /// </summary>
    private Vector3 lastVec = new Vector3(180, 0, 0);
    private Camera uiCamera;
    private CallWebServer callWebServer;

    // Use this for initialization
    void Start()
    {
        // Start looks up the camera that renders this object's layer and the object named
        // WebServer. onTouchRay needs the camera and the low-money path needs the web server, so
        // both must exist in the scene.
        uiCamera = (UICamera.FindCameraForLayer(gameObject.layer).GetComponent<Camera>());
        callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so a tap outside the list closes it even when no button handler
        // fires.
        onTouchRay();
    }

    public void show(GlobalConfig globalConfig)
    {
        this.globalConfig = globalConfig;
        soundManager = globalConfig.soundManager;

        // The socket component is looked up once and reused on later shows.
        if (hallSocket == null)
        {
            hallSocket = globalConfig.gameObject.GetComponent<ErlSocketManager>();
        }

        NGUITools.SetActive(this.gameObject, true);

        //default hidden
        NGUITools.SetActive(createDCPanel.gameObject, false);

        // Only the label is set to item 1's text; CURRENT_ITEM is not changed here and keeps
        // whatever value was set before.
        dichuLabel.text = PriRoomConfig.createDiChouTxt(1);

        // An empty or null nick falls back to string 108.
        roomNameInput.text = string.IsNullOrEmpty(globalConfig.selfData.nick) ? LangConfig.getString(108) : globalConfig.selfData.nick;

        // The password starts on placeholder 133, which the handlers and onSureCreateRoom read as
        // an empty password.
        passwordInput.text = LangConfig.getString(133);
        arrow.transform.eulerAngles = Vector3.zero;
    }

    private void onChangeRoomName()
    {
        soundManager.PlaySound(soundManager.menu.clip, 0.6f);

        string str = roomNameInput.text;
        // Placeholder text 132 counts as no name. If the result is empty, the placeholder is put
        // back and drawn at alpha 0.58823; real input gets full alpha.
        str = str == LangConfig.getString(132) ? string.Empty : str;
        roomNameInput.label.color = new Color(0.21176f, 0.21176f, 0.21176f, 1.0f);
        if (str.Length <= 0)
        {
            roomNameInput.text = LangConfig.getString(132);
            roomNameInput.label.color = new Color(0.21176f, 0.21176f, 0.21176f, 0.58823f);
        }
    }

    private void onChangePassward()
    {
        soundManager.PlaySound(soundManager.menu.clip, 0.6f);

        string str = passwordInput.text;
        // Placeholder 133 is emptied first, then every non-digit is dropped one character at a
        // time, so "a1b2" becomes "12". An empty result restores the dimmed placeholder.
        str = str == LangConfig.getString(133) ? string.Empty : str;
        string strValue = string.Empty;
        foreach (char cha in str.ToCharArray())
        {
            strValue += Regex.Replace(cha.ToString(), @"[^0-9]", string.Empty);
        }
        str = strValue;
        passwordInput.text = str;
        passwordInput.label.color = new Color(0.21176f, 0.21176f, 0.21176f, 1.0f);
        if (str.Length <= 0)
        {
            passwordInput.text = LangConfig.getString(133);
            passwordInput.label.color = new Color(0.21176f, 0.21176f, 0.21176f, 0.58823f);
        }
    }

    private void onChangeDiChu()
    {
        soundManager.PlaySound(soundManager.menu.clip, 0.6f);


    }

    private void onExitCreateRoom()
    {
        hide();

    }

    /// <summary>
    /// Both fields are read with placeholders mapped to empty and stored in PriRoomConfig before
    /// any check, so they are saved even when creation is refused.
    /// </summary>
    private void onSureCreateRoom()
    {
        string len0 = roomNameInput.text;
        len0 = len0 == LangConfig.getString(132) ? string.Empty : len0;

        string len1 = passwordInput.text;
        len1 = len1 == LangConfig.getString(133) ? string.Empty : len1;

        PriRoomConfig.CURRENT_ROOM_NAME = len0;
        PriRoomConfig.CURRENT_ROOM_MIMA = len1;

        // An empty name only shows tip 142 and then falls through to hide, so the form closes.
        if (string.IsNullOrEmpty(len0))
        {
            globalConfig.publishUISetting.gameTipsShow(15, LangConfig.getString(142), string.Empty); //输入不能为空
        }
        else
        {
            // Below 400 money, whoCallPhpFlag is set to 6 and the bankruptcy web call is made with
            // the player's mid. The method returns without hiding the form.
            if (globalConfig.selfData.money < 400)
            {
                HallManager.whoCallPhpFlag = 6;
                callWebServer.callBankruptcy(globalConfig.selfData.mid.ToString());
                return;
            }
            else
            {
                HallLimitData hall = null;
                    // The hall limit for the chosen stake item gives the minimum money. If no
                    // limit is found, the money check is skipped and the same trusteeship branch
                    // runs as below.
                    hall = globalConfig.statusData.getHallLimitData(PriRoomConfig.CURRENT_ITEM);
                if (hall != null)
                {
                    int moneyData = globalConfig.selfData.money;
                    int midMoney = hall.downLimit;
                    // With 1000 money and a downLimit of 2000, warning 156 shows 2000 and the form
                    // stays open.
                    if (moneyData < midMoney)
                    {
                        globalConfig.publishUISetting.warnDlgShow(true, LangConfig.getStringWithParam(156, new object[] { midMoney }), null, null, true);
                        return;
                    } else
                    {
                        // In trusteeship mode no room is created: prompt 162 appears with
                        // isCanExit false, scene 2 starts loading and the form stays open.
                        if (globalConfig.CurrIsTrusteeship)
                        {
                            globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(162), null, string.Empty);
                            globalConfig.publishUISetting.systemPromptOne.isCanExit = false;

                            globalConfig.publishUISetting.SceneLoadStart(2, null, 0f);
                            return;
                        }
                        else
                        {
                            // The request carries the stake id, name and password. Prompt 153
                            // stays up while the form hides below.
                            hallSocket.createPrivateRoom(PriRoomConfig.CURRENT_ITEM, len0, len1);
                            globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(153), null, string.Empty);
                        }
                    }
                }
                else
                {
                    if (globalConfig.CurrIsTrusteeship)
                    {
                        globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(162), null, string.Empty);
                        globalConfig.publishUISetting.systemPromptOne.isCanExit = false;
                        globalConfig.publishUISetting.SceneLoadStart(2, null, 0f);
                        return;
                    }
                    else
                    {
                        hallSocket.createPrivateRoom(PriRoomConfig.CURRENT_ITEM, len0, len1);
                        globalConfig.publishUISetting.systemPromptOneShow(true, LangConfig.getString(153), null, string.Empty);
                    }
                }
            }
                
        }

        // Reached after a create request or after the empty-name tip; every early return above
        // leaves the form visible.
        hide();
    }

    public void hide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    private void onDiChu()
    {
        // Toggles the list and sets the arrow from its new state. createDCPanel.show still runs
        // when the toggle has just closed the list.
        NGUITools.SetActive(createDCPanel.gameObject, !createDCPanel.gameObject.active);
        arrow.transform.eulerAngles = createDCPanel.gameObject.active ? lastVec : Vector3.zero;

        createDCPanel.show(globalConfig, this.gameObject);
    }

    /// <summary>
    /// Called with the picked stake id. It updates the label and CURRENT_ITEM, then toggles the
    /// list, which closes it when it was open.
    /// </summary>
    private void onChoiseDiChuItem(int id)
    {
        dichuLabel.text = PriRoomConfig.createDiChouTxt(id) + string.Empty;
        PriRoomConfig.CURRENT_ITEM = id;
        NGUITools.SetActive(createDCPanel.gameObject, !createDCPanel.gameObject.active);
        arrow.transform.eulerAngles = createDCPanel.gameObject.active ? lastVec : Vector3.zero;
    }

    #region mouse

    private void onMouseRay()
    {
        Vector3 vec = new Vector3(Input.mousePosition.x, Input.mousePosition.y, uiCamera.transform.position.y);
        Vector3 screenObjectPos = uiCamera.ScreenToWorldPoint(vec);

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = uiCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            RaycastHit hit;
            if ((Physics.Raycast(ray, out hit)))
            {
                string str = hit.transform.tag;
                if (hit.transform.tag == "PrivateCreateRoom")
                {
                    hideDichouPanel();
                }
            }
            else
            {
                hideDichouPanel();
            }
        }
    }


    private void onTouchRay()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 vec = new Vector3(touch.position.x, touch.position.y, uiCamera.transform.position.y);
            Vector3 screenObjectPos = uiCamera.ScreenToWorldPoint(vec);

            // Only touch 0 in TouchPhase.Began counts. A ray that hits nothing, or hits an object
            // tagged PrivateCreateRoom, closes the list; a hit on any other collider leaves it as
            // it is.
            if (touch.phase == TouchPhase.Began)
            {
                Ray ray = uiCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
                RaycastHit hit;
                if ((Physics.Raycast(ray, out hit)))
                {
                    if (hit.transform.tag == "PrivateCreateRoom")
                    {
                        hideDichouPanel();
                    }
                }
                else
                {
                    hideDichouPanel();
                }
            }
        }
    }

    /// <summary>
    /// createDCPanel.hide deactivates its object, so the arrow reads the closed state and returns
    /// to Vector3.zero.
    /// </summary>
    private void hideDichouPanel()
    {
        createDCPanel.hide();
        arrow.transform.eulerAngles = createDCPanel.gameObject.active ? lastVec : Vector3.zero;
    }

    #endregion
}
