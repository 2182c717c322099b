/*
 * Requests an order and then takes nearly every payment argument from the reply itself: user id,
 * application id, amount, product description and name, request id and signature. Only the user
 * name is fixed in code. CallPaymentJNI reorders these for PaymentHuawei and appends the mode
 * number.
 */
using System;
using System.Collections.Generic;

public class HuaweiConfig
{
    public static PaymentMode Mode = PaymentMode.HuaWei;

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

            // The user name is a fixed literal, not a value from the reply or from the player
            // data.
            string userName = "深圳市东方博雅科技有限公司";
            // These keys are camel-case names, unlike the upper-case ORDER or PAMOUNT read by
            // other modes. Dictionary lookups are case-sensitive, so each must match exactly or
            // the indexer throws.
            string userId = data["userID"].ToString();
            string appId = data["applicationID"].ToString();
            string price = data["amount"].ToString();
            string pDesc = data["productDesc"].ToString();
            string pName = data["productName"].ToString();
            string requestId = data["requestId"].ToString();
            string sign = data["sign"].ToString();
            CallPaymentJNI(userName, userId, appId, price, pDesc, pName, requestId, sign);
        });
    }

    public static void CallPaymentJNI(string userName, string userId, string appId, string price, string pDesc, string pName, string requestId, string sign)
    {
        // The order here differs from this method's parameter order: price, name, request id and
        // description come first, then user name, app id, user id, signature and mode.
        ExtendInterface.PaymentHuawei(price, pName, requestId, pDesc, userName, appId, userId, sign, ((int)Mode).ToString());
    }
}
