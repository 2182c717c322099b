/*
 * Dialog shell with two bodies. show sets the title, hides both bodies, then turns on the password
 * body for SHOW_MIMA or the notice body for SHOW_NO_EXIT. The OK and exit handlers just deactivate
 * it. onEnter reduces the password input to digits and sends it by SendMessage to the sender given
 * in show, whose checkMima decides the result.
 */
using UnityEngine;
using System;

public class PrivateRoomTips : MonoBehaviour
{
    public UILabel title;
    public PriTipsMima priTipsMima;
    public PriTipsNoExit priTipsNoExit;

    //data
    private GameObject msgSender;

    /// <summary>
    /// Kind values compared in show; any other kind leaves only the title visible.
    /// </summary>
    public static int SHOW_MIMA = 1;
    public static int SHOW_NO_EXIT = 2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void show(int kind, string title, string message, GameObject msgSender,bool isShowTips = true)
    {
        this.msgSender = msgSender;

        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActive(priTipsMima.gameObject, false);
        NGUITools.SetActive(priTipsNoExit.gameObject, false);

        this.title.text = title;
        if (kind == SHOW_MIMA)
        {
            NGUITools.SetActive(priTipsMima.gameObject, true);
            priTipsMima.show(message, isShowTips);
        }
        else if (kind == SHOW_NO_EXIT)
        {
            NGUITools.SetActive(priTipsNoExit.gameObject, true);
            priTipsNoExit.show(message);
        }
    }

    public void onSureNoExit()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void onExitMima()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void onEnter()
    {
        // Digits are stripped first, so "ab12" is sent as "12" and a letters-only entry arrives
        // empty.
        onInput();
        string str = priTipsMima.uiInput.text;
        msgSender.SendMessage("checkMima", str);
    }

    public void onInput()
    {
        string str = priTipsMima.uiInput.text;
        string strValue = string.Empty;
        foreach (char cha in str.ToCharArray())
        {
            strValue += System.Text.RegularExpressions.Regex.Replace(cha.ToString(), @"[^0-9]", string.Empty);
        }
        str = strValue;
        priTipsMima.uiInput.text = str;
    }

    public void hide()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
