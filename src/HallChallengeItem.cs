/*
 * Fills one challenge-room card for a chosen rival and sends the challenge when the card is
 * clicked. The card is locked, greyed and made unclickable when either side holds less than the
 * place's MinChips.
 */
using UnityEngine;
using data;
public class HallChallengeItem : MonoBehaviour
{
    public UILabel nameTxt;
    public UILabel typeTitle;
    public UILabel baseChip;
    public UILabel minLimit;
    public UISprite SpCenterBg;
    public GameObject lockMc;
    public UILabel lockLabel;

    private GamePlace tempdata;
    private HallChallengeCheckData _checkData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetContext(GamePlace roomdata, HallChallengeCheckData checkData)
    {
        tempdata = roomdata;
        _checkData = checkData;
        nameTxt.text = tempdata.PlaceName;
        //底注
        baseChip.text =tempdata.Ante.ToString();
        minLimit.text = tempdata.MinChips.ToString();

        SpCenterBg.spriteName = "battle_" + roomdata.TableID;

        // The lock text checks the player first. If both sides are short, it says the player does
        // not qualify; the rival message shows only when just the rival is short.
        if (_checkData.rivalMoney < tempdata.MinChips || AppController.Instance.Player.Money < tempdata.MinChips)
        {
            setAlpha(true);
            if (AppController.Instance.Player.Money < tempdata.MinChips)
            {
                lockLabel.text = "您不符合条件";
            }
            else
            {
                lockLabel.text = "对方不符合条件";
            }
            // Turning off the collider blocks clicks, so onSelectRoom cannot send a request for a
            // locked room.
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            setAlpha(false);
            GetComponent<BoxCollider>().enabled = true;
        }

        typeTitle.text = "底注:";
        switch (roomdata.TableID)
        {
            case 0:
                typeTitle.color = new Color(0.5176f, 1f, 0.5412f);
                break;
            case 1:
                typeTitle.color = new Color(0.4353f, 0.7804f, 1);
                break;
            case 5:
                typeTitle.color = new Color(0.8392f, 0.4196f, 1f);
                break;
            case 4:
                typeTitle.color = new Color(0.9960f, 0.9490f, 0.3843f);
                break;
        }

    }

    private void setAlpha(bool isLock)
    {
        lockMc.SetActive(isLock);
        Color color = isLock ? Color.gray : Color.white;
        SpCenterBg.color = color;
    }

    private void onSelectRoom()
    {
        // The broadcast lets the parent view close and open the waiting dialog. The request
        // carries both players' IDs and names and the place ID.
        UIManager.Instance.Message.Boardcast("close parent view");
        SocketManager.Instance.Sender.sendRequestChallengeRival(AppController.Instance.Player.Mid, AppController.Instance.Player.Name,_checkData.rivalMid,_checkData.rivalName, tempdata.PlaceId);
    }
}
