/*
 * Says which playback direction, if either, ends with the object disabled.
 */
namespace AnimationOrTween{
public enum DisableCondition
{
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1
}
}
