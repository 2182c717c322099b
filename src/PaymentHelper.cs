/*
 * Decides which payment modes apply on this device and routes a purchase to the class for its
 * mode. IsFilterMode checks a mode against the list held in AppController's XData, and
 * IsPaymentSms marks six modes. IsSupportSms accepts those same six only when the device SIM
 * matches the network tied to each. CreatePayment switches on the mode number and calls that
 * class's CreatePayment, which only starts the order request.
 */
using System;

public class PaymentHelper
{
    public static bool IsFilterMode(int mode)
    {
        XGameData data = AppController.Instance.XData;
        // A null list counts as not filtered, and IndexOf returns -1 for a mode absent from the
        // list.
        if (null != data.FilterPayModes && data.FilterPayModes.IndexOf(mode) != -1)
        {
            return true;
        }
        return false;
    }
    public static bool IsPaymentSms(int mode)
    {
        if (mode == (int)PaymentMode.AiYouXi || mode == (int)PaymentMode.HuaFuBao || mode == (int)PaymentMode.UnicomWO
            || mode == (int)PaymentMode.TelcomTY || mode == (int)PaymentMode.MobileMM || mode == (int)PaymentMode.YiDongJiDi)
        {
            return true;
        }
        return false;
    }
    public static bool IsSupportSms(int mode)
    {
        // Three modes need a Mobile SIM, UnicomWO needs Unicom and two need Telcom. For example
        // MobileMM on a Unicom SIM returns false.
        if (mode == (int)PaymentMode.HuaFuBao || mode == (int)PaymentMode.MobileMM || mode == (int)PaymentMode.YiDongJiDi)
        {
            return AppConfig.Instance.DeviceSim == SimNetwork.Mobile;
        }
        else if (mode == (int)PaymentMode.UnicomWO)
        {
            return AppConfig.Instance.DeviceSim == SimNetwork.Unicom;
        }
        else if (mode == (int)PaymentMode.AiYouXi || mode == (int)PaymentMode.TelcomTY)
        {
            return AppConfig.Instance.DeviceSim == SimNetwork.Telcom;
        }
        else
        {
            // Every other mode returns false here, whatever the SIM.
            return false;
        }
    }

    public static void CreatePayment(int mode, IProductData product)
    {
        // The switch ends once the order request is sent. Failure messages and the native payment
        // come later from the chosen class's callback.
        switch (mode)
        {
            case (int)PaymentMode.MobileMM:
                MobileMMConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.UnicomWO:
                UnicomWOConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.AiYouXi:
                AiYouXiConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.Alipay:
                AilpayConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.UnionPay:
                UnionPayConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.HuaWei:
                HuaweiConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.Qihu360:
                Qihu360Config.CreatePayment(product);
                break;
            case (int)PaymentMode.Oppo:
                OppoConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.Lenovo:
                LenovoConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.Anzhi:
                AnzhiConfig.CreatePayment(product);
                break;
            case (int)PaymentMode.IOS:
                IOSConfig.CreatePayment(product);
                break;
            // Modes with no case here, including HuaFuBao, TelcomTY and YiDongJiDi, broadcast a
            // goods error and create no order.
            default:
                UIManager.Instance.Message.Boardcast("pay_goods_error");
                break;
        }
    }
}
