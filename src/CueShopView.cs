/*
 * Lists cues in three tabs: normal and special shop offers, and the player's own cues. Start
 * splits the configured shop list by tabTag, keeping 1 for normal and 2 for special and dropping
 * other tags. It then opens tab 1, which passes the guard because `current` starts at 0. Each tab
 * switch resets the scroll and fills a pool of CueShopItem cards. The "shop update cue data"
 * broadcast redraws whichever tab is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class CueShopView: MonoBehaviour {
	public UIGrid Container;
	public List<CueShopItem> Items;
	public SelectBox normalBtn;
	public SelectBox specialBtn;
	public SelectBox myCueBtn;

	List<CueGoods> cueListNormal;
	List<CueGoods> cueListSpecial;
	int current;

	UIPanel ui;
	SpringPanel spring;
	Vector4 initRect;
	Vector4 initPosition;

	// Use this for initialization
	void Awake () {
		ui = Container.GetComponent<UIPanel>();
		// Saves the initial clip range and position so OnEnable can return the scroll list to its
		// top.
		initRect = ui.clipRange;
		initPosition = Container.transform.localPosition;
		
	}
	void Start() {
		UIManager.RegistListener("shop update cue data", onChangeCueHandler);
		
		CueGoods[] list = AppController.Instance.XConfig.goodsConfig.getShopCueList();
		cueListNormal= new List<CueGoods>();
		cueListSpecial= new List<CueGoods>();
		foreach (CueGoods cue in list) {
			if (cue.tabTag == 1) {
				cueListNormal.Add(cue);
			} else if (cue.tabTag == 2) {
				cueListSpecial.Add(cue);
			}
		}
		setBoxView(1);
	}

	void OnDestroy() {
		UIManager.RemoveListener("shop update cue data", onChangeCueHandler);
	}
	void onChangeCueHandler(Elvevex.Events.IEventData<string> e) {
		CueGoods[] list = null;
		if (current == 1) {
			list = cueListNormal.ToArray();
		}
		if (current == 2) {
			list = cueListSpecial.ToArray();
		}
		if (current == 3) {
			list = (AppController.Instance.Player.myGoodsData.getMyCueList);
		}
		SetContext(list);
	}
	void OnEnable() {
		if (spring == null) {
			spring = Container.GetComponent<SpringPanel>();
		}
		// Stops any running spring motion before snapping back, so it does not pull the panel away
		// from the restored position.
		if (spring != null) {
			spring.enabled = false;
		}
		Container.transform.localPosition = initPosition;
		ui.clipRange = initRect;
	}

	void onClickNormal(bool selected) {
		if (selected) {
			setBoxView(1);
		}
	}
	void onClickSpecial(bool selected) {
		if (selected) {
			setBoxView(2);
		}
	}
	void onClickMyCue(bool selected) {
		if (selected) {
			setBoxView(3);
		}
	}
	void setBoxView(int index) {
		if (current == index) {
			return ;
		}

		SoundEffect.PlayBtnEffect();
		current = index;
		// Calls OnEnable directly to reset the scroll, so a new tab starts at the top.
		OnEnable();
		normalBtn.Selected = current == 1;
		specialBtn.Selected = current == 2;
		myCueBtn.Selected = current == 3;

		CueGoods[] list = null;
		switch (current) {
			case 1: list = cueListNormal.ToArray(); break;
			case 2: list = cueListSpecial.ToArray(); break;
			case 3: list = (AppController.Instance.Player.myGoodsData.getMyCueList); break;
		}
		if (list != null) {
			SetContext(list);
		}
	}
	/// <summary>
	/// Reuses existing cards, clones `Items[0]` for extra rows, and hides the rest. With 5 cards
	/// and 3 cues, cards 3 and 4 are hidden; with 7 cues, clones item5 and item6 are added. A list
	/// longer than `Items` needs `Items[0]` to exist.
	/// </summary>
	void SetContext(CueGoods[] cueList) {
		if (cueList == null) {
			return;
		}
		int count = cueList.Length;
		int max = Items.Count;

		CueShopItem item;
		GameObject obj;

		int i = 0;
		for (; i < count; i++) {
			if (max > i) {
				Items[i].SetContext(cueList[i]);
				Items[i].gameObject.SetActive(true);
			} else {
				// The clone copies `Items[0]`, which the first iteration has just activated, so it
				// starts active.
				obj = (GameObject)Instantiate(Items[0].gameObject);
				obj.name = "item" + i;
				obj.transform.parent = Container.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				
				item = obj.GetComponent<CueShopItem>();
				item.SetContext(cueList[i]);
				Items.Add(item);
			}
		}
		for (; max > i; i++) {
			Items[i].gameObject.SetActive(false);
		}
		
		Container.Reposition();
		// Repositions again after 0.5 s, called by method name, so the grid is laid out a second
		// time after the cards settle.
		Invoke("setReposition", 0.5f);
	}

	void setReposition() {
		Container.Reposition();
	}
	
	void clickCueDescDlg()
	{
		ShopCueDescDlg dlg = UIManager.Instance.CreateUI<ShopCueDescDlg>("Shop/ShopCueDescDlg", UIManager.Instance.UIContainer, true, UIManager.UILayer.LayerTips);
	}
}
