/*
 * Lists the challenge rooms for one rival as cards that fly in one by one. The cards are built in
 * Awake. The caller supplies the rival check data through SetContexts, and the view keeps it and
 * applies it again after the fly-in. When a card broadcasts "close parent view", the view closes
 * itself and opens the waiting dialog with the same check data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Net;
using Elvevex.Events;
using data;

public class HallChallengeView : MonoBehaviour
{

    public GameObject levelGroupGO;
    private HallChallengeItem[] Items;
    private UIDraggablePanel dragPanel;
    private UIGrid grid;

    public AnimationOrder ruleBar;
    private AppController app;
    private int indexOfTween = 0;
    private int fitIndex;
    private data.HallChallengeCheckData _checkData;
    private void Awake()
    {
        app = AppController.Instance;
        dragPanel = levelGroupGO.GetComponent<UIDraggablePanel>();
        grid = levelGroupGO.GetComponent<UIGrid>();
        // getFitIndex always returns 0, so every card flies in and no scroll runs.
        fitIndex = getFitIndex();
        createItems();
    }
    // Use this for initialization
    void Start()
    {
        SoundEffect.PlayHallNoise(true);
        UIManager.RegistListener("close parent view", onCloseView);
    }

    void OnDestroy()
    {
        UIManager.RemoveListener("close parent view", onCloseView);
    }

    /// <summary>
    /// Registered in Start and removed in OnDestroy. The dialog goes into the UI container on the
    /// tips layer and gets the stored check data, so it can show the rival's name.
    /// </summary>
    void onCloseView(IEventData<string> e)
    {
        closeView();
        HallChallengeWaitingDlg go = UIManager.Instance.CreateUI<HallChallengeWaitingDlg>("hallChallenge/challengeWaitingDlg",
               UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerTips, true);
        go.SetContext(_checkData);
    }

    public void SetContexts(data.HallChallengeCheckData checkData)
    {
        _checkData = checkData;
        List<GamePlace> MoneyPlaces = app.XData.PlaceData.ChallengePlaces;
        int placeCount = MoneyPlaces.Count;
        int itemCount = Items.Length;

        // Fills min(places, cards) entries, and every card gets the same check data.
        for (int i = 0; i < placeCount; i++)
        {
            if (i < itemCount)
            {
                Items[i].SetContext(MoneyPlaces[i], _checkData);
            }
        }
    }

    void setDragPanel(float v)
    {
        dragPanel.SetDragAmount(v, 0, false);
    }

    void onClickRule()
    {
        ruleBar.Show();
    }

    void closeView()
    {
        SoundEffect.PlayBtnEffect();
        if (SoundEffect.Instance != null)
        {
            SoundEffect.PlayHallMusic();
        }
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(this.gameObject, "hallChallenge/challengeRoomView");
        iTween.Stop(this.gameObject);
    }
    private void createItems()
    {
        // The drag panel and grid stay off until the last card has tweened; the cards start at x
        // 2000.
        dragPanel.enabled = false;
        grid.enabled = false;
        indexOfTween = 0;
        int values = app.XData.PlaceData.ChallengePlaces.Count;
        Items = new HallChallengeItem[values];
        for (int i = 0; i < values; ++i)
        {
            HallChallengeItem go = UIManager.Instance.CreateView<HallChallengeItem>("hallChallenge/challengeRoomLevel",
            levelGroupGO.transform, UIManager.UILayer.LayerBaseUI, "roomLevel_" + i);
            go.transform.localPosition = new Vector3(2000f, 0f, 0f);
            Items[i] = go;
        }
        StartCoroutine(onTweenItems());
    }

    private IEnumerator onTweenItems()
    {
        // With fitIndex 0 the end test is indexOfTween >= card count. For example, 4 cards tween
        // to x 0, 396, 792 and 1188, 0.1 s apart. Then the grid and panel are turned back on and
        // the check data is applied again.
        if (indexOfTween >= Items.Length - (fitIndex > 2 ? 3 : 0))
        {
            dragPanel.enabled = true;
            grid.enabled = true;
            SetContexts(_checkData);
            if (fitIndex >= 3)
            {
                iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", fitIndex >= 2 ? 1 : 0, "time", 0.2f, "onupdate", "setDragPanel"));
            }
        }
        else
        {
            TweenPosition.Begin(Items[indexOfTween].gameObject, 0.3f, new Vector3(396 * indexOfTween, 0, 0));
            yield return new WaitForSeconds(0.1f);
            indexOfTween++;
            StartCoroutine(onTweenItems());
        }
    }

    private int getFitIndex()
    {
        return 0;
    }

}
