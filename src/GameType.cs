/// <summary>
/// Game modes: Single and Guide negative, Practice zero, the rest 1 to 5.
/// </summary>
public enum GameType
{
    Single = -2,
    Guide = -1,
    Practice = 0,
    Power = 1,
    Money = 2,
    Match = 3,
    EarnChip = 4,
    Challenge = 5
}
