/*
 * Shows a tab as on or off by swapping a sprite and label pair, flipping the state on every click
 * and then messaging an optional receiver with the new value. The IsTab setter redraws only when
 * the value changes, and Start draws the first state.
 */
using UnityEngine;
using System;

public class Tabbox : MonoBehaviour
{
    public GameObject SpriteOn;
    public GameObject SpriteOff;
    public GameObject LabelOn;
    public GameObject LabelOff;
    public GameObject EventReceiver;
    public string EventName;
    private Boolean _isTab = false;

    public Boolean IsTab
    {
        get { return _isTab; }
        set
        {
            if (_isTab != value)
            {
                _isTab = value;
                SetView();
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        UIEventListener listener = UIEventListener.Get(this.gameObject);
        listener.onClick += onClickTab;
        SetView();
    }

    private void onClickTab(GameObject go)
    {
        IsTab = !_isTab;
        SetMessage();
    }

    private void SetView()
    {
        SpriteOn.SetActive(_isTab);
        LabelOn.SetActive(_isTab);
        SpriteOff.SetActive(!_isTab);
        LabelOff.SetActive(!_isTab);
    }

    private void SetMessage()
    {
        if (EventReceiver != null && EventName != null)
        {
            // DontRequireReceiver means a receiver without a method of that name is not an error.
            EventReceiver.SendMessage(EventName, _isTab, SendMessageOptions.DontRequireReceiver);
        }
    }
}
