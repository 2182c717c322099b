/*
 * A lazily created singleton that opens UI prefabs through LoaderManager, parents them under the
 * UI container (the parent of the UI camera) and sets their depth by writing a UILayer value into
 * local z. It keeps a stack of resource paths as back-navigation history: CreateUI with isCache
 * and ShowUI push onto it, GetBack closes the top entry and re-shows the one below, and
 * CloseAndDispose and RemovePop pop it. The static helpers build tips and dialogs at fixed layers,
 * and some keep the last created view in a static or instance field so later calls can reuse or
 * close it. Listeners subscribe by string key to one shared EventMessage<string>.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elvevex.Events;
using System;

public class UIManager
{
    //login
    public const string UI_LoginView = "loginView/LoginView";
    /// <summary>
    /// Each UI_ constant is both the resource path handed to LoaderManager and the value stored on
    /// the navigation stack. A stack entry matches a screen only if the exact same string is used.
    /// </summary>
    public const string UI_SwitchAccount = "loginView/SwitchAccountView";
    public const string UI_LoginItemView = "loginView/LoginItemView";
    public const string UI_DelayLoading = "loading/LoadingDelayView";
    public const string UI_RoomDelayLoading = "loading/LoadingRoomView";

    //hall
    public const string UI_HallBaseView = "hallBase/HallBaseView";
    public const string UI_HallGameView = "hallGame/HallGameView";
    public const string UI_PlayerView = "playerInfo/PlayerView";
    public const string UI_AboutGameView = "gameAbout/AboutGameView";
    public const string UI_SignInView = "loginAward/SignInView";
    public const string UI_NoticeView = "notice/NoticeView";
    public const string UI_BankruptView = "bankrupt/BankruptView";

    //////通用弹框与提示/////////////////
    public const string UI_SystemTips = "systemDlg/SystemTips";//短时提示框
    public const string UI_SystemOffLineTips = "systemDlg/SystemOffLineTips";//长时间提示框
    public const string UI_ChallengeReceiveTips = "systemDlg/ChallengeReceiveTips";//挑战接收提示框
    public const string UI_ConfirmDlg = "systemDlg/ConfirmDlg";//通用确认对话框

    //shop_PaymentView

    public const string UI_ShopView = "Shop/ShopView";
    public const string UI_ShopViewBuyComfirm = "Shop/ShopBuyConfirmDlg";//确认购买
    public const string UI_ShopViewLackChip = "Shop/ShopBuyLackDlg";//兑换筹码
    public const string UI_ShopViewRepairLack = "Shop/ShopRepairLackDlg";//修理不足提示
    public const string UI_ShopViewCueDesc = "Shop/ShopCueDescDlg";//球杆描述
    public const string UI_ShopViewCueDestory = "shop/ShopCueDestroyDlg";//球杆毁灭界面
   

    public const string UI_TaskView = "task/TaskView";

    public const string UI_FriendView = "friend/FriendView";
    public const string UI_FriendDeleteComfirm = "friend/FriendDeleteConfirmDlg";
    public const string UI_FriendDeleteBlackComfirm = "friend/FriendDeleteBlackComfirmDlg";
    public const string UI_FriendAddBlackComfirm = "friend/FriendAddBlackConfirmDlg";

    public const string UI_LevelUp = "levelUp/LevelUpView";

    public const string UI_ChipList = "chipList/ChipListView";

    public const string UI_FirstPay = "firstPay/FirstPayView";
    public const string UI_UpdateDlg = "systemDlg/UpdateDlg";
    public const string UI_QuitGame = "QuitGame/QuitGameView";
    public const string UI_KICKUSERDlg = "systemDlg/KickUserDlg";

    public const string UI_Exchange = "exchange/ExchangeView";

    public const string UI_NewHand = "newhand/newHand";
    public const string UI_NewHandGuideToRoom = "newhand/newHandGuideToRoom";
    public const string UI_AnimationChip = "animation/AnimationChips";

    //standAlone
    public const string UI_StandAloneView = "standAlone/StandAloneView";
    public const string UI_StandAloneTipsView = "standAlone/StandAloneTips";
    public const string UI_StandAloneGroupView = "standAlone/StandAloneGroupView";

    public const string UI_StandAloneGroupItemView = "standAlone/StandAloneGroupItemView";

    //battle
    public const string UI_HallBattleView = "hallBattle/chipsRoomView";
    public const string UI_HALLBattleViewItem = "hallBattle/roomLevel";

    //match
    public const string UI_HallMatchView = "hallMatch/MatchRoomView";
    public const string UI_MatchGameView = "matchGame/MatchGameView";


    //challenge
    public const string UI_HallChallengeItem = "hallChallenge/challengeRoomLevel";
    public const string UI_HallChallengeView = "hallChallenge/challengeRoomView";
    public const string UI_HallChallengeWaitingDlg = "hallChallenge/challengeWaitingDlg";


    public const string UI_MatchPlayerInfoView = "matchGame/MatchUserInfoView"; //玩家射击选中后弹出的个人信息面板
    //排行榜
    public const string UI_PlayerRankView = "pointRank/PointRankView";//积分排行榜

    public const string UI_PaymentView = "paymentDlg/PaymentDlg";//支付处理





    /// <summary>
    /// The value is cast to int and used as the local z of the created object. Callers also
    /// subtract offsets: for example, LayerTips - 3 gives -33, which is not a declared member but
    /// is still a valid enum value.
    /// </summary>
    public enum UILayer
    {
        LayerBaseUI = 0,            //最底层UI
        LayerWindow = -10,          //窗口
        LayerDialog = -20,          //对话框
        LayerTips = -30             //提示
    }

    public enum SystemTipType
    {
        CommonType = 0,//通用提示框
        ErrorType = 1//错误提示框
    }


    /// <summary>
    /// Navigation history of resource paths. The constructor seeds it with the hall game view, and
    /// RemovePop and GetBack never leave it empty, so Peek in GetCurrentNav has a value to return.
    /// </summary>
    private Stack<string> _arrayUI;
    /// <summary>
    /// Runs the opening animation on views made by CreateUI when isAnimation is true.
    /// </summary>
    private UIAnimation _animation;
    /// <summary>
    /// String-keyed event bus exposed through Message and the static RegistListener/RemoveListener
    /// pair.
    /// </summary>
    private EventMessage<string> _message;
    private static UIManager _instance;
    /// <summary>
    /// Null until UIContainer is first read or assigned; after that it is cached.
    /// </summary>
    private Transform _container;

    /// <summary>
    /// Holds only the most recently created short tip, because every ShowSystemTips call replaces
    /// it.
    /// </summary>
    private static SystemTips _systemTips;
    /// <summary>
    /// Unlike the two static tip fields, this one is per instance; it is created once and reused by
    /// later show calls.
    /// </summary>
    private SystemOffLineTips offLineTips;
    /// <summary>
    /// Once set, later challenges are passed to this existing view instead of creating a new one.
    /// </summary>
    private static ChallengeReceiveTips _challengeTips;

    /// <summary>
    /// The constructor is private, so Instance is the only way to get a UIManager.
    /// </summary>
    UIManager()
    {
        _arrayUI = new Stack<string>();
        _arrayUI.Push(UI_HallGameView);
        _animation = new UIAnimation();
        _message = new EventMessage<string>();
    }

    public EventMessage<string> Message
    {
        get { return _message; }
    }

    #region Properity
    /// <summary>
    /// On first read this requires CCamera to find a camera; if it returns null, reading its
    /// transform throws a NullReferenceException.
    /// </summary>
    public Transform UIContainer
    {
        get
        {
            if (_container == null)
            {
                _container = CCamera.transform.parent;
            }
            return _container;
        }
        set { _container = value; }
    }

    /// <summary>
    /// Not cached: every read asks UICamera.currentCamera first and falls back to a lookup by scene
    /// path. It returns null if both fail.
    /// </summary>
    public Camera CCamera
    {
        get
        {
            Camera cCamera = UICamera.currentCamera;
            if (cCamera == null)//场景中还不存在UICamera，就从root里查找
            {
                GameObject obj = GameObject.Find("/UILayer/Camera");
                if (obj != null)
                {
                    cCamera = obj.GetComponent<Camera>();
                }
            }
            return cCamera;
        }
    }
    #endregion

    #region 创建和显示界面
    /// <summary>
    /// Loads and places the prefab, activates it and returns its T component. The method returns
    /// null if loading fails or the object has no T component. With isCache set, the path is pushed
    /// only when it is not already on top, so opening the same screen twice in a row adds one
    /// entry. The component is cast to IAnimation for the animation; that cast gives null when T
    /// does not implement it.
    /// </summary>
    public T CreateUI<T>(string target, Transform parent, bool isCache, UILayer layer = UILayer.LayerWindow, bool isAnimation = true) where T : MonoBehaviour
    {
        GameObject go = LoaderManager.Instance.GetResourse<UnityEngine.Object>(target, true) as GameObject;
        if (go != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(0, 0, (int)layer);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            if (isCache && GetCurrentNav() != target)
            {
                _arrayUI.Push(target);
            }
            T reComponent = go.GetComponent<T>();
            if (isAnimation)
            {
                _animation.Start(go, reComponent as IAnimation);
            }
            return reComponent;
        }
        return null;
    }

    /// <summary>
    /// Unlike CreateUI, this loads with false as the second argument, leaves the object's active
    /// state as loaded, never touches the navigation stack and runs no animation. It renames the
    /// object only when a non-empty name is given.
    /// </summary>
    public T CreateView<T>(string target, Transform parent, UILayer layer = UILayer.LayerWindow, string name = "") where T : MonoBehaviour
    {
        GameObject go = LoaderManager.Instance.GetResourse<UnityEngine.Object>(target, false) as GameObject;
        if (go != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(0, 0, (int)layer);
            go.transform.localScale = Vector3.one;
            if (!string.IsNullOrEmpty(name))
                go.name = name;
            T reComponent = go.GetComponent<T>();
            return reComponent;
        }
        return null;
    }

    #endregion

    #region 窗口控制
    /// <summary>
    /// The object is looked up through LoaderManager.Instance.Resourse rather than loaded. The path
    /// is pushed only when the object is found, which GetBack relies on to drop a screen that
    /// cannot be shown.
    /// </summary>
    public void ShowUI(string target)
    {
        GameObject go = LoaderManager.Instance.Resourse.GetResourse<GameObject>(target);
        if (go != null)
        {
            go.SetActive(true);
            _arrayUI.Push(target);
        }
    }

    /// <summary>
    /// Only deactivates the object and leaves the navigation stack unchanged.
    /// </summary>
    public void CloseUI(string target)
    {
        GameObject go = LoaderManager.Instance.Resourse.GetResourse<GameObject>(target);
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    public void CloseAndDispose(string target)
    {
        GameObject go = LoaderManager.Instance.Resourse.GetResourse<GameObject>(target);
        if (go != null)
        {
            CloseAndDispose(go, target);
        }
    }

    /// <summary>
    /// RemovePop pops whatever is on top, not the entry for target, so the history stays in step
    /// only when target is the current screen. The resource entry is removed after the object is
    /// destroyed.
    /// </summary>
    public void CloseAndDispose(GameObject go, string target)
    {
        GameObject.Destroy(go);
        Instance.RemovePop();
        LoaderManager.Instance.Resourse.RemoveResourse(target);
    }

    public bool GetBack()
    {
        // This needs at least two entries. The screen below is popped and then pushed back by
        // ShowUI, leaving it on top. If it fails to load, it drops off the stack, unless it is the
        // hall floor, which is put back.
        if (_arrayUI.Count > 1)
        {
            // Example: with [HallGame, Shop, Task] (Task on top), Task is closed, Shop is popped
            // and pushed again by ShowUI, leaving [HallGame, Shop].
            CloseUI(_arrayUI.Pop());
            ShowUI(_arrayUI.Pop());
            if (_arrayUI.Count == 0)
                _arrayUI.Push(UI_HallGameView);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Never pops the last entry, which keeps GetCurrentNav valid.
    /// </summary>
    public void RemovePop()
    {
        if (_arrayUI.Count > 1)
        {
            _arrayUI.Pop();
        }
    }

    //获取当前打开的界面 
    public string GetCurrentNav()
    {
        return _arrayUI.Peek();
    }
    #endregion

    #region 单例
    /// <summary>
    /// Created on first access.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIManager();
            }
            return _instance;
        }
    }
    #endregion

    #region 事件系统
    /// <summary>
    /// Static shortcut so callers can subscribe without reaching through Instance.Message.
    /// </summary>
    public static void RegistListener(string eventKey, EventMessage<string>.MessageHandler handler)
    {
        Instance._message.AddListener(eventKey, handler);
    }

    public static void RemoveListener(string eventKey, EventMessage<string>.MessageHandler handler)
    {
        Instance._message.RemoveListener(eventKey, handler);
    }
    #endregion

    #region 创建提示界面

    /// <summary>
    /// 短时提示框
    /// </summary>
    /// <param name="message">提示内容</param>
    /// <param name="tipsType">0普通提示，1错误提示</param>
    /// <param name="stayTime">停留时间</param>
    public static void ShowSystemTips(string message, SystemTipType tipsType = SystemTipType.CommonType, float stayTime = 2f)
    {
        // Not cached on the stack and not animated, at layer -33. Each call creates a new tip, so
        // CloseSystemTips reaches only the latest one.
        _systemTips = Instance.CreateUI<SystemTips>(UI_SystemTips, Instance.UIContainer,
            false, UILayer.LayerTips - 3, false);
        _systemTips.SetContext(message, tipsType, stayTime);
    }

    public static void CloseSystemTips()
    {
        if (_systemTips != null)
        {
            _systemTips.ReceiveClose();
        }
    }

    /// <summary>
    /// show=true creates the view only when none is held (layer -35) and then refreshes its
    /// content. show=false closes the held view but keeps the reference for reuse.
    /// </summary>
    public  void ShowSystemOffLineTips(bool show, string message = "", SystemTipType tipsType = SystemTipType.CommonType,
        float stayTime = 2f,string btnStr="",SystemOffLineTips.MessageHandler handle=null)
    {


        if (show)
        {
            if (offLineTips == null)
            {
                offLineTips = Instance.CreateUI<SystemOffLineTips>(UI_SystemOffLineTips, Instance.UIContainer,
          false, UILayer.LayerTips - 5, false);
            }
            offLineTips.SetContext(message, tipsType, stayTime,btnStr,handle);
        }
        else
        {
            if (offLineTips != null)
            {
                offLineTips.onClose();
            }
        }
        
        }

    /// <summary>
    /// 显示挑战框
    /// </summary>
    public static void ShowChallengeTips(data.HallChallengeResultData cdata)
    {
        // The first call creates the view and sets its data. Later calls send the new data to the
        // existing view through sendRequest with the arguments shown.
        if (_challengeTips == null)
        {
            _challengeTips = Instance.CreateUI<ChallengeReceiveTips>(UI_ChallengeReceiveTips, Instance.UIContainer, false, UILayer.LayerTips, false);
            _challengeTips.SetContext( cdata);
        }
        else
        {
            _challengeTips.sendRequest(cdata,false,768);
        }
       
    }

    /// <summary>
    /// 挑战框关闭
    /// </summary>
    public static void CloseChallengeTips()
    {
        if (_challengeTips != null)
        {
            _challengeTips.ReceiveClose();
        }
    }


    /// <summary>
    /// 检查是否提示升级
    /// </summary>
    public static void CheckLevelUpChange()
    {
        // Player.CheckLevelChange decides whether a level change is pending and fills in the text,
        // the exchange text and the game place. replace becomes 1 only in a private room. A
        // level-up view with sound is always shown in that case, and an exchange view is added on
        // top when the exchange text is not empty.
        AppController controller = AppController.Instance;
        string changeStr;
        string exchangeStr;
        GamePlace gp;
        if (controller.Player.CheckLevelChange(out changeStr,out exchangeStr,out gp))
        {
            int replace = 0;
            if (gp==GamePlace.eGP_PrivateRoom)
                replace = 1;
            LevelUpView view = (LevelUpView)Instance.CreateUI<LevelUpView>( UI_LevelUp,
              Instance.UIContainer,
              false, UILayer.LayerDialog, true);
            view.SetContext(changeStr,true,replace);
            SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndLevelUpEffect);
            if (exchangeStr != "")
            {
                ExchangeView eview = Instance.CreateUI<ExchangeView>(UI_Exchange, Instance.UIContainer,
               false, UILayer.LayerDialog, true);
                eview.SetContext(exchangeStr);
            }
        }
    }

    /// <summary>
    /// 创建通用确认对话框
    /// </summary>
    public static void ShowConfirmDlg(string message, string submitLabel, string cancelLabel, string spriteName, ConfirmDlg.SubmitEvent submit = null,
        ConfirmDlg.CancelEvent cancel = null, ConfirmDlg.CloseEvent close = null,
        ConfirmDlg.BUTTON_MODEL model = ConfirmDlg.BUTTON_MODEL.BOTH, ConfirmDlg.SIZE size = ConfirmDlg.SIZE.BIG, ConfirmDlg.KIND kind = ConfirmDlg.KIND.NO_PIC, Hashtable args = null)
    {
        // Cached, so the dialog's path goes on the navigation stack, unlike the tips above.
        ConfirmDlg dlg = Instance.CreateUI<ConfirmDlg>(UI_ConfirmDlg, Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
        dlg.SetContext(message, submitLabel, cancelLabel, spriteName, submit, cancel, close, model, size, kind,args);
    }

    /// <summary>
    /// 退出游戏确认界面
    /// </summary>
    public static void ShowQuitDlg()
    {
        // Layer -28 puts it at the same depth as the payment view; it is cached on the stack.
        QuitGameView quitView = Instance.CreateUI<QuitGameView>(UI_QuitGame, Instance.UIContainer,
            true, UILayer.LayerDialog - 8, true);
        quitView.SetContext();
    }
    /// <summary>
    /// 动画筹码界面
    /// </summary>
    public static void ShowAnimationChip()
    {
        AnimationChip animationChip = Instance.CreateUI<AnimationChip>(UI_AnimationChip, Instance.UIContainer, false, UIManager.UILayer.LayerTips, false);

    }

    /// <summary>
    /// 有新版本更新界面
    /// </summary>
    public static void ShowUpdateDlg()
    {
        Instance.CreateUI<UpdateDlg>(UI_UpdateDlg, Instance.UIContainer, false, UIManager.UILayer.LayerTips, true);
    }

    /// <summary>
    /// 在线被顶掉时显示界面
    /// </summary>
    public static void ShowKickUserDlg()
    {
        // Cached on the navigation stack, at the tips layer.
        Instance.CreateUI<KickUserDlg>(UI_KICKUSERDlg, Instance.UIContainer, true, UIManager.UILayer.LayerTips, true);
    }
    /// <summary>
    /// 房间加载界面
    /// </summary>
    public static void ShowRoomDelayLoading(float time,LoadingRoomView.CancelEvent cancel=null)
    {
        // Layer -25, cached on the stack and not animated. The time and cancel callback go
        // straight to the view.
        LoadingRoomView view = Instance.CreateUI<LoadingRoomView>(UI_RoomDelayLoading, Instance.UIContainer, true, UILayer.LayerDialog - 5, false);
        view.show(time,cancel);
    }

    /// <summary>
    /// shop界面
    /// </summary>
    public static void ShopPaymentView()
    {
        UIManager ui = UIManager.Instance;
        AppController controller = AppController.Instance;

        // While first-pay awards remain, the first-pay view is shown instead of the shop. Only the
        // shop path is cached on the navigation stack.
        if (controller.XData.mFirstPay.HasPayAwards==true)
        {
            ui.CreateUI<FirstPayView>(UI_FirstPay, ui.UIContainer, false, UIManager.UILayer.LayerDialog, true);
        }
        else
        {
            ShopView shop = ui.CreateUI<ShopView>(UI_ShopView, ui.UIContainer, true, UIManager.UILayer.LayerDialog, true);
            shop.setBoxView(1);
        }
    }

    /// <summary>
    /// 创建支付界面
    /// </summary>
    public static  void CreatePaymentView(IProductData data)
    {
        // LayerDialog - 8 gives -28. The view is not cached, so GetBack does not return to it.
        UILayer layer = UILayer.LayerDialog - 8;
        PaymentView paymentView = Instance.CreateUI<PaymentView>(UI_PaymentView, Instance.UIContainer
            , false, layer, true);
        paymentView.SetContext(data);
    }
    #endregion
}
