using System;

/// <summary>
/// 一条战队系统消息 (服务器以JSON推送, 见NotifyUnionSystemMsgResponse.systemMsgs)
/// </summary>
[Serializable()]
public class UnionSystemInfo<T> where T : AbstractUnionSysMsg
{
    public string id;
    /// <summary>
    /// T fixes which AbstractUnionSysMsg subclass sysMsg is read as.
    /// </summary>
    public T sysMsg;
}
