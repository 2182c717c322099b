/*
 * Renders one cue card in the cue shop and handles the clicks on it. A cue is either a shop offer
 * or a cue the player owns (`CueGoodsOwned`). `SetContext` fills the texts, stars and icon, resets
 * the reused layout, and shows exactly the action part that fits that kind of cue. Buy, recycle
 * and repair clicks open confirmation or shortfall dialogs, or send a server request. For a
 * request, the reply listener is registered before the call, and the `isCalling` flag blocks
 * duplicate requests until the reply arrives.
 */
using UnityEngine;

public class CueShopItem : MonoBehaviour {
	public UILabel nameTxt;
	public UILabel descTxt;
	public UISprite goodsSpr;

	public GameObject hotItem;
	public UILabel hotLabel;
	public UISprite[] starGroup;

	public UISprite sideBgButtom;
	/// <summary>
	/// Base scale of the bottom background, taken from Awake; SetContext restores it on each call
	/// and may then cut its y by 30, from 112 to 82.
	/// </summary>
	private Vector3 sideBgButtomSize;

	// 球杆配件
	public GameObject chipPart;
	public GameObject moneyPart;

	public GameObject myPropsPart;

	public GameObject chipPartBuyBtn;
	public UILabel chipPartBuyLabel;
	public GameObject chipPartResycleBtn;
	public UILabel chipPartResycleLabel;
	public UILabel moneyPartBuyLabel;

	public UISprite myPropsPartForbidRepairSp;
	public UILabel myPropsPartCurDurableTxt;
	/// <summary>
	/// Base position of the durability label; SetContext restores it before an owned cue without a
	/// repair button moves it 50 units lower, to y -413.
	/// </summary>
	private Vector3 myPropsPartCurDurableTxtPos;
	public GameObject myPropsPartRepairBtn;
	public UILabel myPropsPartRepairLabelTxt;
	public GameObject myPropsPartDestoryBtn;
	public UISprite myPropsPartUsingTag;
	public UISprite myPropsPartUsingRect;

	BoxCollider box;
	CueGoods _cue;
	UIManager uiManager;

	/// <summary>
	/// True while a repair or dress-up request awaits its reply, so repeated clicks send one
	/// request; the matching reply handler clears it.
	/// </summary>
	bool isCalling = false;

