using System;

/// <summary>
/// 战队的普通系统通知
/// </summary>
[Serializable()]
public class UnionSystemMsg : AbstractUnionSysMsg
{
    /// <summary>
    /// Only the text; unlike the chat message, it has no sender fields.
    /// </summary>
    public string content;
}
