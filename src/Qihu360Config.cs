/*
 * Requests an order, then starts the native payment with the product name, the pay configuration
 * id and notify URL from the reply, the amount in hundredths, the player's name and mid, the order
 * number and a fixed exchange rate. getParams feeds CallCreateOrder, whose callback checks RET and
 * PMODE before calling CallPaymentJNI. A missing reply key throws inside the callback, and the
 * native call is skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class Qihu360Config
{
    public static PaymentMode Mode = PaymentMode.Qihu360;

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

            string pName = product.ProductName;
            // The product id comes from the reply's PAYCONFID, not from the list key sent as "id"
            // in the request.
            string pId = data["PAYCONFID"].ToString();
            // e.g. PAMOUNT 30 gives "3000"; a fractional value such as 6.5 gives "650".
            string price = Convert.ToInt32(Convert.ToDecimal(data["PAMOUNT"], CultureInfo.InvariantCulture) * 100).ToString();
            // NOTIFY_URL must be present and non-null, or the callback throws before the native
            // call.
            string notify_url = data["NOTIFY_URL"].ToString();
            // The name and mid are read from the current player when the callback runs.
            string userName = AppController.Instance.Player.Name;
            string userId = AppController.Instance.Player.Mid.ToString();
            string porder = data["ORDER"].ToString();
            // The exchange rate argument is always the fixed string "10000", never a value from
            // the reply.
            CallPaymentJNI(pName, pId, price, notify_url, userName, userId, porder, "10000");
        });
    }

    public static void CallPaymentJNI(string pName, string pId, string price, string notify_url, string userName, string userId, string porder, string exchangeRate)
    {
        ExtendInterface.PaymentQihu360(pName, pId, price, notify_url, userName, userId, porder, exchangeRate, ((int)Mode).ToString());
    }
}
