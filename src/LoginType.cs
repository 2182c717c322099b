/// <summary>
/// Numbers 0 to 4 are explicit, so reordering members does not change the login kind a stored value
/// means.
/// </summary>
public enum LoginType
{
    /// <summary>
    /// 棋艺SDK
    /// </summary>
   godsdk = 0,
    /// <summary>
    /// 微博
    /// </summary>
    weibo = 1,
    /// <summary>
    /// 游客
    /// </summary>
    guest = 2,
    /// <summary>
    /// 手机号
    /// </summary>
    phone = 3,
    /// <summary>
    /// 微信
    /// </summary>
    weixin = 4,
}
