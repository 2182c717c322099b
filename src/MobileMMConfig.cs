/*
 * Requests an order, takes a pay code and the app id and key from the reply's "extend" object, and
 * starts the native payment with the order id and pay code. AppId and AppKey are static fields
 * written by the callback and then read by CallPaymentJNI. Because they are shared, a reply
 * without them leaves whatever an earlier reply stored.
 */
using System;
using System.Collections.Generic;

public class MobileMMConfig
{
    public static PaymentMode Mode = PaymentMode.MobileMM;
    /// <summary>
    /// Both start as null and are only assigned from an order reply's "extend" dictionary.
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
            // The log uses a copy without "extend", so the app id and key are not logged, and data
            // still holds them for the reads below.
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

            // payCode defaults to empty and is only replaced when "extend" is a dictionary with a
            // "paycode" key.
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
                    if (extend.ContainsKey("appid"))
                    {
                        AppId = Convert.ToString(extend["appid"]);
                    }
                    if (extend.ContainsKey("appkey"))
                    {
                        AppKey = Convert.ToString(extend["appkey"]);
                    }
                }
            }
            string orderId = data["ORDER"].ToString();
            // No amount or product name is passed; only the order id, the pay code and the stored
            // app id and key reach PaymentMobileMM.
            CallPaymentJNI(orderId, payCode);
        });
    }

    public static void CallPaymentJNI(string orderId, string payCode)
    {
        // An empty pay code stops with "pay_code_error" instead of calling the native payment.
        if (!string.IsNullOrEmpty(payCode))
        {
            ExtendInterface.PaymentMobileMM(orderId, payCode, AppId, AppKey, ((int)Mode).ToString());
        }
        else
        {
            UIManager.Instance.Message.Boardcast("pay_code_error");
        }
    }
}
