/*
 * Defines two protocol group codes, main and sub, both equal to 1.
 */
namespace Elvevex.Net
{
    public enum ServerVersion
    {
        /// <summary>
        /// 当前协议组编号
        /// </summary>
        SERVER_MAINCODE = 1,
        SERVER_SUBCODE = 1,
    }
}
