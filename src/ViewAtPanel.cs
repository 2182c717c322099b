/// <summary>
/// The older client's panels, as kept in GlobalConfig.curAtPanel and switched by
/// LoginManager.swichGoToPanel (its LOGIN_PANEL, HALL_PANEL and PRIVATEROOM_PANEL).
/// </summary>
public static class ViewAtPanel
{
	public static int Login = LoginManager.LOGIN_PANEL;
	public static int HallOnline = LoginManager.HALL_PANEL;
	public static int HallPrivateRoom = LoginManager.PRIVATEROOM_PANEL;
}
