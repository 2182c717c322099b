/// <summary>
/// Pairs a phone string with a code string.
/// </summary>
public struct LoginPhoneCode
{
	public string phone;
	public string code;
}
