/*
 * Fills the chip shop grid from the shared ChipConfig. If the config holds no entries yet, Start
 * listens for the pay asset bundle event and asks the server for the store list; otherwise it
 * fills the grid at once. setContext reuses the preset Items in order, clones Items[0] for any
 * extra chips, hides unused slots and lays the grid out twice, the second time half a second
 * later.
 */
using Elvevex.Events;
using UnityEngine;

public class ChipShopView : MonoBehaviour
{
    public UIGrid Container;
    public ChipShopItem[] Items;

    private AppController app;
    private LoaderManager loader;
    private void Start()
    {
        app = AppController.Instance;
        loader = LoaderManager.Instance;
        // Items[0] is also the clone template; it stays hidden until setContext gives it data, so
        // an empty config shows nothing.
        Items[0].gameObject.SetActive(false);
        if (app.XConfig.ChipConfig.GetCount() == 0)
        {
			LoaderManager.RegistListener("data/pay_{0}.assetbundle", onConfigHandler);
            loader.PhpCaller.CallStoreChip();
        }
        else
        {
            setContext();
        }
    }

	private void onConfigHandler(IEventData<string> e)
	{
		// The event carries a bool. True means the config arrived and can be shown; false shows a
		// tip that no goods are available.
		if((e as EventData<string, bool>).Data)
		{
			setContext();
		}
		else
		{
			UIManager.ShowSystemTips("没有商品可以提供购买！", UIManager.SystemTipType.ErrorType, 2);
		}
	}

    private void setContext()
    {
        StoreChipConfig storeChip = app.XConfig.ChipConfig;
        ChipData[] chips = storeChip.GetChips();
        int len = chips.Length;
        int list_count = Items.Length;
        for (int i = 0; i < len; i++)
        {
            if (list_count > i)
            {
                Items[i].SetContext(chips[i]);
                Items[i].gameObject.SetActive(true);
            }
            else
            {
                // Clones are parented to the grid but not stored in Items, so the hiding loop
                // below only ever touches the preset slots.
                GameObject chip = (GameObject)Instantiate(Items[0].gameObject);
                chip.name = "item" + i;
                chip.transform.parent = Container.transform;
                chip.transform.localPosition = Vector3.zero;
                chip.transform.localScale = Vector3.one;
                ChipShopItem box = chip.GetComponent<ChipShopItem>();
                box.SetContext(chips[i]);
            }
        }
        // len now counts the chips, and every slot from there to the end of Items is hidden. For
        // example, 2 chips and 4 Items hides Items[2] and Items[3].
        for (; len < list_count; len++)
        {
            Items[len].gameObject.SetActive(false);
        }
        Container.Reposition();
        Invoke("setReposition", 0.5f);
    }

    private void setReposition()
    {
        Container.Reposition();
    }

    private void OnDestroy()
    {
		LoaderManager.RemoveListener("data/pay_{0}.assetbundle", onConfigHandler);
    }
}
