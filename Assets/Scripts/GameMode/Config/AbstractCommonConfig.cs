/*
 * Holds inspector-set values for a game mode: spawn points, the winning score, the revive delay,
 * and spawn times, positions and item ids for three kinds of pickups.
 */
using UnityEngine;

/// <summary>
/// 通用玩法配置：出生点、胜利分数、复活时间、道具刷新
/// </summary>
public class AbstractCommonConfig : MonoBehaviour
{
    public Vector3[] startPosition;
    public int maxScore;
    public float playerReliveTime;

    public float addHPItemStartRefreshTime;
    public float addHPItemRefreshCD;
    public Vector3[] addHPItemPositions;
    public int addHPItemId;

    public float bigAddHPItemRefreshTime;
    public Vector3[] bigAddHPItemPositions;
    public int bigAddHPItemId;

    public float addRoleItemStartRefreshTime;
    public float addRoleItemRefreshTime;
    public Vector3[] addRoleItemPositions;
    public int addRoleItemId;
}
