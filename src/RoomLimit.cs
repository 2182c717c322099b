/// <summary>
/// Results of XGameData.CheckGamePlace: 0 means the player may enter the place.
/// </summary>
public static class RoomLimit
{
	public const int Success = 0;
}
