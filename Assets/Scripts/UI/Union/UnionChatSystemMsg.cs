/*
 * A chat entry in the union channel, with the sender's id, name and head.
 */
using System;

/// <summary>
/// 战队频道的聊天消息
/// </summary>
[Serializable()]
public class UnionChatSystemMsg : AbstractUnionSysMsg
{
    public string content;
    public string playerId;
    public string playerName;
    public string playerHead;
}
