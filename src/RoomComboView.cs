/*
 * Shows a combo count as a popup that plays an animation and then removes itself. show splits the
 * count into tens and units digit sprites and starts a chain of NGUI tweens. In that chain each
 * step names the next through callWhenFinished, with this object as eventReceiver: the background
 * and label slide in, the label moves back, and the digits pop in and settle. Two seconds after
 * the units digit settles, animationEnd broadcasts a reminder event and destroys the object, so an
 * instance shows one combo.
 */
using System;
using UnityEngine;

/// <summary>
/// 连杆显示
/// </summary>
public class RoomComboView : MonoBehaviour
{


    public UISprite BigDecateSpr;
    public UISprite BigUnitSpr;
    public UISprite comboSpr;
    public UISprite bgSpr;
    //当前本地的连杆数量
    private int combo;
    /// <summary>
    /// Natural scales of the digit sprites, taken in showNumAni after MakePixelPerfect so the
    /// settle tweens can return to them.
    /// </summary>
    private Vector3 deScale;
    private Vector3 unitScale;


    void Awake()
    {
        // The popup stays hidden until show activates it.
        NGUITools.SetActive(gameObject, false);
    }


    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// 显示连杆
    /// </summary>
    /// <param name="combo">连杆数</param>
    public void show(int combo)
    {
        this.combo = combo;
        NGUITools.SetActive(gameObject, true);

        // For example a combo of 23 gives decate 2 and unit 3, which become sprites Num_Yellow_2
        // and Num_Yellow_3; below 10 the tens digit is hidden.
        int decate = combo / 10;
        int unit = combo % 10;

        if (decate > 0)
        {
            BigDecateSpr.spriteName = "Num_Yellow_" + decate;
            BigDecateSpr.MakePixelPerfect();
            NGUITools.SetActive(BigDecateSpr.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(BigDecateSpr.gameObject, false);
        }

        BigUnitSpr.spriteName = "Num_Yellow_" + unit;
        BigUnitSpr.MakePixelPerfect();
        NGUITools.SetActive(BigUnitSpr.gameObject, true);



        // showAni hides the digits activated above, and they reappear only in showNumAni at the
        // end of the background animation.
        showAni();

        dealWithSound(combo);

    }

    /// <summary>
    /// 游戏结束时清理
    /// </summary>
    public void gameDestroy()
    {
        BigDecateSpr = null;
        BigUnitSpr = null;
    }
    #region 动画展示
    private void showAni()
    {

        NGUITools.SetActive(bgSpr.gameObject, false);
        NGUITools.SetActive(comboSpr.gameObject, false);

        NGUITools.SetActive(BigDecateSpr.gameObject, false);
        NGUITools.SetActive(BigUnitSpr.gameObject, false);

        showBgAni();



    }
    /// <summary>
    /// 背景动画展示
    /// </summary>
    private void showBgAni()
    {
        NGUITools.SetActive(bgSpr.gameObject, true);
        NGUITools.SetActive(comboSpr.gameObject, true);

        // Alpha and position are reset before each tween, so the background fades in while sliding
        // from x = -500 to 0 over 0.1 s.
        bgSpr.alpha = 0;
        TweenAlpha.Begin(bgSpr.gameObject, 0.1f, 1);
        bgSpr.transform.localPosition = new Vector3(-500, -13, 0);
        TweenPosition.Begin(bgSpr.gameObject, 0.1f, new Vector3(0, -13, 0));


        comboSpr.alpha = 0;
        TweenAlpha.Begin(comboSpr.gameObject, 0.1f, 1);
        comboSpr.transform.localPosition = new Vector3(500, -19.72364f, 0);
        TweenPosition tweenpos = TweenPosition.Begin(comboSpr.gameObject, 0.1f, new Vector3(-63.75421f, -19.72364f, 0));
        tweenpos.method = UITweener.Method.EaseOut;
        // NGUI calls showBackCombo by name on this object when the slide ends, continuing the
        // chain.
        tweenpos.eventReceiver = gameObject;
        tweenpos.callWhenFinished = "showBackCombo";


    }


    private void showBackCombo()
    {
        // The label first eases in to x = -63.75 and then moves to x = +63.75 in 0.05 s before the
        // digits appear.
        TweenPosition tweenpos = TweenPosition.Begin(comboSpr.gameObject, 0.05f, new Vector3(63.75421f, -19.72364f, 0));
        tweenpos.method = UITweener.Method.EaseIn;

        tweenpos.eventReceiver = gameObject;
        tweenpos.callWhenFinished = "showNumAni";



    }

    /// <summary>
    /// 展示数字动画
    /// </summary>
    private void showNumAni()
    {
        // For non-negative counts this matches the decate > 0 test in show; only the units tween
        // leads on to animationEnd.
        if (combo >= 10)
        {
            NGUITools.SetActive(BigDecateSpr.gameObject, true);
            deScale = BigDecateSpr.transform.localScale;
            // The digit starts at five times its natural scale and eases to 0.8 times it (1 → 5 →
            // 0.8); the callback then restores 1.
            BigDecateSpr.transform.localScale = 5 * deScale;
            TweenScale tween = TweenScale.Begin(BigDecateSpr.gameObject, 0.2f, 0.8f * deScale);
            tween.method = UITweener.Method.EaseOut;
            tween.eventReceiver = gameObject;
            tween.callWhenFinished = "showDeNumBack";
        }
        NGUITools.SetActive(BigUnitSpr.gameObject, true);
        unitScale = BigUnitSpr.transform.localScale;
        BigUnitSpr.transform.localScale = 5 * unitScale;
        TweenScale tween1 = TweenScale.Begin(BigUnitSpr.gameObject, 0.2f, 0.8f * unitScale);
        tween1.method = UITweener.Method.EaseOut;
        tween1.eventReceiver = gameObject;
        tween1.callWhenFinished = "showUnitNumBack";
    }


    /// <summary>
    /// 十位收回动画
    /// </summary>
    private void showDeNumBack()
    {
        TweenScale tween = TweenScale.Begin(BigDecateSpr.gameObject, 0.05f, deScale);
        tween.method = UITweener.Method.EaseIn;
    }

    /// <summary>
    /// 个位数字回收动画
    /// </summary>
    private void showUnitNumBack()
    {
        TweenScale tween = TweenScale.Begin(BigUnitSpr.gameObject, 0.05f, unitScale);
        tween.method = UITweener.Method.EaseIn;
        //动画展示结束、动漫展示2s后动漫回收
        Invoke("animationEnd", 2f);
    }


    /// <summary>
    /// 动画展示结束
    /// </summary>
    private void animationEnd()
    {

        // The reminder event goes out through RoomManager's message hub before the popup
        // deactivates and destroys itself.
        data.RoomManager.ShareInstance.Message.Boardcast(GameConfig.EVENT_UI_REMINDER);
        NGUITools.SetActive(gameObject, false);
        UnityEngine.Object.Destroy(gameObject);
    }
    #endregion
    #region 音效处理

    private void dealWithSound(int combo)
    {
        // The combo count is passed as the last value of the sound data, with the DEPTH sound.
        data.RoomManager.ShareInstance.BoardcastSoundEffect(GameConfig.GAME_SOUND.DEPTH, new data.SoundPlayData().Init(1, 1.0f, 0, 0f, combo));
    }

    #endregion

    private void Destroy()
    {
        // Cancels the animationEnd call that showUnitNumBack schedules.
        CancelInvoke("animationEnd");
    }


}
