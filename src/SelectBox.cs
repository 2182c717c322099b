/*
 * Shows a clickable box as selected or not by swapping two pairs of objects, and on each click
 * updates the state and messages an optional receiver with it. Start hooks the click and draws the
 * first state, and the Selected setter redraws only when the value really changes.
 */
using UnityEngine;
using System;

public class SelectBox : MonoBehaviour
{
    public GameObject SelectedOn;
    public GameObject SelectedOff;
    public GameObject SpriteOn;
    public GameObject SpriteOff;
    public BoxType Type;
    public GameObject EventReceiver;
    public string EventName;
    private Boolean _selected = false;

    public Boolean Selected
    {
        get { return _selected; }
        set
        {
            if (_selected!=value) { 
                _selected = value;
                SetView();
            }
        }
    }
    // Use this for initialization
	void Start ()
	{ 
        UIEventListener listener = UIEventListener.Get(this.gameObject);
        listener.onClick += onClickSelected;
        SetView();
	} 

    private void onClickSelected(GameObject go){
        // Check boxes toggle, while radio boxes only turn on, so a click on a selected radio keeps
        // it on but still sends the message.
        Selected = Type == BoxType.CheckBox ? !_selected : true;
        SetMessage();
    }

    private void SetView()
    {
        SpriteOn.SetActive(_selected);
        SpriteOff.SetActive(!_selected);
        SelectedOn.SetActive(_selected);
        SelectedOff.SetActive(!_selected);
    }

    private void SetMessage()
    {
        if (EventReceiver != null && EventName != null)
        {
            EventReceiver.SendMessage(EventName, _selected, SendMessageOptions.DontRequireReceiver);
        }
    }

    public enum BoxType
    {
        CheckBox,
        RadioBox
    }
}
