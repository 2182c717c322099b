using UnityEngine;

/// <summary>
/// Calls into the phone side through the current Android activity. The activity answers later,
/// by UnitySendMessage to the ExtendCallback object (see ExtendCallback for each reply).
/// </summary>
public class ExtendInterface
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

	/// <summary>
	/// Answer: onDeviceHandler.
	/// </summary>
	public static void CallDeviceInfo()
	{
		callActivity("callDeviceInfo");
	}

	/// <summary>
	/// target is null for the SDK's own login, or "weixin". Answer: onLoginGodSDKHandler.
	/// </summary>
	public static void CallLoginGodSDK(string target)
	{
		callActivity("callLoginGodSDK", target);
	}

	/// <summary>
	/// Answer: onLoginSSOHandler, or onLoginGodSDKHandler when there is no Weibo user.
	/// </summary>
	public static void LoginWeibo()
	{
		callActivity("loginWeibo");
	}

	/// <summary>
	/// type 0 downloads the apk at link in the background, 1 installs the downloaded apk, 2 says
	/// the client is the latest. Answer: onApkManagerHandler ("0" no local apk, "1" apk ready).
	/// </summary>
	public static void CallUpdateApk(string link, string version, int type)
	{
		callActivity("callUpdateApk", link, version, type);
	}

	/// <summary>
	/// Opens the picture chooser. Answer: onUploadPhotoHandler with the local file path.
	/// </summary>
	public static void CallUploadPhoto()
	{
		callActivity("callUploadPhoto");
	}

	public static void CallPolicyWeb()
	{
		callActivity("callPolicyWeb");
	}

	public static void CallServiceWeb()
	{
		callActivity("callServiceWeb");
	}

	public static void CallAnalyticsEvent(string eventId, string json)
	{
		callActivity("callAnalyticsEvent", eventId, json);
	}

	public static void ShowRecommendBar()
	{
		callActivity("showRecommendBar");
	}

	public static void CloseRecommendBar()
	{
		callActivity("closeRecommendBar");
	}

	public static void ShowSingleAdDialog()
	{
		callActivity("showSingleAdDialog");
	}

	/// <summary>
	/// Asks the store to deliver unfinished iOS purchases again. Answer: onIOSPaymentHandler.
	/// </summary>
	public static void ReplacementOrder()
	{
		callActivity("replacementOrder");
	}

	// Payments. The last argument of each is the PaymentMode number. Answer: onPaymentHandler
	// ("1" paid, "3" failed), for iOS onIOSPaymentHandler.

	public static void PaymentIOS(int mid, string productId, string orderId, string product)
	{
		callActivity("paymentIOS", mid, productId, orderId, product);
	}

	public static void PayAnzhi(string orderId, string price, string desc, string mode)
	{
		callActivity("payAnzhi", orderId, price, desc, mode);
	}

	public static void PayLenovo(string appKey, string appId, string payCode, string orderId, string price, string cpprivateinfo, string mode)
	{
		callActivity("payLenovo", appKey, appId, payCode, orderId, price, cpprivateinfo, mode);
	}

	public static void PaymentAilpay(string partner, string seller, string rsaKey, string orderId, string name, string desc, string price, string notifyUrl, string mode)
	{
		callActivity("paymentAilpay", partner, seller, rsaKey, orderId, name, desc, price, notifyUrl, mode);
	}

	public static void PaymentAiYouXi(string orderId, string price, string desc, string mode)
	{
		callActivity("paymentAiYouXi", orderId, price, desc, mode);
	}

	public static void PaymentHuawei(string price, string name, string requestId, string desc, string userName, string appId, string userId, string sign, string mode)
	{
		callActivity("paymentHuawei", price, name, requestId, desc, userName, appId, userId, sign, mode);
	}

	public static void PaymentMobileMM(string orderId, string payCode, string appId, string appKey, string mode)
	{
		callActivity("paymentMobileMM", orderId, payCode, appId, appKey, mode);
	}

	public static void PaymentOppo(string orderId, string attach, string price, string desc, string name, string callbackUrl, string count, string mode)
	{
		callActivity("paymentOppo", orderId, attach, price, desc, name, callbackUrl, count, mode);
	}

	public static void PaymentQihu360(string name, string id, string price, string notifyUrl, string userName, string userId, string order, string exchangeRate, string mode)
	{
		callActivity("paymentQihu360", name, id, price, notifyUrl, userName, userId, order, exchangeRate, mode);
	}

	public static void PaymentUnicomWO(string payCode, string orderId, string monthType, string mode)
	{
		callActivity("paymentUnicomWO", payCode, orderId, monthType, mode);
	}

	public static void PaymentUnionPay(string tn, string mode)
	{
		callActivity("paymentUnionPay", tn, mode);
	}
}
