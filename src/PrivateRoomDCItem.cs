/*
 * One row of the stake list. show marks it with the red sprite when its id equals currentRed and
 * with the light sprite otherwise. A click sends onClickDiChuItem with the id to msgSender, and
 * hideRed reapplies the highlight after a new selection.
 */
using UnityEngine;

public class PrivateRoomDCItem : MonoBehaviour
{
    public UISprite light;
    public UISprite red;
    public UILabel uilabel;

    //data
    private GameObject msgSender;
    private data.PrivateDiChuData privateDiChuData;

    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    public void show(int currentRed,data.PrivateDiChuData privateDiChuData,GameObject msgSender)
    {
        this.msgSender = msgSender;
        this.privateDiChuData = privateDiChuData;
        bool isSelected = currentRed == privateDiChuData.id;
        NGUITools.SetActive(red.gameObject, isSelected);
        NGUITools.SetActive(light.gameObject, !isSelected);
        uilabel.text = privateDiChuData.content;
    }

    private void onClickItem()
    {
        msgSender.SendMessage("onClickDiChuItem", privateDiChuData.id);
    }

    public void hideRed(int currentRed)
    {
        NGUITools.SetActive(red.gameObject, currentRed == privateDiChuData.id);
        // light is set opposite to red's new state.
        NGUITools.SetActive(light.gameObject, !red.gameObject.active);
    }

}
