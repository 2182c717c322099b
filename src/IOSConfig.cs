/*
 * Requests an order for a product, then starts the native purchase with the order id, the
 * product's PayURL as product identifier, the player's mid and the whole product serialized to
 * JSON. No amount is taken from the reply. CallPaymentJNI rejects an empty identifier with a pay
 * code error instead of calling the native side.
 */
using System;
using System.Collections.Generic;

public class IOSConfig
{
    public static PaymentMode Mode = PaymentMode.IOS;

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

            // The PayURL field serves as the product identifier for the native purchase.
            string productID = product.PayURL;
            string orderId = data["ORDER"].ToString();
            // The player's mid is read again from AppController when the callback runs, not taken
            // from the request parameters.
            CallPaymentJNI(orderId, productID, AppController.Instance.Player.Mid, JSONFXControl.getJsonString(product));
        });
    }

    public static void CallPaymentJNI(string orderId, string productID, int mid, string productStr)
    {
        // A null or empty identifier broadcasts "pay_code_error" and no purchase starts.
        if (!string.IsNullOrEmpty(productID))
        {
            ExtendInterface.PaymentIOS(mid, productID, orderId, productStr);
        }
        else
        {
            UIManager.Instance.Message.Boardcast("pay_code_error");
        }
    }
}
