/*
 * Shop window with two tabs, chips (1) and cues (2), that shows one child view at a time.
 * `current` starts at 0, so the first setBoxView call always goes through. The tab buttons, the
 * "shop tab to chip" broadcast from the shortfall dialogs, and show all lead to setBoxView. That
 * method keeps both buttons and both views in step with `current`.
 */
using UnityEngine;

public class ShopView : MonoBehaviour
{
    AppController app;
    LoaderManager loader;

    public SelectBox chipBtn;
    public SelectBox cueBtn;
	public ChipShopView chipShopView;
	public CueShopView  cueShopView;
	private int current;

	// Use this for initialization
	void Start () {
		app = AppController.Instance;
		loader = LoaderManager.Instance;
        UIManager.RegistListener("shop tab to chip",onChangeTab);
	}

    void OnDestroy()
    {
        UIManager.RemoveListener("shop tab to chip", onChangeTab);
    }

    void onChangeTab(Elvevex.Events.IEventData<string> e)
    {
        // Goes through the chip tab's click handler, so a request for the tab already open does
        // nothing.
        onClickChip(true);
    }

	void onClickChip(bool selected) {
		if (selected) {
			setBoxView(1);
		}
	}

	void onClickCue(bool selected) {
		if (selected) {
			setBoxView(2);
		}
	}
	void showSelectedView() {

		chipShopView.gameObject.SetActive(current == 1);
		cueShopView.gameObject.SetActive(current == 2);
	}

	public void setBoxView(int index) {
		// A repeat of the open tab is ignored, so no button sound plays and nothing is toggled.
		if (current == index) {
			return;
		}
        SoundEffect.PlayBtnEffect();

		current = index;

		chipBtn.Selected = current == 1;
		cueBtn.Selected = current == 2;
		showSelectedView();
	}
	// The older client's hall (HallManager) opens the shop on its chip tab.
	public void show(GlobalConfig globalConfig, PublishUISetting publishUISetting, SoundManager soundManager, CallWebServer callWebServer)
	{
		NGUITools.SetActive(gameObject, true);
		setBoxView(1);
	}

    void onClickBack()
    {
        SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(gameObject, "Shop/ShopView");
    }
}
