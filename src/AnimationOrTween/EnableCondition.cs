/*
 * Chooses between enabling an object before playing it and leaving it unchanged.
 */
namespace AnimationOrTween{
public enum EnableCondition
{
    DoNothing = 0,
    EnableThenPlay
}
}
