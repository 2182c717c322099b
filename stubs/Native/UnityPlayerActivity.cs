// Stand-in for the phone side: the game's Android activity (UnityPlayer.currentActivity). The game
// calls these methods by name through AndroidJavaObject.Call; answers go back as native code sends
// them, by UnitySendMessage to the scene object ExtendCallback. This machine has no SDK user, no
// Weibo client, no SIM, no app store and no payment channel: logins fall back to guest, payments
// answer unpaid, nothing is downloaded or installed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayerActivity
	{
		private const string Callback = "ExtendCallback";

		/// <summary>
		/// Set only by tests: the next payment answers paid, then the flag clears.
		/// </summary>
		public static bool NextPaymentPaid;

		// ---- device and logins ----

		/// <summary>
		/// Answers onDeviceHandler with {push_id, sim_operator, device_info} of this machine. No
		/// channel_id is sent, so the game keeps the channel it was built with.
		/// </summary>
		public void callDeviceInfo()
		{
			Dictionary<string, object> info = new Dictionary<string, object>();
			info.Add("push_id", string.Empty);
			info.Add("sim_operator", 0);
			info.Add("device_info", DeviceInfo());
			UnityPlayer.UnitySendMessage(Callback, "onDeviceHandler", JsonSerializer.Serialize(info));
		}

		/// <summary>
		/// "os|architecture|machine|cpus". The game puts it into its request JSON unescaped, so it
		/// carries no quotes or backslashes.
		/// </summary>
		public static string DeviceInfo()
		{
			string text = string.Join("|", RuntimeInformation.OSDescription, RuntimeInformation.OSArchitecture.ToString(), Environment.MachineName, Environment.ProcessorCount.ToString());
			return text.Replace("\"", string.Empty).Replace("\\", string.Empty);
		}

		/// <summary>
		/// No SDK user is signed in on this machine: answers "0", and the game logs in as a guest.
		/// </summary>
		public void callLoginGodSDK(string target)
		{
			Debug.Log("native: SDK login " + (target ?? "default") + ": no user");
			UnityPlayer.UnitySendMessage(Callback, "onLoginGodSDKHandler", "0");
		}

		/// <summary>
		/// No Weibo user either: the same "no user" answer, so the game logs in as a guest.
		/// </summary>
		public void loginWeibo()
		{
			Debug.Log("native: Weibo login: no user");
			UnityPlayer.UnitySendMessage(Callback, "onLoginGodSDKHandler", "0");
		}

		// ---- update, pages, ads, analytics ----

		/// <summary>
		/// Nothing is downloaded or installed, so no apk is ever reported ready (no answer).
		/// </summary>
		public void callUpdateApk(string link, string version, int type)
		{
			Debug.Log("native: update apk type " + type + " version " + version + " link " + link + ": no update");
		}

		public void callPolicyWeb()
		{
			Debug.Log("native: open web page: policy");
		}

		public void callServiceWeb()
		{
			Debug.Log("native: open web page: service");
		}

		public void showRecommendBar()
		{
			Debug.Log("native: recommend bar shown");
		}

		public void closeRecommendBar()
		{
			Debug.Log("native: recommend bar closed");
		}

		public void showSingleAdDialog()
		{
			Debug.Log("native: ad dialog shown");
		}

		public void callAnalyticsEvent(string eventId, string json)
		{
			Debug.Log("native: analytics " + eventId + " " + json);
		}

		// ---- photo picker ----

		/// <summary>
		/// The picker "chooses" a blank placeholder image: answers onUploadPhotoHandler with its path.
		/// </summary>
		public void callUploadPhoto()
		{
			UnityPlayer.UnitySendMessage(Callback, "onUploadPhotoHandler", PlaceholderPhoto());
		}

		/// <summary>
		/// The older profile view's picker answers its own receiver object.
		/// </summary>
		public void showChoosePicDialog()
		{
			UnityPlayer.UnitySendMessage("UpdataUserIcon", "OnUpdataUserIcon", PlaceholderPhoto());
		}

		/// <summary>
		/// Writes a blank 64x64 grey PNG to the temp folder and returns its path.
		/// </summary>
		public static string PlaceholderPhoto()
		{
			string path = Path.Combine(Path.GetTempPath(), "native_photo_placeholder.png");
			File.WriteAllBytes(path, Png.Blank(64, 64, 200));
			return path;
		}

		// ---- payments: each answers onPaymentHandler "3" (failed), or "1" once a test set NextPaymentPaid ----

		private static bool takePaid()
		{
			bool paid = NextPaymentPaid;
			NextPaymentPaid = false;
			return paid;
		}

		private void answerPayment(string channel, string orderId)
		{
			bool paid = takePaid();
			Debug.Log("native: " + channel + " payment " + orderId + (paid ? ": paid" : ": not paid"));
			UnityPlayer.UnitySendMessage(Callback, "onPaymentHandler", paid ? "1" : "3");
		}

		public void payAnzhi(string orderId, string price, string desc, string mode)
		{
			answerPayment("Anzhi", orderId);
		}

		public void payLenovo(string appKey, string appId, string payCode, string orderId, string price, string cpprivateinfo, string mode)
		{
			answerPayment("Lenovo", orderId);
		}

		public void paymentAilpay(string partner, string seller, string rsaKey, string orderId, string name, string desc, string price, string notifyUrl, string mode)
		{
			answerPayment("Alipay", orderId);
		}

		public void paymentAiYouXi(string orderId, string price, string desc, string mode)
		{
			answerPayment("AiYouXi", orderId);
		}

		public void paymentHuawei(string price, string name, string requestId, string desc, string userName, string appId, string userId, string sign, string mode)
		{
			answerPayment("Huawei", requestId);
		}

		public void paymentMobileMM(string orderId, string payCode, string appId, string appKey, string mode)
		{
			answerPayment("MobileMM", orderId);
		}

		public void paymentOppo(string orderId, string attach, string price, string desc, string name, string callbackUrl, string count, string mode)
		{
			answerPayment("Oppo", orderId);
		}

		public void paymentQihu360(string name, string id, string price, string notifyUrl, string userName, string userId, string order, string exchangeRate, string mode)
		{
			answerPayment("Qihu360", order);
		}

		public void paymentUnicomWO(string payCode, string orderId, string monthType, string mode)
		{
			answerPayment("UnicomWO", orderId);
		}

		public void paymentUnionPay(string tn, string mode)
		{
			answerPayment("UnionPay", tn);
		}

		/// <summary>
		/// Answers onIOSPaymentHandler: {"state":"0"} unpaid; paid (test only) carries the
		/// receipt, pid (order), key (product) and pdealno (transaction) state "1" needs.
		/// </summary>
		public void paymentIOS(int mid, string productId, string orderId, string product)
		{
			bool paid = takePaid();
			Debug.Log("native: store payment " + orderId + (paid ? ": paid" : ": not paid"));
			Dictionary<string, string> answer = new Dictionary<string, string>();
			if (paid)
			{
				answer.Add("state", "1");
				answer.Add("receipt", "test-receipt-" + orderId);
				answer.Add("pid", orderId);
				answer.Add("key", productId);
				answer.Add("pdealno", "test-" + orderId);
			}
			else
			{
				answer.Add("state", "0");
			}
			UnityPlayer.UnitySendMessage(Callback, "onIOSPaymentHandler", JsonSerializer.Serialize(answer));
		}

		/// <summary>
		/// No unfinished store purchases are kept here, so there is nothing to deliver again.
		/// </summary>
		public void replacementOrder()
		{
			Debug.Log("native: no unfinished store purchases");
		}

		// ---- older platform bridges (91, QQ, account view, pay centre); nothing here answers them ----

		public void getBuyRecordInfo(int mid)
		{
			Debug.Log("native: purchase records of " + mid + ": none kept here");
		}

		public void getPortrait91(string uin, string checkSum)
		{
			Debug.Log("native: 91 portrait: no 91 user");
		}

		public void logout91()
		{
			Debug.Log("native: 91 logout");
		}

		public void switchAccount91()
		{
			Debug.Log("native: 91 switch account: no 91 user");
		}

		public void logoutQQ()
		{
			Debug.Log("native: QQ logout");
		}

		public void switchAccountQQ()
		{
			Debug.Log("native: QQ switch account: no QQ user");
		}

		public void loginElvevexIDHView(string type, string id, string email, string phone)
		{
			Debug.Log("native: account view " + type);
		}

		public void registElvevexIDHView()
		{
			Debug.Log("native: account register view");
		}

		public void quitElvevexIDView()
		{
			Debug.Log("native: account view closed");
		}

		public void openAlipay(string orderId, string name, string desc, string amount, int mid, string data)
		{
			Debug.Log("native: Alipay " + orderId + ": not paid");
		}

		public void startPayCenterWebPay(string data)
		{
			Debug.Log("native: pay centre: not paid");
		}
	}
}
