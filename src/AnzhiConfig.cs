/*
 * Requests an order for a product in the Anzhi mode, checks the result and mode in the reply, and
 * passes the order id, amount and product name to PayAnzhi with the mode number. getParams,
 * CreatePayment and CallPaymentJNI run in that order, with the last called from the order
 * callback.
 */
using System;
using System.Collections.Generic;

public class AnzhiConfig
{
    public static PaymentMode Mode = PaymentMode.Anzhi;

    static Dictionary<string, string> getParams(IProductData product)
    {
        PlayerData player = AppController.Instance.Player;
        int listKey = 0;
        // A product without this mode in ListPayMode is sent with id "0", because TryGetValue sets
        // listKey to 0 on a miss.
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
            // A reply whose PMODE differs from this class's mode is rejected with a goods error.
            int mode = Convert.ToInt32(data["PMODE"]);
            if ((int)Mode != mode)
            {
                UIManager.Instance.Message.Boardcast("pay_goods_error");
                return;
            }

            // ORDER and PAMOUNT are read with ToString, so a missing key or null value throws and
            // the native call is skipped.
            string orderId = data["ORDER"].ToString();
            string price = data["PAMOUNT"].ToString();
            CallPaymentJNI(orderId, price, product.ProductName);
        });
    }

    public static void CallPaymentJNI(string orderId, string price, string desc)
    {
        ExtendInterface.PayAnzhi(orderId, price, desc, ((int)Mode).ToString());
    }
}
