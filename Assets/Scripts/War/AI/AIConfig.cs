/*
 * A Unity component loaded as an asset that holds the AI's attack reach and its attack cooldown in
 * seconds.
 */
using UnityEngine;

namespace War.AI
{
    /// <summary>
    /// AI配置：追视野（RoleTable.eyeRadius）内最近的敌人，贴近后按间隔普攻
    /// </summary>
    public class AIConfig : MonoBehaviour
    {
        public float attackDistance;        //攻击距离（两者碰撞半径之外）
        public float attackCD;              //攻击间隔（秒）
    }
}
