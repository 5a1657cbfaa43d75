using System;

/// <summary>
/// 申请加入战队的系统消息: actionType 0 待处理, 1 已同意, 2 已拒绝
/// </summary>
[Serializable()]
public class UnionAddSystemMsg : AbstractUnionSysMsg
{
    /// <summary>
    /// Field names are the JSON keys; renaming one stops that field from being filled.
    /// </summary>
    public int actionType;
    public string playerId;
    public string playerHead;
    public string playerName;
    public string addText;
    public string managerName;
}
