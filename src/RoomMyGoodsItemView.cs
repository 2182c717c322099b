/*
 * Fills one owned-cue card with stats, a durability line, a repair row, a selection highlight and
 * quality stars, and handles the card's repair and select buttons. Repair checks the player's
 * chips after paying the price against the place's range before sending a repair request.
 * Selecting depends on the game type: guide and single modes ignore it, practice switches the cue
 * locally and broadcasts the change, and other modes notify the parent list through
 * refreshCurrentChoise and ask the server to change cue when it differs from the current one.
 */
using UnityEngine;

public class RoomMyGoodsItemView : MonoBehaviour
{

    public GameObject hotItem;
    public GameObject repairItem;
    public GameObject choiseItem;

    public UISprite[] starList;
    public UISprite goodsSpr;
    public UISprite downBgSpr;
    public UISprite frameLightSpr;
    public UISprite canRepairAble;

    public UILabel nameLabel;
    public UILabel powerLabel;
    public UILabel rotationLabel;
    public UILabel sightOfLineLabel;
    public UILabel timeLabel;
    public UILabel expLabel;
    public UILabel repairLabel;
    public UILabel useLabel;
    public UILabel hotLabel;

    private CueGoodsOwned goods;

    void Start()
    {

    }

    void Update()
    {

    }

    public void show(CueGoodsOwned goods)
    {
        this.goods = goods;
        DebugUtils.Log("name=" + goods.name);
        nameLabel.text = goods.name;
        powerLabel.text = "+" + goods.power;
        rotationLabel.text = "+" + goods.round;
        sightOfLineLabel.text = "+" + goods.targetLine;
        timeLabel.text = "+" + goods.time;
        expLabel.text = goods.exp + "x";
        string presetTxt = "[ffffff]";
        // Red marks a cue with abrasion 1 at zero durability; every other case is green.
        if (goods.abrasion == 1 && goods.curDurable == 0)
        {
            presetTxt = "[FF0000]";
        }
        else
        {
            presetTxt = "[52DB64]";
        }
        // A negative durability or abrasion 0 shows "--/--"; otherwise curDurable 40 with durable
        // 100 shows "40/100".
        useLabel.text = presetTxt + "耐久度 " + ((goods.curDurable < 0 || goods.abrasion == 0) ? "--/--" : (goods.curDurable + "/" + goods.durable)) + "[-]";

        repairLabel.text = goods.repairPrice + "";
        DebugUtils.Log("goods.repairPrice=" + goods.repairPrice);

        GameType gameType = GameConfig.gamePlace.PlaceType;

        // The repair row appears only for a repairable cue below full durability, and the
        // durability label and background are moved and resized to fit it.
        if (goods.repairable == 1 && goods.curDurable < goods.durable)
        {
            NGUITools.SetActive(repairItem, true);
            useLabel.transform.localPosition = new Vector3(0, -178, 0);
            downBgSpr.transform.localScale = new Vector3(280.1999f, 112f, 1f);
        }
        else
        {
            NGUITools.SetActive(repairItem, false);
            useLabel.transform.localPosition = new Vector3(0, -229.5f, 0);
            downBgSpr.transform.localScale = new Vector3(280.1999f, 80, 1f);
        }

        // This marker shows for a cue with abrasion 1 and repairable 0, except in practice mode.
        NGUITools.SetActive(canRepairAble.gameObject, (goods.abrasion == 1 && goods.repairable == 0&&GameConfig.gamePlace.PlaceType!=GameType.Practice));

        NGUITools.SetActive(hotItem, false);

        // The card is highlighted when its oid matches GameConfig.curSelfCue.
        bool isChoise = goods.oid == GameConfig.curSelfCue.oid;
        showChoise(isChoise);
        goodsSpr.atlas = OutResourse.Instance.GetCueIconByName(goods.shopImageName);
        goodsSpr.spriteName = goods.shopImageName;
        goodsSpr.MakePixelPerfect();

        int quality = goods.quality;
        // The first quality stars are full and the rest empty; quality 2 with five stars gives two
        // full and three empty, and a quality above the star count fills all of them.
        for (int i = 0, max = starList.Length; i < max; i++)
        {
            starList[i].spriteName = i < quality ? "CueShop_fullStar" : "CueShop_emptyStar";
        }
    }

    public void showChoise(bool isChoise)
    {
        NGUITools.SetActive(frameLightSpr.gameObject, isChoise);
        NGUITools.SetActive(choiseItem, isChoise);

    }

    private void onRepair()
    {
        SoundEffect.PlayBtnEffect();
        // IsRangeChips receives the money left after paying, and the repair request is sent only
        // when it returns true.
        bool outChips = GameConfig.gamePlace.IsRangeChips(GameConfig.selfPlayerData.Money - goods.repairPrice);
        if (outChips)
        {
            SocketManager.Instance.Sender.sendRepairCue(goods.oid);
        }
        else
        {
            UIManager.ShowSystemTips("筹码不足，修理失败！", UIManager.SystemTipType.CommonType);
        }

    }

    private void onChoise()
    {
        GameType gameType = GameConfig.gamePlace.PlaceType;
        SoundEffect.PlayBtnEffect();
        if (gameType == GameType.Guide || gameType == GameType.Single)
        {
            return;
        }
        else if (gameType == GameType.Practice)
        {
            GameConfig.curSelfCue = goods;
            data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_CHANGE_CUE_SUCC, true);
            UIManager.ShowSystemTips(string.Format("成功切换[FFF000]【{0}】[-]球杆,一杆在手，天下我有！", goods.name), UIManager.SystemTipType.CommonType);
        }
        else
        {
            // The parent is told of the selection before the server request, which is sent only
            // when the cue differs from the current one.
            base.gameObject.SendMessageUpwards("refreshCurrentChoise", goods);
            if (GameConfig.curSelfCue.oid != goods.oid)
            {
                SocketManager.Instance.Sender.sendUserChangeCue(0, 1, goods.oid, goods.pnid, 1, GameConfig.selfPlayerData);
            }
        }
    }
}
