/*
 * Receives string messages, turns them into updates of the shared AppConfig singleton or player
 * data, and then broadcasts a named event through UIManager's message hub or shows a tip. Device
 * and login handlers parse a JSON object and copy only the keys present, so absent keys keep
 * earlier values. Payment, APK and login-state handlers switch on short code strings and ignore
 * codes they don't list. The photo handler chains an image load, a PNG encode and an upload
 * through callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ExtendCallback : MonoBehaviour
{
    public ExtendCallback()
    {
    }
    // Use this for initialization
    private void Start()
    {
        // The object survives scene loads, so these handlers stay reachable after the first scene
        // is replaced.
        DontDestroyOnLoad(this.gameObject);
    }
    public void onDeviceHandler(string message)
    {
        if (!string.IsNullOrEmpty(message))
        {
            // An empty string never reaches the parser, because it takes the error-tip branch
            // instead.
            Dictionary<string, object> data = JSONFXControl.getJsonDict(message);
            AppConfig config = AppConfig.Instance;
            if (data.ContainsKey("channel_id"))
            {
                // int.TryParse writes 0 to Channel when parsing fails, so a present but
                // non-numeric value such as "abc" resets Channel to 0 rather than keeping the old
                // one.
                int.TryParse(data["channel_id"].ToString(), out config.Channel);
            }
            if (data.ContainsKey("push_id"))
            {
                config.PushId = Convert.ToString(data["push_id"]);
            }
            if (data.ContainsKey("sim_operator"))
            {
                // The integer is cast straight to the enum with no range check, so a value like 7
                // is stored as (SimNetwork)7 whether or not such a member is declared; a
                // non-numeric value makes Convert.ToInt32 throw.
                config.DeviceSim = (SimNetwork)Convert.ToInt32(data["sim_operator"]);
            }
            if (data.ContainsKey("device_info"))
            {
                config.DeviceInfo = Convert.ToString(data["device_info"]);
            }
            // Broadcast only after every key is copied, so listeners read a fully updated
            // AppConfig.
            UIManager.Instance.Message.Boardcast("app_get_device_info");
        }
        else
        {
            UIManager.ShowSystemTips("登录失败，请稍后重试...", UIManager.SystemTipType.ErrorType, 2.0f);
        }
    }
    public void onLoginSSOHandler(string message) {
        if (!string.IsNullOrEmpty(message)) {
            Dictionary<string, object> data = JSONFXControl.getJsonDict(message);
            AppConfig config = AppConfig.Instance;
            // Same pattern as onDeviceHandler, plus the account id and access token; any subset of
            // keys may arrive.
            if (data.ContainsKey("id")) {
                config.Sitemid = Convert.ToString(data["id"]);
            }
            if (data.ContainsKey("access_token")) {
                config.Token = Convert.ToString(data["access_token"]);
            }
            if (data.ContainsKey("channel_id")) {
                int.TryParse(data["channel_id"].ToString(), out config.Channel);
            }
            if (data.ContainsKey("push_id")) {
                config.PushId = Convert.ToString(data["push_id"]);
            }
            if (data.ContainsKey("sim_operator")) {
                config.DeviceSim = (SimNetwork)Convert.ToInt32(data["sim_operator"]);
            }
            if (data.ContainsKey("device_info")) {
                config.DeviceInfo = Convert.ToString(data["device_info"]);
            }
            // Listeners of login_sso_success rely on Sitemid and Token having been set just above.
            UIManager.Instance.Message.Boardcast("login_sso_success");
        }
        else {
            UIManager.ShowSystemTips("登录失败，请稍后重试...", UIManager.SystemTipType.ErrorType, 2.0f);
        }
    }
    public void onPaymentHandler(string message)
    {
        // Only "1" and "3" raise events; "2" and any other code are accepted silently.
        switch (message)
        {
            case "1":
                {
                    //地销充值
                    UIManager.Instance.Message.Boardcast("payment_success");
                    break;
                }
            case "2":
                {
                    break;
                }
            case "3":
                {
                    //地销充值
                    UIManager.Instance.Message.Boardcast("payment_failed");
                    break;
                }
        }
    }
    //上传头像
    public void onUploadPhotoHandler(string path)
    {
        // Sent before the asynchronous load starts, so the UI is notified even if loading or
        // upload later fails.
        UIManager.Instance.Message.Boardcast("upload_photo_start");
        path = "file://" + path;
        HttpCaller httpCaller = LoaderManager.Instance.PhpCaller;
        httpCaller.DownloadImage(path, delegate (Texture2D texture)
        {
            if (texture != null)
            {
                // The loaded texture is re-encoded as PNG, so the uploaded bytes are PNG whatever
                // the source format.
                byte[] data = texture.EncodeToPNG();
                httpCaller.UploadPlayerPhoto(data, delegate (int flag)
                {
                    if (flag == 1)
                    {
                        // On success the texture is cached under the player's Mid as a string key,
                        // and the broadcast that follows lets views pick up the cached image.
                        LoaderManager.Instance.Resourse.AddResourse<Texture2D>(AppController.Instance.Player.Mid.ToString(), texture);
                        UIManager.Instance.Message.Boardcast("update_player_info");
                        UIManager.ShowSystemTips("头像上传成功！", UIManager.SystemTipType.CommonType, 2.0f);
                    }
                    else
                    {
                        UIManager.ShowSystemTips("头像上传失败！", UIManager.SystemTipType.ErrorType, 2.0f);
                    }
                });
            }
            else
            {
                UIManager.ShowSystemTips("头像上传失败！", UIManager.SystemTipType.ErrorType, 2.0f);
            }
        });
    }
    //apk下载回调
    public void onApkManagerHandler(string message)
    {
        // ApkReady is set whether or not the dialog opens, so the state is kept for later use;
        // codes other than "0" and "1" change nothing.
        switch (message)
        {
            case "0":
                //本地apk不存在
                AppController.Instance.XData.ApkReady = 1;
                //如果当前场景不是加载场景则弹出安装提示
                if (Application.loadedLevel != 2)
                {
                    UIManager.ShowUpdateDlg();
                }
                break;
            case "1":
                //本地apk已存在
                AppController.Instance.XData.ApkReady = 2;
                //如果当前场景不是加载场景则弹出安装提示
                if (Application.loadedLevel != 2)
                {
                    UIManager.ShowUpdateDlg();
                }
                break;
        }
    }
    //快游戏登录回调
    public void onLoginGodSDKHandler(string message)
    {
        // Codes "0"–"2" are fixed states; any other string, including empty, falls to default and
        // is treated as a JSON login result.
        switch (message)
        {
            case "0":
                {
                    UIManager.Instance.Message.Boardcast("godsdk_no_login");
                    break;
                }
            case "1":
                {
                    // A null argument is passed to CallLoginGodSDK in this branch.
                    ExtendInterface.CallLoginGodSDK(null);
                    break;
                }
            case "2":
                {
                    //显示登录界面
                    LoginView view = UIManager.Instance.CreateUI<LoginView>("loginView/LoginView", UIManager.Instance.UIContainer, false, UIManager.UILayer.LayerDialog, true);
                    view.StartLogin(LoginType.godsdk);
                    break;
                }
            default:
                {
                    // An empty message lands here through default and shows the error tip instead
                    // of being parsed.
                    if (!string.IsNullOrEmpty(message))
                    {
                        Dictionary<string, object> data = JSONFXControl.getJsonDict(message);
                        AppConfig config = AppConfig.Instance;
                        if (data.ContainsKey("id"))
                        {
                            config.Sitemid = Convert.ToString(data["id"]);
                        }
                        if (data.ContainsKey("username"))
                        {
                            config.UserName = Convert.ToString(data["username"]);
                        }
                        if (data.ContainsKey("usersex"))
                        {
                            // Convert.ToInt32 throws if usersex is present but not numeric, which
                            // stops the remaining keys from being copied.
                            config.UserSex = Convert.ToInt32(data["usersex"]);
                        }
                        if (data.ContainsKey("userphoto"))
                        {
                            config.UserPhoto = Convert.ToString(data["userphoto"]);
                        }
                        if (data.ContainsKey("login_target"))
                        {
                            config.LoginTarget = Convert.ToString(data["login_target"]);
                        }
                        if (data.ContainsKey("channel_id"))
                        {
                            int.TryParse(data["channel_id"].ToString(), out config.Channel);
                        }
                        if (data.ContainsKey("push_id"))
                        {
                            config.PushId = Convert.ToString(data["push_id"]);
                        }
                        if (data.ContainsKey("sim_operator"))
                        {
                            config.DeviceSim = (SimNetwork)Convert.ToInt32(data["sim_operator"]);
                        }
                        if (data.ContainsKey("device_info"))
                        {
                            config.DeviceInfo = Convert.ToString(data["device_info"]);
                        }
                        // Raised only after the profile, login target and device fields are all
                        // copied.
                        UIManager.Instance.Message.Boardcast("login_god_success");
                    }
                    else
                    {
                        UIManager.ShowSystemTips("登录失败，请稍后重试...", UIManager.SystemTipType.ErrorType, 2.0f);
                    }
                    break;
                }
        }
    }
    public void onIOSPaymentHandler(string message)
    {
        // Values are read as strings, so every field used below must be a JSON string.
        Dictionary<string, string> dict = JSONFXControl.getJsonStr<Dictionary<string, string>>(message);
        if (dict.ContainsKey("state"))
        {
            string state = dict["state"];
            switch (state)
            {
                // Only state "1" reports a purchase to the server; other states are ignored.
                case "1":
                    {
                        // These four keys are read with the indexer, so a missing one throws
                        // KeyNotFoundException before the server call.
                        string receipt = dict["receipt"];
                        string orderid = dict["pid"];
                        string productid = dict["key"];
                        string transactionId = dict["pdealno"];
                        // Argument order differs from read order: order id (pid), transaction id
                        // (pdealno), receipt, then product id (key).
                        LoaderManager.Instance.PhpCaller.CallIOSPaySucc(orderid, transactionId, receipt, productid);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }
}
