/*
 * Creates a server order for one product in the AiYouXi mode and, if the reply checks out, starts
 * the native payment with it. getParams builds the request fields, CreatePayment sends them
 * through the shared HttpCaller and handles the reply in the callback it passes, and
 * CallPaymentJNI forwards the order id, amount and product name together with the mode number.
 */
using System;
using System.Collections.Generic;

public class AiYouXiConfig
{
    public static PaymentMode Mode = PaymentMode.AiYouXi;

    static Dictionary<string, string> getParams(IProductData product)
    {
        PlayerData player = AppController.Instance.Player;
        int listKey = 0;
        // If the product has no entry for this mode, TryGetValue leaves listKey at 0, so "id" is
        // sent as "0".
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

            // A missing RET key throws here and no message is shown, while a null value converts
            // to 0 and passes as success.
            int ret = Convert.ToInt32(data["RET"]);
            if (ret != 0)
            {
                UIManager.Instance.Message.Boardcast("pay_order_failed");
                return;
            }
            int mode = Convert.ToInt32(data["PMODE"]);
            // The reply must echo this class's own mode number; any other value stops with a goods
            // error before the native call.
            if ((int)Mode != mode)
            {
                UIManager.Instance.Message.Boardcast("pay_goods_error");
                return;
            }

            string orderId = data["ORDER"].ToString();
            string price = data["PAMOUNT"].ToString();
            CallPaymentJNI(orderId, price, product.ProductName);
        });
    }

    public static void CallPaymentJNI(string orderId, string price, string desc)
    {
        ExtendInterface.PaymentAiYouXi(orderId, price, desc, ((int)Mode).ToString());
    }
}
