/// <summary>
/// Carries a LoginItemView.SHOW_LOGIN view choice plus four string parameters.
/// </summary>
public struct LoginChangeViewData{
	public LoginItemView.SHOW_LOGIN showLogin;
	public string parm1;
	public string parm2;
	public string parm3;
	public string parm4;
	
}
