/*
 * Chooses the bomb spot for TransmitBombScript: a random targetable role outside the source role's
 * camp, or the bound role's own position when there is none.
 */
using System.Collections.Generic;
using UnityEngine;

namespace War.BuffScript
{
    /// <summary>
    /// 倒霉投弹：炸弹投在随机一个（倒霉的）来源角色的敌人身上，没有敌人时投在自己位置
    /// </summary>
    public class UnLuckyTransmitBombScript : TransmitBombScript
    {
        private List<int> __enemies = new List<int>();

        protected override Vector3 GetBombPosition()
        {
            int camp = __mainLogic.GetRoleCamp(__bindLogic.sourceRoleIndex);
            __enemies.Clear();
            for (int i = 0; i < __mainLogic.warRoles.Count; i++)
            {
                if (__mainLogic.warRoles[i].camp != camp && __mainLogic.warRoles[i].isTarget) __enemies.Add(i);
            }
            if (__enemies.Count == 0) return base.GetBombPosition();
            // NextFloat's result is truncated and then clamped. With 3 enemies, 2.7 picks slot 2,
            // and an exact 3 also gives slot 2.
            int index = Mathf.Min(__enemies.Count - 1, (int)__mainLogic.logicRandom.NextFloat(0, __enemies.Count));
            return __mainLogic.warRoles[__enemies[index]].GetPosition();
        }
    }
}
