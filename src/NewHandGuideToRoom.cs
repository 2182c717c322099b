/*
 * Guides a new player to the online room button. On "new_hand_guide_to_room" it copies the scene
 * object "aBtnOnline" under this guide and parks it at its tween end position. It redirects the
 * copy's click to playOnlineGame, turns off its scale and drag behaviours, and shows a pulsing
 * hand beside it. Clicking the copy opens the chips room view and closes the guide.
 */
using UnityEngine;
using System.Collections;
using Elvevex.Events;

public class NewHandGuideToRoom : MonoBehaviour {


    private GameObject targetGo;
    private GameObject go;
    public UISprite hand;
    private Vector3 handOrgScale;


    void Start()
    {
        hand.gameObject.SetActive(false);
        // The original hand scale is captured before any tween runs. handTween uses it as the size
        // to return to.
        handOrgScale = hand.gameObject.transform.localScale;
        UIManager.RegistListener("new_hand_guide_to_room", onCopyBtn);
    }


    void OnDestroy()
    {
        UIManager.RemoveListener("new_hand_guide_to_room", onCopyBtn);
        StopCoroutine("handTween");
    }


    void onCopyBtn(IEventData<string> e)
    {
        targetGo = GameObject.Find("aBtnOnline");
        go = (GameObject)Object.Instantiate(targetGo);
        go.transform.parent = gameObject.transform;
        go.transform.localScale = Vector3.one;
        setTargetPosition();

        UIButtonMessage button = go.GetComponent<UIButtonMessage>();
        if (button != null)
        {
            // The copy's click now calls playOnlineGame on this guide, not whatever the original
            // button targeted.
            button.target = gameObject;
            button.functionName = "playOnlineGame";
        }

        UIButtonScale scale = go.GetComponent<UIButtonScale>();
        if (scale != null)
        {
            scale.enabled = false;
        }

        UIDragPanelContents dragP = go.GetComponent<UIDragPanelContents>();
        if (dragP != null)
        {
            dragP.enabled = false;
        }
    }


    private void setTargetPosition()
    {
        // Without a TweenPosition the copy keeps its position and the hand is placed from the zero
        // vector.
        Vector3 position = Vector3.zero;
        TweenPosition tweenPosition = go.GetComponent<TweenPosition>();
        if (tweenPosition != null)
        {
            if (tweenPosition.enabled)
            {
                tweenPosition.enabled = false;
            }

            // The tween is stopped and the copy is placed at the tween's end point, at z = -5.
            position = tweenPosition.to;
            position.z = -5f;
            go.transform.localPosition = position;
        }

        // localScale was set to one above, so the hand sits 0.5 units right of and 0.5 units below
        // the copy's position.
        position.x += go.transform.localScale.x * 0.5f;
        position.y -= go.transform.localScale.y * 0.5f;
        
        hand.transform.localPosition = position;
        hand.gameObject.SetActive(true);

        StartCoroutine(handTween());
    }


    /// <summary>
    /// Shrinks the hand to 80% over 0.5 s, grows it back over 0.5 s, then starts itself again,
    /// which gives an endless 1 s pulse.
    /// </summary>
    IEnumerator handTween()
    {
        Vector3 temp = handOrgScale;
        temp.x *= 0.8f;
        temp.y *= 0.8f;
        TweenScale.Begin(hand.gameObject, 0.5f, temp);
        yield return new WaitForSeconds(0.5f);
        
        TweenScale.Begin(hand.gameObject, 0.5f, handOrgScale);
        yield return new WaitForSeconds(0.5f);

        StartCoroutine(handTween());
    }

    void playOnlineGame()
    {
        SoundEffect.PlayBtnEffect();
        UIManager.Instance.CreateUI<HallBattleView>("hallBattle/chipsRoomView", transform.parent, true, UIManager.UILayer.LayerWindow, true);
        closeView();
    }

    private void closeView()
    {
        UIManager.Instance.RemovePop();
        UIManager.Instance.CloseAndDispose(gameObject, "newhand/newHandGuideToRoom");
    }
}
