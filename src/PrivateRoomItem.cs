/*
 * Shows one lobby row and opens that room on click. show shades even rows light and odd rows dark,
 * fills id, name, stake text and player count, and shows the lock when passwardJudge is 1.
 * onClickItem hands the stored room data to the event dispatcher.
 */
using UnityEngine;
using events;

public class PrivateRoomItem : MonoBehaviour
{
    public UISprite light;
    public UISprite dark;
    public UILabel uiId; //房间id
    public UILabel uiName; //房间名
    public UILabel uiDiChou; //底注
    public UILabel uiRenShu; //人数
    public UISprite lockSprite; //锁密码状态

    //data
    private data.PrivateRoomData privateRoomData;
    private ErlSocketManager hallSocket;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(int index, data.PrivateRoomData privateRoomData, ErlSocketManager hallSocket)
    {
        this.privateRoomData = privateRoomData;
        this.hallSocket = hallSocket;

        bool showLight = index % 2 == 0;
        NGUITools.SetActive(light.gameObject, showLight);
        NGUITools.SetActive(dark.gameObject, !showLight);

        // The label shows the data's index field, not the row position passed in.
        uiId.text = privateRoomData.index.ToString();
        uiName.text = privateRoomData.roomName;
        uiDiChou.text = data.PriRoomConfig.createDiChouTxt(privateRoomData.level);
        // The count is shown out of a fixed 2, e.g. 1 gives "1/2".
        uiRenShu.text = privateRoomData.userCount + "/2";
        NGUITools.SetActive(lockSprite.gameObject, privateRoomData.passwardJudge == 1);
    }

    private void onClickItem()
    {
        LoginEventDispatcher.Instance().gotoIntoPrivateRoom(privateRoomData);
    }

}
