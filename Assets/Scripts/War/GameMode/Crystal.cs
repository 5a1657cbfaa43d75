/*
 * Plain data for a capturable point: its position, whether it is active, and its owning camp.
 */
using UnityEngine;

namespace War.GameMode
{
    /// <summary>
    /// 水晶（可被阵营占领的据点）
    /// </summary>
    public class Crystal
    {
        public Vector3 position;
        public bool isActivate;
        public int ownerCamp;                       //0、1 为队伍，其他为中立
    }
}
