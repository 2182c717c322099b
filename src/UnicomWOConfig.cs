/*
 * Requests an order with the product name as title and description, takes a pay code from the
 * reply's "extend" object, and starts the native payment with it and the order id. Unlike some
 * modes, no app id or key is stored, so the class keeps no state between calls. An empty pay code
 * stops the payment with a pay code error.
 */
using System;
using System.Collections.Generic;

public class UnicomWOConfig
{
    public static PaymentMode Mode = PaymentMode.UnicomWO;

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
        // The product name is sent both as title and as desc.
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
            DebugUtils.Log("order data:" + JSONFXControl.getJsonString(data), null);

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

            string payCode = string.Empty;
            if (data.ContainsKey("extend"))
            {
                Dictionary<string, object> extend = data["extend"] as Dictionary<string, object>;
                // payCode stays empty if "extend" is not a dictionary or has no "paycode" key.
                if (null != extend && extend.ContainsKey("paycode"))
                {
                    payCode = Convert.ToString(extend["paycode"]);
                }
            }
            string orderId = data["ORDER"].ToString();
            // "1" is passed explicitly and equals the default of monthType.
            CallPaymentJNI(orderId, payCode, "1");
        });
    }

    public static void CallPaymentJNI(string orderId, string payCode, string monthType = "1")
    {
        // A null or empty pay code broadcasts "pay_code_error" and PaymentUnionWO is not reached.
        if (!string.IsNullOrEmpty(payCode))
        {
            ExtendInterface.PaymentUnicomWO(payCode, orderId, monthType, ((int)Mode).ToString());
        }
        else
        {
            UIManager.Instance.Message.Boardcast("pay_code_error");
        }
    }
}
