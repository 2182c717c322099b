/*
 * Fills one money-room card from a place and handles its click. The owning view calls SetContext
 * again on every refresh. It sets the labels, switches between the battle and earn-chip layouts,
 * locks the card below the place's level, and starts or stops the sweeping highlight light. Last,
 * it dims the background when the player's chips fall outside the place's range. onSelectRoom
 * broadcasts the stored place as "enter_room_model".
 */
using UnityEngine;
using System.Collections;

public class HallBattleViewItem : MonoBehaviour
{
    public UILabel nameTxt;
    public UILabel baseChip;
    public UILabel onlineNum;
    public UILabel minLimit;

    public UILabel miniLimitTitle;
    public UISprite SpCenterBg;
    public UISprite chipSign;

    public UILabel typeTitle;

    public GameObject battleItem;
    public GameObject earnChipItem;
    public GameObject enterLimitObj;
    public GameObject lockMc;
    public UILabel Lblock;
    public GameObject RollLight;
    /// <summary>
    /// The last place given to SetContext; onSelectRoom sends it.
    /// </summary>
    private GamePlace tempdata;

    /// <summary>
    /// Stops repeated SetContext calls on a highlighted card from starting the light coroutine more
    /// than once.
    /// </summary>
    private bool isInFlash = false;
    private bool isEarnChipPlace = false;

    // Use this for initialization
    void Start()
    {

    }

    public void SetContext(GamePlace roomdata, bool isShowLight)
    {
        // isEarnChipPlace is set from each place, so the card's layout follows the current place.
        isEarnChipPlace = roomdata.PlaceType == GameType.EarnChip;

        tempdata = roomdata;
        nameTxt.text = tempdata.PlaceName;
        //底注
        if (isEarnChipPlace) {
            baseChip.text = tempdata.ChipsAward.ToString();
        } else {
            baseChip.text = tempdata.Ante.ToString();
        }
        //在线人数
        onlineNum.text = tempdata.OnlineCount.ToString();
        // Earn-chip places show MaxChips as their limit and shift the limit group 27 units to the
        // right; the other places show MinChips.
        minLimit.text = isEarnChipPlace ? tempdata.MaxChips.ToString() : "" + tempdata.MinChips.ToString();
        enterLimitObj.transform.localPosition = isEarnChipPlace ? new Vector3(27, 0, 0) : Vector3.zero;
        // The background sprite comes from the table ID, e.g. TableID 4 gives "battle_4".
        SpCenterBg.spriteName = "battle_" + roomdata.TableID;
        
        // MinLevel 0 means there is no level gate. Otherwise a player below that level sees the
        // lock, a "Lv.N" unlock text and greyed chip labels.
        if(tempdata.MinLevel!=0 && AppController.Instance.Player.Level < tempdata.MinLevel) {
            Lblock.text = string.Format("Lv.{0}解锁", tempdata.MinLevel);
            setAlpha(true);
        } else {
            setAlpha(false);
        }

        // Turning the highlight off hides the light and clears isInFlash, so a later highlighted
        // call can start the sequence again.
        if (!isShowLight) {
            RollLight.SetActive(false);
            isInFlash = false;
        } else if(!isInFlash) {
            isInFlash = true;
            StartCoroutine(flashLight(isShowLight));
        }
        NGUITools.SetActive(battleItem, !isEarnChipPlace);
        NGUITools.SetActive(earnChipItem, isEarnChipPlace);

        if (isEarnChipPlace) {
            typeTitle.text = "奖金:";
            typeTitle.color = new Color(0.6588f, 0.7921f, 0.9880f);
        } else {
            typeTitle.text = "底注:";
            // Only table IDs 0, 1, 4 and 5 set a colour; any other ID keeps the label's current
            // colour, which may be left over from an earlier call.
            switch (roomdata.TableID) {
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
                    typeTitle.color = new Color(0.9960f,0.9490f,0.3843f);
                    break;
            }
           
        }

		// This runs after setAlpha, so its colour is the one the background keeps. MaxChips 0
		// means no upper limit. With MinChips 1000, 500 chips dim the background to 0.4 grey and
		// 5000 chips leave it white.
		if (AppController.Instance.Player.Money < roomdata.MinChips || 
			(roomdata.MaxChips != 0 && AppController.Instance.Player.Money > roomdata.MaxChips)) {
			SpCenterBg.color = new Color (0.4f,0.4f,0.4f);
		} else {
			SpCenterBg.color = Color.white;
		}
    }

    /// <summary>
    /// Sweeps the light clockwise around the card: along the top, down the right side at -90°, back
    /// along the bottom at -180° and up the left side at -270°. Each leg fades in over 0.2 s while
    /// it moves for 0.5 s, and fades out after 0.3 s. After the fourth leg it waits 3 s and
    /// restarts itself, so one loop takes about 4.8 s. The parameter is only passed on.
    /// </summary>
    public IEnumerator flashLight(bool isShowLight)
    {
        RollLight.SetActive(true);
        RollLight.transform.localPosition = new Vector3(-121, 130, 0);
        RollLight.transform.eulerAngles = new Vector3(0, 0, 0);
        TweenAlpha.Begin(RollLight, 0.2f, 1f);
        TweenPosition.Begin(RollLight, 0.5f, new Vector3(108, 130, 0));
        yield return new WaitForSeconds(0.3f);
        TweenAlpha.Begin(RollLight, 0.2f, 0);
        yield return new WaitForSeconds(0.2f);
        RollLight.transform.localPosition = new Vector3(175, 70, 0);
        RollLight.transform.eulerAngles = new Vector3(0, 0, -90);
        TweenAlpha.Begin(RollLight, 0.2f, 1f);
        TweenPosition.Begin(RollLight, 0.5f, new Vector3(175, -48, 0));
        yield return new WaitForSeconds(0.3f);
        TweenAlpha.Begin(RollLight, 0.2f, 0);
        yield return new WaitForSeconds(0.2f);
        RollLight.transform.localPosition = new Vector3(114, -118, 0);
        RollLight.transform.eulerAngles = new Vector3(0, 0, -180);
        TweenAlpha.Begin(RollLight, 0.2f, 1f);
        TweenPosition.Begin(RollLight, 0.5f, new Vector3(-118, -118, 0));
        yield return new WaitForSeconds(0.3f);
        TweenAlpha.Begin(RollLight, 0.2f, 0);
        yield return new WaitForSeconds(0.2f);
        RollLight.transform.localPosition = new Vector3(-184, -58, 0);
        RollLight.transform.eulerAngles = new Vector3(0, 0, -270);
        TweenAlpha.Begin(RollLight, 0.2f, 1f);
        TweenPosition.Begin(RollLight, 0.5f, new Vector3(-184, 63, 0));
        yield return new WaitForSeconds(0.3f);
        TweenAlpha.Begin(RollLight, 0.2f, 0);
        yield return new WaitForSeconds(3f);
        StartCoroutine(flashLight(isShowLight));
    }
    private void onSelectRoom()
    {
		SoundEffect.PlayBtnEffect ();
        UIManager.Instance.Message.Boardcast<GamePlace>("enter_room_model", tempdata);
    }
    private void setAlpha(bool isLock)
    {
        lockMc.SetActive(isLock);
        Color color = isLock ? Color.gray : Color.white;
        baseChip.color = color;
        chipSign.color = color;
        SpCenterBg.color = color;
    }
}
