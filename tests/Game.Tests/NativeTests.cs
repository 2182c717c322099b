using System.Collections.Generic;
using System.IO;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>
/// Stands where the game's ExtendCallback object is and records what the phone side answers.
/// </summary>
public class NativeAnswers : MonoBehaviour
{
	public List<string> Got = new List<string>();

	void onDeviceHandler(string message) { Got.Add("device " + message); }
	void onLoginGodSDKHandler(string message) { Got.Add("god " + message); }
	void onPaymentHandler(string message) { Got.Add("pay " + message); }
	void onIOSPaymentHandler(string message) { Got.Add("ios " + message); }
	void onUploadPhotoHandler(string message) { Got.Add("photo " + message); }
}

/// <summary>
/// Runs after the parallel tests: the engine is one static world, and the answers go to whatever
/// object is named ExtendCallback.
/// </summary>
[CollectionDefinition("Native", DisableParallelization = true)]
public class NativeCollection
{
}

[Collection("Native")]
public class NativeTests
{
	[Fact]
	public void AnswersThroughExtendCallbackOnALaterFrame()
	{
		GameObject left;
		while ((left = GameObject.Find("ExtendCallback")) != null)
		{
			Object.DestroyImmediate(left);
		}
		// Answers other tests left queued go nowhere.
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		GameObject go = new GameObject("ExtendCallback");
		NativeAnswers answers = go.AddComponent<NativeAnswers>();

		ExtendInterface.CallDeviceInfo();
		ExtendInterface.CallLoginGodSDK(null);
		ExtendInterface.LoginWeibo();
		ExtendInterface.PaymentUnionPay("tn1", "5");
		UnityPlayerActivity.NextPaymentPaid = true;
		ExtendInterface.PaymentUnionPay("tn2", "5");
		ExtendInterface.PaymentUnionPay("tn3", "5");
		ExtendInterface.PaymentIOS(7, "p", "o", "{}");
		ExtendInterface.CallUploadPhoto();
		ExtendInterface.CallUpdateApk("", "1", 2);
		Assert.Empty(answers.Got);

		Engine.Frame(0.02f);
		Engine.Frame(0.02f);

		Dictionary<string, object> device = JSONFXControl.getJsonDict(answers.Got[0].Substring("device ".Length));
		Assert.Equal(UnityPlayerActivity.DeviceInfo(), device["device_info"]);
		Assert.Equal(0, device["sim_operator"]);
		Assert.False(device.ContainsKey("channel_id"));
		Assert.Equal("god 0", answers.Got[1]);
		Assert.Equal("god 0", answers.Got[2]);
		Assert.Equal("pay 3", answers.Got[3]);
		Assert.Equal("pay 1", answers.Got[4]);
		Assert.Equal("pay 3", answers.Got[5]);
		Assert.Equal("0", JSONFXControl.getJsonStr<Dictionary<string, string>>(answers.Got[6].Substring("ios ".Length))["state"]);
		string path = answers.Got[7].Substring("photo ".Length);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path)[0..4]);
		Assert.Equal(8, answers.Got.Count);
		Object.DestroyImmediate(go);
	}
}
