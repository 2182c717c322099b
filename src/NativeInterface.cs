using UnityEngine;

/// <summary>
/// Calls into the phone side for the platform logins, pay centre and purchase records, through
/// the current Android activity.
/// </summary>
public class NativeInterface
{
	private static AndroidJavaObject jo = null;

	/// <summary>
	/// The current activity is fetched once and cached.
	/// </summary>
	private static void callActivity(string method, params object[] args)
	{
		if (jo == null)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		jo.Call(method, args);
	}

	public static void GetBuyRecordInfo(int mid)
	{
		callActivity("getBuyRecordInfo", mid);
	}

	public static void GetPortrait91(string uin, string checkSum)
	{
		callActivity("getPortrait91", uin, checkSum);
	}

	public static void Logout91()
	{
		callActivity("logout91");
	}

	public static void SwitchAccount91()
	{
		callActivity("switchAccount91");
	}

	public static void LogoutQQ()
	{
		callActivity("logoutQQ");
	}

	public static void SwitchAccountQQ()
	{
		callActivity("switchAccountQQ");
	}

	/// <summary>
	/// type "0" opens the account view, "1" the signed-in view with the account details.
	/// </summary>
	public static void LoginElvevexIDHView(string type, string id, string email, string phone)
	{
		callActivity("loginElvevexIDHView", type, id, email, phone);
	}

	public static void RegistElvevexIDHView()
	{
		callActivity("registElvevexIDHView");
	}

	public static void QuitElvevexIDView()
	{
		callActivity("quitElvevexIDView");
	}

	public static void OpenAlipay(string orderId, string name, string desc, string amount, int mid, string data)
	{
		callActivity("openAlipay", orderId, name, desc, amount, mid, data);
	}

	public static void StartPayCenterWebPay(string data)
	{
		callActivity("startPayCenterWebPay", data);
	}
}
