/*
 * Requests an order for a product, copies the partner, seller and key values from the reply's
 * "extend" object into static fields, then starts the native payment with them. The three fields
 * are shared state: CallPaymentJNI reads them, so the callback must store them before calling it.
 * A value from an earlier reply stays in place when a later reply leaves that key out.
 */
using System;
using System.Collections.Generic;

public class AilpayConfig
{
    /// <summary>
    /// Partner, Seller and RSA_KEY start as null and change only inside a successful order
    /// callback, so PaymentAilpay gets null for any of them no reply has supplied yet.
    /// </summary>
    public static string Partner = null;
    public static string Seller = null;
    public static string RSA_KEY = null;

    public static PaymentMode Mode = PaymentMode.Alipay;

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
        paramDict.Add("title", product.ProductName);
        paramDict.Add("desc", product.ProductName);
        return paramDict;
    }

    public static void CreatePayment(IProductData product)
    {
        Dictionary<string, string> paramDict = getParams(product);
        HttpCaller phpHelper = LoaderManager.Instance.PhpCaller;
        phpHelper.CallCreateOrder(paramDict, delegate(Dictionary<string, object> data)
        {
            // The reply is copied and "extend" is removed only from the copy. The partner, seller
            // and key values stay out of the debug log, and data itself keeps "extend" for the
            // reads below.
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

            if (data.ContainsKey("extend"))
            {
                // If "extend" is not a dictionary, the as cast yields null and none of the three
                // fields is updated.
                Dictionary<string, object> extend = data["extend"] as Dictionary<string, object>;
                if (null != extend)
                {
                    if (extend.ContainsKey("partner"))
                    {
                        Partner = Convert.ToString(extend["partner"]);
                    }
                    if (extend.ContainsKey("seller"))
                    {
                        Seller = Convert.ToString(extend["seller"]);
                    }
                    if (extend.ContainsKey("rsa_key"))
                    {
                        RSA_KEY = Convert.ToString(extend["rsa_key"]);
                    }
                }
            }

            string orderId = data["ORDER"].ToString();
            string price = data["PAMOUNT"].ToString();
            // NOTIFY_URL must be present and non-null. Otherwise the callback throws and no
            // payment starts.
            string notify_url = data["NOTIFY_URL"].ToString();
            // The product name goes in as both name and description, the same value getParams sent
            // as title and desc.
            CallPaymentJNI(orderId, price, product.ProductName, product.ProductName, notify_url);
        });
    }

    public static void CallPaymentJNI(string orderId, string price, string name, string desc, string notify_url)
    {
        ExtendInterface.PaymentAilpay(Partner, Seller, RSA_KEY, orderId, name, desc, price, notify_url, ((int)Mode).ToString());
    }
}
