/// <summary>
/// Data parse outcomes: two negative failures, 1 for success, 103 for MtkeyExpired.
/// </summary>
public enum ParseCode
{
    DataNothing = -1,
    DataError = -2,
    DataSuccess = 1,
    MtkeyExpired = 103
}
