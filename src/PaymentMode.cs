/// <summary>
/// Payment channels, each with a fixed, non-sequential integer id, so a channel is identified by
/// value rather than by declaration order.
/// </summary>
public enum PaymentMode
{
    MobileMM = 218,
    HuaFuBao = 35,
    YiDongJiDi = 292,
    UnicomWO = 109,
    TelcomTY = 117,
    AiYouXi = 34,
    HuaWei = 110,
    Qihu360 = 136,
    Alipay = 244,
    Weixin = 171,
    UnionPay = 198,
    Oppo = 215,
    Lenovo = 127,
    Anzhi = 238,
    IOS = 99
}
