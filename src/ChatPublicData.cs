/*
 * Carries one public chat entry: sender mid, name, user type, system-or-player kind and text.
 */
using System;
public enum SenderType
{
    /// <summary>
    /// 系统信息
    /// </summary>
    SystemMessage,
    /// <summary>
    /// 玩家信息
    /// </summary>
    PlayerMessage
}
public struct ChatPublicData
{
    public int Mid;
    public String Name;
    public int UserType;
    public SenderType MsgType;
    public String Message;
}
