using System;

/// <summary>
/// 战队系统消息内容的基类 (UnionSystemInfo.sysMsg)
/// </summary>
[Serializable()]
public abstract class AbstractUnionSysMsg
{
}
