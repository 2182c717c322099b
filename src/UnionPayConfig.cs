/*
 * Requests an order, checks RET and PMODE in the reply, and passes only the reply's "tn" value
 * with the mode number to PaymentUnionPay. The product is used only to build the request
 * parameters.
 */
using System;
using System.Collections.Generic;

public class UnionPayConfig
{
    public static PaymentMode Mode = PaymentMode.UnionPay;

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
            // "tn" is the only reply value forwarded. A missing key or null value throws and no
            // payment starts.
            string tn = data["tn"].ToString();

            CallPaymentJNI(tn);
        });
    }

    public static void CallPaymentJNI(string tn)
    {
        ExtendInterface.PaymentUnionPay(tn, ((int)Mode).ToString());
    }
}
