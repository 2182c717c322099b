/*
 * Player profile dialog. Show fills the labels from the player it is given. ShowAndCall does the
 * same, then stores the player and a callback and flags a fetch. The fetch waits until
 * OnAnimationEnded, which registers for the getUserInfo reply and requests the player by Mid.
 * onGetUserInfo unregisters, redraws with the fetched data and passes it to the callback.
 */
using UnityEngine;
using data;
using Elvevex;
using Elvevex.Events;

public class MatchUserInfoView : MonoBehaviour, IAnimation
{
    public UIPhoto frame;
    public UISprite SprSex;
    public UILabel LbName;
    public UILabel LbLevel;
    public UILabel LbTitle;
    public UILabel LbTotalMoney;
    public UILabel LbTakePartIn;
    public UILabel LbAward;
    public UILabel LbRate;
    public UILabel LbID;

    private PlayerData _player;
    private System.Action<PlayerData> _func;
    /// <summary>
    /// True only between ShowAndCall and the reply, or destruction. It stops a plain Show from
    /// triggering a fetch.
    /// </summary>
    private bool _needCall;


    private void Start()
    {
    }

    private void OnDestroy()
    {
        // Removing the listener here means a reply that arrives after the dialog is gone is not
        // delivered to it.
        LoaderManager.RemoveListener("?m=member&p=gateway&cmd=getUserInfo", onGetUserInfo);
        _needCall = false;
        _func = null;
    }

    public void OnAnimationStart()
    {
    }

    public void OnAnimationEnded()
    {
        if (_needCall)
        {
            LoaderManager.RegistListener("?m=member&p=gateway&cmd=getUserInfo", onGetUserInfo);
            LoaderManager.Instance.PhpCaller.GetUserInfoByMid(_player.Mid);
        }
    }

    private void onGetUserInfo(IEventData<string> data)
    {
        LoaderManager.RemoveListener("?m=member&p=gateway&cmd=getUserInfo", onGetUserInfo);
        _needCall = false;

        EventData<string, PlayerData> _resultData = (EventData<string, PlayerData>)data;
        // A null result leaves the first display in place and does not call the callback.
        if (_resultData.Data != null)
        {
            Show(_resultData.Data);
            _func(_resultData.Data);
        }
    }

    public void Show(PlayerData player)
    {
        LbName.text = player.Name;
        LevelData levelData = AppController.Instance.XConfig.LevelSets.GetLevelByExp(player.Exp);
        LbLevel.text = "LV." + levelData.Level;
        LbTitle.text = AppController.Instance.XConfig.LevelSets.GetTitleByExpAndPoint(player.Exp, player.Point);
        LbTotalMoney.text = player.Money.ToString();
        LbTakePartIn.text = player.matchTotalTime.ToString();
        LbAward.text = player.matchWinTime.ToString();
        LbRate.text = player.Point.ToString();
        LbID.text = string.Format("(游戏ID:{0})", player.Mid);

        frame.SetPlayer(player);

        // Sex 1 shows the male icon. Any other value shows the female icon.
        SprSex.spriteName = player.Sex == 1 ? "icon_male" : "icon_female";
        SprSex.MakePixelPerfect();

        NGUITools.SetActive(gameObject, true);
    }

    public void ShowAndCall(PlayerData player, System.Action<PlayerData> fun)
    {
        _player = player;
        Show(_player);
        _func = fun;
        _needCall = true;
    }

    private void closeView()
    {
        SoundEffect.PlayBtnEffect();
        UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "matchGame/MatchUserInfoView");
    }
}
