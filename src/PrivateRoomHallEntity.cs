/// <summary>
/// Private and challenge place ids go on the wire RANK_TO_PLAYLEVEL lower than the client holds
/// them: senders subtract it, and CmdReceiver adds the 30 back on receive.
/// </summary>
public static class PrivateRoomHallEntity
{
	public const int RANK_TO_PLAYLEVEL = 30;
}
