/*
 * Requests an order, reads a pay code plus app id and key from the reply's "extend" object,
 * converts the amount to an integer in hundredths, and starts the native payment. AppId and AppKey
 * are static and shared: the callback writes them before CallPaymentJNI reads them, and they keep
 * earlier values when a reply omits them. Without a pay code the payment stops with a pay code
 * error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class LenovoConfig
{
    public static PaymentMode Mode = PaymentMode.Lenovo;

    /// <summary>
    /// Both are null until an order reply's "extend" supplies them.
    /// </summary>
    public static string AppId = null;
    public static string AppKey = null;

    static Dictionary<string, string> getParams(IProductData product)
    {
        PlayerData player = AppController.Instance.Player;
        int listKey = 0;
        product.ListPayMode.TryGetValue((int)Mode, out listKey);

        Dictionary<string, string> paramDict = new Dictionary<string, string>();
        paramDict.Add("id", listKey.ToString());
        paramDict.Add("sitemid", player.Sitemid);
        paramDict.Add("mid", player.Mid.ToString());
        paramDict.Add("mode", ((int)Mode).ToString());
        return paramDict;
    }

    public static void CreatePayment(IProductData product)
    {
        Dictionary<string, string> paramDict = getParams(product);
        HttpCaller phpHelper = LoaderManager.Instance.PhpCaller;
        phpHelper.CallCreateOrder(paramDict, delegate(Dictionary<string, object> data)
        {
            // Only the logged copy loses "extend", so the app key stays out of the log while data
            // still holds it for the reads below.
            Dictionary<string, object> logData = new Dictionary<string, object>(data);
            logData.Remove("extend");
            DebugUtils.Log("order data:" + JSONFXControl.getJsonString(logData), null);

            int ret = Convert.ToInt32(data["RET"]);
            if (ret != 0)
            {
                UIManager.Instance.Message.Boardcast("pay_order_failed");
                return;
            }
            int mode = Convert.ToInt32(data["PMODE"]);
            if ((int)Mode != mode)
            {
                UIManager.Instance.Message.Boardcast("pay_goods_error");
                return;
            }

            // payCode stays empty when "extend" is missing, not a dictionary or lacks "paycode",
            // which ends in "pay_code_error" in CallPaymentJNI.
            string payCode = string.Empty;
            if (data.ContainsKey("extend"))
            {
                Dictionary<string, object> extend = data["extend"] as Dictionary<string, object>;
                if (null != extend)
                {
                    if (extend.ContainsKey("paycode"))
                    {
                        payCode = Convert.ToString(extend["paycode"]);
                    }
                    if (extend.ContainsKey("appkey"))
                    {
                        AppKey = Convert.ToString(extend["appkey"]);
                    }
                    if (extend.ContainsKey("appid"))
                    {
                        AppId = Convert.ToString(extend["appid"]);
                    }
                }
            }
            string orderId = data["ORDER"].ToString();
            // PAMOUNT is multiplied by 100 before being sent, e.g. 6 becomes "600" and 6.5 becomes
            // "650".
            string price = Convert.ToInt32(Convert.ToDecimal(data["PAMOUNT"], CultureInfo.InvariantCulture) * 100).ToString();

            // The price line uses InvariantCulture, so a string PAMOUNT like "6.5" parses the same
            // on any device locale. Convert.ToInt32 on a decimal rounds half to even, so 6.125
            // gives 612.5 and then 612. The order id is passed twice, as order and as
            // cpprivateinfo.
            CallPaymentJNI(orderId, payCode, price, orderId);
        });
    }

    public static void CallPaymentJNI(string orderId, string payCode, string price, string cpprivateinfo)
    {
        // A missing pay code broadcasts "pay_code_error" and skips PayLenovo entirely.
        if (!string.IsNullOrEmpty(payCode))
        {
            ExtendInterface.PayLenovo(AppKey, AppId, payCode, orderId, price, cpprivateinfo, ((int)Mode).ToString());

        }
        else
        {
            UIManager.Instance.Message.Boardcast("pay_code_error");
        }
    }
}
