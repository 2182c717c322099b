// What some prefabs of the Unity build hold beyond what the engine stand-in makes up from a
// script's fields: lists of objects, objects a view finds by name, and the buttons' messages.
// Resources/prefabs.txt names these scripts for their paths (after the view's own scripts); each
// builds its part when the loaded copy wakes (a prefab asset never wakes) and then stays behind
// doing nothing.
using UnityEngine;

namespace Player
{
    // room/BallControl: the 16 balls of a table, BallControl.ballList indexed by ball number, the
    // cue ball first, and the cue ball's hand (WhiteBallView, wired by GameControl).
    public class BallControlPrefab : MonoBehaviour
    {
        protected virtual int Count { get { return 16; } }

        void Awake()
        {
            if (GetComponent<BallControl>() != null) return;
            BallControl control = gameObject.AddComponent<BallControl>();
            control.ballList = new BallView[Count];
            for (int i = 0; i < Count; i++)
            {
                GameObject ball = new GameObject("ball" + i);
                ball.transform.parent = transform;
                GameObject mark = new GameObject("shootMark");
                mark.transform.parent = ball.transform;
                mark.SetActive(false);
                control.ballList[i] = ball.AddComponent<BallView>();
                control.ballList[i].shootMark = mark;
            }
            control.cueBallClass = control.ballList[0];
            control.eightBallClass = control.ballList[8];
            GameObject hand = new GameObject("whiteBallView");
            hand.transform.parent = transform;
            control.whiteBallView = hand.AddComponent<WhiteBallView>();
        }
    }

    // room/BallStandAloneControl: the 31 balls of a challenge level's table.
    public class BallStandAloneControlPrefab : BallControlPrefab
    {
        protected override int Count { get { return 31; } }
    }

    // room/RoomPublicPanel: the controls every room view finds by name (RoomPublicView.initFace):
    // the side panels, the fine-turn wheel, the spin aim, the power slider, the cue power label
    // and the beginner's hints.
    public class RoomPublicPanelPrefab : MonoBehaviour
    {
        void Awake()
        {
            if (GetComponent<UIPanel>() != null) return;
            gameObject.AddComponent<UIPanel>();
            Transform left = Child("find_leftPanelItem", transform).transform;
            Transform right = Child("find_rightPanelItem", transform).transform;
            Child("find_ButtonMenu", left);
            Child("find_myGoods", left);
            // The wheel turns the cue; its touch area is the collider RoomPublicView hits by name.
            Transform wheel = Child("smallAdjust", left, typeof(BoxCollider)).transform;
            Child("find_smallAdjustScroll", wheel);
            Transform aim = Child("find_aimPanel", right, typeof(BoxCollider)).transform;
            Child("find_RoAimPoint", aim);
            Transform bigAim = Child("find_BigRoAim", transform).transform;
            Child("find_BigRoAimPoint", bigAim);
            Child("find_BigRoAimUp", bigAim);
            Child("guide_targetBigRoAimPoint", bigAim);
            GameObject slider = Child("find_Slider", right, typeof(UISlider), typeof(BoxCollider));
            slider.GetComponent<UISlider>().rawValue = 0f;
            Child("find_Slider_Value", slider.transform, typeof(UILabel));
            Child("find_maxpow", right, typeof(UILabel));
            GameObject.CreateWith("find_hintGroup", transform, typeof(NewHandHint));
        }

        internal static GameObject Child(string name, Transform parent, params System.Type[] types)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            foreach (System.Type type in types) go.AddComponent(type);
            return go;
        }

