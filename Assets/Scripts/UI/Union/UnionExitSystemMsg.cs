/*
 * Serializable union system message carrying one player's id and name.
 */
using System;
using UnityEngine;

[Serializable()]
public class UnionExitSystemMsg : AbstractUnionSysMsg
{
    [SerializeField]
    public string playerId;

    [SerializeField]
    public string playerName;
}
