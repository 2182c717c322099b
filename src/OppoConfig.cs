/*
 * Requests an order, then builds the native payment from the reply and the current player: the
 * amount in hundredths, the notify URL, the player's name and mid, the order number and the goods
 * count. CallPaymentJNI forwards these to PaymentOppo with the mode number. The callback needs
 * ORDER, PAMOUNT, NOTIFY_URL and PNUM in the reply, and throws without them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class OppoConfig
{
    public static PaymentMode Mode = PaymentMode.Oppo;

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

            // The product name fills both description and name. The price below parses a string
            // PAMOUNT with InvariantCulture and rounds half to even when converting, so 6.125
            // becomes 612.
            string productDesc = product.ProductName;
            // PAMOUNT times 100, e.g. 12 becomes "1200" and 6.5 becomes "650".
            string price = Convert.ToInt32(Convert.ToDecimal(data["PAMOUNT"], CultureInfo.InvariantCulture) * 100).ToString();
            string notify_url = data["NOTIFY_URL"].ToString();
            // The player's name is read here, but CallPaymentJNI has no parameter for it, and
            // userID is likewise not passed on.
            string userName = AppController.Instance.Player.Name;
            string userID = AppController.Instance.Player.Mid.ToString();
            // The order number is passed twice, as the order id and as the attach value.
            string orderSn = data["ORDER"].ToString();
            // PNUM is forwarded unchanged as a string, as the goods count argument.
            string numbers = data["PNUM"].ToString();
            CallPaymentJNI(orderSn, orderSn, price, productDesc, productDesc, notify_url, numbers);
        });
    }

    public static void CallPaymentJNI(string orderId, string attach, string price, string productDesc, string productName, string callbackUrl, string goodsCount)
    {
        ExtendInterface.PaymentOppo(orderId, attach, price, productDesc, productName, callbackUrl, goodsCount, ((int)Mode).ToString());
    }
}
