/*
 * Shows and hides five beginner hint objects set in the inspector. show activates one hint chosen
 * through hint, and outside callers clear them with hideAll, hideCueChange or hideModifyAndSpin.
 * Three UI events registered in Start route to onHide, which hides the matching hint. The same
 * three handlers are removed in OnDestroy, so a destroyed hint object no longer reacts to those
 * events.
 */
using UnityEngine;
using Elvevex.Events;

/// <summary>
/// The beginner's hints over the room controls, one object each. A hint goes away by itself once
/// the player has done what it points at (fine-tuned the aim, set spin, changed cue).
/// </summary>
public class NewHandHint : MonoBehaviour
{
    public enum NewHandHintType
    {
        colorHit,
        countDown,
        tinyModify,
        cueChange,
        spinHit
    }

    public GameObject colorHitHint;
    public GameObject countDownHint;
    public GameObject tinyModifyHint;
    public GameObject cueChangeHint;
    public GameObject spinHitHint;

    void Start()
    {
        UIManager.RegistListener(UIEventType.hide_newhand_tiny_modify, onHide);
        UIManager.RegistListener(UIEventType.hide_newhand_spin_hint, onHide);
        UIManager.RegistListener(UIEventType.hide_newhand_cue_change, onHide);
    }

    void OnDestroy()
    {
        UIManager.RemoveListener(UIEventType.hide_newhand_tiny_modify, onHide);
        UIManager.RemoveListener(UIEventType.hide_newhand_spin_hint, onHide);
        UIManager.RemoveListener(UIEventType.hide_newhand_cue_change, onHide);
    }

    /// <summary>
    /// Only the tiny-modify and spin keys are tested; every other key goes to hideCueChange.
    /// Because only three events are registered, that branch means hide_newhand_cue_change.
    /// </summary>
    private void onHide(IEventData<string> e)
    {
        if (e.EventKey == UIEventType.hide_newhand_tiny_modify)
            NGUITools.SetActive(tinyModifyHint, false);
        else if (e.EventKey == UIEventType.hide_newhand_spin_hint)
            NGUITools.SetActive(spinHitHint, false);
        else
            hideCueChange();
    }

    public void show(NewHandHintType type)
    {
        NGUITools.SetActive(hint(type), true);
    }

    public void hideAll()
    {
        NGUITools.SetActive(colorHitHint, false);
        NGUITools.SetActive(countDownHint, false);
        NGUITools.SetActive(tinyModifyHint, false);
        NGUITools.SetActive(cueChangeHint, false);
        NGUITools.SetActive(spinHitHint, false);
    }

    public void hideCueChange()
    {
        NGUITools.SetActive(cueChangeHint, false);
    }

    public void hideModifyAndSpin()
    {
        NGUITools.SetActive(tinyModifyHint, false);
        NGUITools.SetActive(spinHitHint, false);
    }

    /// <summary>
    /// Maps a type to its inspector field for show.
    /// </summary>
    private GameObject hint(NewHandHintType type)
    {
        switch (type)
        {
            case NewHandHintType.colorHit: return colorHitHint;
            case NewHandHintType.countDown: return countDownHint;
            case NewHandHintType.tinyModify: return tinyModifyHint;
            case NewHandHintType.cueChange: return cueChangeHint;
            // The default covers spinHit and any value outside the enum, such as
            // (NewHandHintType)9, so an unknown type shows the spin hint rather than failing.
            default: return spinHitHint;
        }
    }
}