	void Awake() {
		uiManager = UIManager.Instance;
		sideBgButtomSize= new Vector3(280f, 112f, 1f);
		myPropsPartCurDurableTxtPos= new Vector3(609f, -363f, -1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDestroy() {
	isCalling= false;
		// Drops the repair listener so a reply arriving after this item is gone does not call back
		// into it.
		LoaderManager.RemoveListener("?m=props&p=action&cmd=repairCue",onShopRepairHandler);
	}
	/// <summary>
	/// A null cue leaves the card showing whatever it showed before. The same card objects are
	/// reused by CueShopView for different cues, so every visual part is set or reset here.
	/// </summary>
	public void SetContext(CueGoods cue) {
		if (cue == null) {
			return;
		}
		_cue = cue;
		nameTxt.text = _cue.name;
		descTxt.text= 	string.Format("力量  +{0}\n旋转  +{1}\n瞄准  +{2}\n时间  +{3}\n经验  x{4}\n耐久度  {5}",
			_cue.power, _cue.round, _cue.targetLine, _cue.time, _cue.exp, _cue.durable);

		if (!string.IsNullOrEmpty(_cue.label)) {
			hotItem.SetActive(true);
			hotLabel.text = _cue.label;
		} else {
			hotItem.SetActive(false); 
			hotLabel.text = string.Empty;
		}
		
		// Fills the first `quality` stars; quality 3 with five star sprites gives three full and
		// two empty.
		for (int i = 0, max = starGroup.Length; i < max; i++) {
			starGroup[i].spriteName = i < _cue.quality ? "CueShop_fullStar" : "CueShop_emptyStar";
		}

		// Restores the base layout first, because an earlier owned cue may have moved the label
		// and shrunk the background.
		myPropsPartCurDurableTxt.transform.localPosition = myPropsPartCurDurableTxtPos;
       sideBgButtom.transform.localScale=sideBgButtomSize;

		// 道具图片
		goodsSpr.atlas = OutResourse.Instance.GetCueIconByName (_cue.shopImageName);
		goodsSpr.spriteName = _cue.shopImageName;
		goodsSpr.MakePixelPerfect ();

        // All three action parts start hidden. An owned cue shows its own part, a shop cue with
        // unit 0 or 2 shows the chip or money part, and any other unit shows none.
        chipPart.SetActive(false);
        moneyPart.SetActive(false);
        myPropsPart.SetActive(false);
		// The no-repair marker shows only for a cue that wears down (abrasion 1) but cannot be
		// repaired.
		myPropsPartForbidRepairSp.gameObject.SetActive (_cue.repairable==0&&_cue.abrasion==1);
        if (_cue is CueGoodsOwned)//配件
        {
			hotItem.SetActive(false);
            CueGoodsOwned temp = _cue as CueGoodsOwned;
            myPropsPart.SetActive(true);
			myPropsPartDestoryBtn.SetActive(temp.abrasion==1);
			// Highlights the card when this owned cue's oid equals the player's current cue's oid.
			bool isUsing= temp.oid == AppController.Instance.Player.getCurrentCue.oid;
			myPropsPartUsingTag.gameObject.SetActive( isUsing);
			myPropsPartUsingRect.gameObject.SetActive( isUsing);
			myPropsPartCurDurableTxt.color=Color.white;
			myPropsPartCurDurableTxt.text = getCueDurableTxtStr(temp);
            // No repair button when the cue does not wear, is already at full durability, or is
            // not repairable; the label drops 50 units and the background shrinks to fill the gap.
            if (temp.abrasion == 0 || temp.curDurable >= temp.durable||temp.repairable==0)
            {
                myPropsPartRepairBtn.SetActive(false);
				Vector3 tempTxtPos= myPropsPartCurDurableTxtPos;
				tempTxtPos.y-=50f;
				myPropsPartCurDurableTxt.transform.localPosition=tempTxtPos;
				Vector3 tempSize= sideBgButtomSize;
				tempSize.y-=30f;
				sideBgButtom.transform.localScale=tempSize;
            }
            else
            {
                myPropsPartRepairBtn.SetActive(true);
                myPropsPartRepairLabelTxt.text = temp.repairPrice.ToString();
            }
        }
        else//商品
        {
			// Shop offers never show the durability row, so the background is always the shorter
			// 82.
			Vector3 tempSize= sideBgButtomSize;
			tempSize.y-=30f;
            sideBgButtom.transform.localScale=tempSize;

            if (_cue.unit == 0)// 筹码球杆
            {
                chipPart.SetActive(true);
                // Shows recycle instead of buy only when the cue is not repeatable (repeat 0) and
                // the player already owns one with the same pnid.
                bool isHasCue= _cue.repeat==0 && AppController.Instance.Player.myGoodsData.hasCueByPnid(_cue.pnid);
                chipPartBuyBtn.SetActive(!isHasCue);
                chipPartResycleBtn.SetActive(isHasCue);

                chipPartBuyLabel.text = _cue.price + string.Empty;
            }
            else if (_cue.unit == 2)//现金球杆，彩贝
            {
                moneyPart.SetActive(true);
                // Formats a cash price as a whole amount, e.g. price 30 gives "¥30.00".
                moneyPartBuyLabel.text = "¥" + _cue.price + ".00";
            }
        }
    }

    /// <summary>
    /// Builds an NGUI colour-tagged durability line. It is red when the cue wears and has 0
    /// durability left, and green otherwise. A cue that does not wear shows --/--, and 40 of 100
    /// gives "[52DB64]耐久度 40/100[-]".
    /// </summary>
    string getCueDurableTxtStr(CueGoodsOwned temp)
    {
        string color="[ffffff]";
        if(temp.abrasion==1&&temp.curDurable==0)
        {
			color="[FF0000]";
        }
        else
        {
			color="[52DB64]";
        }
        string str=string.Empty;
        if(temp.abrasion==0)
        {
            str="耐久度 --/--";
        }
        else
        {
            str=string.Format("耐久度 {0}/{1}",temp.curDurable,temp.durable);
        }
        return color+str+"[-]";
    }

	# region action
	void clickBuyChipCue() {
		// Nonzero flag means the level check failed: 1 picks the minimum-level message, any other
		// value the maximum-level one.
		int flag = _cue.isAvailableLevelToBuy (AppController.Instance.Player.Level);
		if (flag != 0) {			
			string tip = (flag == 1) ? "购买失败！购买等级最低为{0}级" : "购买失败！购买等级最高为{0}级";			
			UIManager.ShowSystemTips(string.Format(tip, flag == 1 ? _cue.buyLimit_minLevel : _cue.buyLimit_maxLevel), UIManager.SystemTipType.ErrorType);
			return;
		}

		// A price equal to the player's money passes and goes to the confirm dialog; only a
		// strictly higher price opens the shortfall dialog.
		if (_cue.price > AppController.Instance.Player.Money) {
			// 弹出差筹码购买提示
			ShopBuyLackDlg dlg = UIManager.Instance.CreateUI<ShopBuyLackDlg>("Shop/ShopBuyLackDlg", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips);
			dlg.SetContext(_cue);
		} else {
			// 弹出购买确认
			ShopBuyComfirmDlg dlg = uiManager.CreateUI<ShopBuyComfirmDlg>("Shop/ShopBuyConfirmDlg", uiManager.UIContainer, true, UIManager.UILayer.LayerTips);
			dlg.SetContext(_cue);
		}
	}

	void clickBuyMoneyCue() {
	if(_cue.PaymentData!=null){
		UIManager.CreatePaymentView(_cue.PaymentData);
	}else{
	UIManager.ShowSystemTips(
			"订单不存在",
			UIManager.SystemTipType.ErrorType);
	}
	}
	/// <summary>
	/// Opens the recycle dialog with the card's cue; that dialog acts only if the cue is an owned
	/// one.
	/// </summary>
	void clickDestoryCue() {
		ShopCueDestroyDlg dlg = uiManager.CreateUI<ShopCueDestroyDlg>("shop/ShopCueDestroyDlg", uiManager.UIContainer, true, UIManager.UILayer.LayerTips);
		dlg.SetContext(_cue);
	}

	// repair
	void clickRepairCue() {
		CueGoodsOwned target = _cue as CueGoodsOwned;
		if (target == null) {
			return;
		}

		// Repair cost is checked against money before any request is sent.
		if (_cue.repairPrice > AppController.Instance.Player.Money) {
			// 修复缺少
			ShopRepairLackDlg dlg = UIManager.Instance.CreateUI<ShopRepairLackDlg>("Shop/ShopRepairLackDlg", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips);
		} else {
			// 发送修复道具
			CueGoodsOwned cue = AppController.Instance.Player.myGoodsData.getCueByOid(target.oid);
			if (cue != null&&!isCalling) {
				isCalling=true;
				// The listener must be in place before the call so the reply is caught.
				LoaderManager.RegistListener("?m=props&p=action&cmd=repairCue", onShopRepairHandler);
				LoaderManager.Instance.PhpCaller.CallShopRepair(cue.oid);
			}
		}
	}

	/// <summary>
	/// Unregisters first so the handler runs once per request, then redraws the card from `_cue`
	/// for the repair outcome.
	/// </summary>
	void onShopRepairHandler(Elvevex.Events.IEventData<string> e) {
		LoaderManager.RemoveListener("?m=props&p=action&cmd=repairCue", onShopRepairHandler);
		isCalling=false;
		SetContext(_cue);
	}

	void setPlayerCue () {
		CueGoodsOwned target = _cue as CueGoodsOwned;

		if (target == null) {
			return;
		}

		// 选择为当前挡前球杆，发送协议
		if (target.oid == AppController.Instance.Player.getCurrentCue.oid) {
			return;
		}

		// A worn cue with 0 durability cannot be equipped; the tip depends on whether it can still
		// be repaired.
		if (target.curDurable == 0 && target.abrasion == 1) {
			// 磨损但是耐久度为0
			if (target.repairable == 1) {
				UIManager.ShowSystemTips("修复后可继续使用!", UIManager.SystemTipType.ErrorType);
			} else {
				UIManager.ShowSystemTips("该球杆不可修复，请回收!", UIManager.SystemTipType.ErrorType);
			}
		} else {
			if (!isCalling) {
				isCalling= true;
				LoaderManager.RegistListener("?m=props&p=action&cmd=dressUp", onShopDressUpHandler);
				// Sends the dress-up request with 1 and the cue's oid; the reply handler only
				// unregisters itself and clears the in-flight flag.
				LoaderManager.Instance.PhpCaller.CallShopDressUp(1, target.oid);
			}
		}
	}
	void onShopDressUpHandler(Elvevex.Events.IEventData<string> e){
		LoaderManager.RemoveListener("?m=props&p=action&cmd=dressUp", onShopDressUpHandler);
		isCalling=false;
	}


	#endregion

}