        // A button: a click on it sends function to target.
        internal static void Button(GameObject go, GameObject target, string function)
        {
            UIButtonMessage message = go.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
        }
    }

    // room/TableControl: the cue is a sprite.
    public class TableControlParts : MonoBehaviour
    {
        void Awake()
        {
            GameObject cue = GetComponent<TableControl>().billiardCue.M_boll_gan;
            if (cue.GetComponent<UISprite>() == null) cue.AddComponent<UISprite>();
        }
    }

    // room/RoomTipsView: the banner's animation, played each time the banner shows; its clip
    // calls animationEnd by its event at the end.
    public class RoomTipsViewParts : MonoBehaviour
    {
        void OnEnable()
        {
            Invoke("clipEnd", 2f);
        }

        void OnDisable()
        {
            CancelInvoke("clipEnd");
        }

        void clipEnd()
        {
            gameObject.SendMessage("animationEnd");
        }
    }

    // room/RoomSingleView (practice): undo and again.
    public class RoomSingleViewParts : MonoBehaviour
    {
        void Awake()
        {
            RoomSingleView view = GetComponent<RoomSingleView>();
            RoomPublicPanelPrefab.Button(view.singleLastStepGO, gameObject, "onEventSingleLastStep");
            RoomPublicPanelPrefab.Button(view.singleAgainGO, gameObject, "onEventSingleAgain");
        }
    }

    // room/RoomStandAloneView (a challenge level): the goal panel's button and its close button,
    // and again.
    public class RoomStandAloneViewParts : MonoBehaviour
    {
        void Awake()
        {
            RoomStandAloneView view = GetComponent<RoomStandAloneView>();
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("targetButton", transform), gameObject, "onTargetButton");
            RoomPublicPanelPrefab.Button(view.button, gameObject, "onTargetButton");
            RoomPublicPanelPrefab.Button(view.resetButton, gameObject, "onAgainButton");
        }
    }

    // room/RoomStandAloneTargetView: the level's goal before play, with begin and back.
    public class RoomStandAloneTargetViewParts : MonoBehaviour
    {
        void Awake()
        {
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("beginButton", transform), gameObject, "onBeginLevel");
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("backButton", transform), gameObject, "onBackHall");
        }
    }

    // room/RoomStandAloneOverView: the result, three star places (an empty star under two half
    // stars) with their glows, and the buttons for a lost and a won level.
    public class RoomStandAloneOverViewParts : MonoBehaviour
    {
        void Awake()
        {
            RoomStandAloneOverView view = GetComponent<RoomStandAloneOverView>();
            for (int i = 0; i < view.starGOs.Length; i++)
            {
                view.starGOs[i] = RoomPublicPanelPrefab.Child("star" + (i + 1), view.centerSpr.transform);
                RoomPublicPanelPrefab.Child("emptyStar", view.starGOs[i].transform, typeof(UISprite));
                view.stars[2 * i] = RoomPublicPanelPrefab.Child("half" + (2 * i + 1), view.starGOs[i].transform, typeof(UISprite)).GetComponent<UISprite>();
                view.stars[2 * i + 1] = RoomPublicPanelPrefab.Child("half" + (2 * i + 2), view.starGOs[i].transform, typeof(UISprite)).GetComponent<UISprite>();
                view.starlight[i] = RoomPublicPanelPrefab.Child("starlight" + (i + 1), view.centerSpr.transform);
            }
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("failButton", view.failItem.transform), gameObject, "onClickFailButton");
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("nextButton", view.successItem.transform), gameObject, "onClickSuccNextButton");
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("againButton", view.successItem.transform), gameObject, "onClickSuccAgainButton");
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("backButton", transform), gameObject, "onBack");
        }
    }

    // standAlone/StandAloneView: the four group cards, each entered by a click on it, and the
    // practice button.
    public class StandAloneViewParts : MonoBehaviour
    {
        void Awake()
        {
            StandAloneView view = GetComponent<StandAloneView>();
            RoomPublicPanelPrefab.Button(RoomPublicPanelPrefab.Child("aloneButton", transform), gameObject, "onAloneButton");
            view.standAloneGViewDict = new StandAloneGView[4];
            for (int i = 0; i < view.standAloneGViewDict.Length; i++)
            {
                GameObject card = GameObject.CreateWith("group" + (i + 1), view.content.transform, typeof(StandAloneGView));
                RoomPublicPanelPrefab.Button(card, card, "onStandAloneEnter");
                view.standAloneGViewDict[i] = card.GetComponent<StandAloneGView>();
            }
        }
    }

    // standAlone/StandAloneGroupItemView: a group's ten levels, six star places each, a level
    // entered by a click on it.
    public class StandAloneGroupItemViewParts : MonoBehaviour
    {
        void Awake()
        {
            StandAloneGItemView view = GetComponent<StandAloneGItemView>();
            for (int i = 0; i < view.starItem.Length; i++)
            {
                GameObject level = GameObject.CreateWith("level" + (i + 1), transform, typeof(StandAloneStarItem));
                StandAloneStarItem item = level.GetComponent<StandAloneStarItem>();
                for (int j = 0; j < item.starItems.Length; j++)
                {
                    item.starItems[j] = RoomPublicPanelPrefab.Child("star" + (j + 1), item.starItem.transform, typeof(UISprite));
                }
                RoomPublicPanelPrefab.Button(level, level, "onClickSAGItem");
                view.starItem[i] = item;
            }
        }
    }
}
