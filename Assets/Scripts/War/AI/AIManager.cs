/*
 * Drives one role each frame toward the nearest enemy it can see, and attacks that enemy on a
 * cooldown. LoadConfig must run before Run, because it stores the shared WarLogic, loads the
 * config and creates the AI object. Each Run counts down the attack timer and picks a target with
 * __FindTarget. It then turns the role toward the target and either moves forward or stops. When
 * the role is close enough, it plays the attack action and reports the hit to the logic action
 * manager.
 */
using Table;
using UnityEngine;
using Utils;

namespace War.AI
{
    /// <summary>
    /// AI管理：按配置驱动一个角色，走向视野内最近的敌人并攻击
    /// </summary>
    public class AIManager
    {
        /// <summary>
        /// 受AI控制的对象
        /// </summary>
        public AIObject aiObject { get; private set; }

        private AIConfig __config;
        private WarLogic __mainLogic;
        /// <summary>
        /// Counts down by elapse on every live frame, whether or not there is a target. An attack
        /// can therefore fire as soon as the role reaches its target, if the cooldown has already
        /// run out.
        /// </summary>
        private FFloat __attackTime;                //距下次可以攻击的时间

        /// <summary>
        /// 加载AI配置（Resources 下的配置）
        /// </summary>
        /// <param name="roleIndex">控制的角色（-1 暂无）</param>
        public void LoadConfig(string aiConfigName, int roleIndex, WarLogic mainLogic)
        {
            __mainLogic = mainLogic;
            __config = Resources.Load<AIConfig>(aiConfigName);
            aiObject = new AIObject();
            aiObject.roleIndex = roleIndex;
        }

        public void Run(FFloat elapse)
        {
            // An index of -1 means no role is attached, so the AI does nothing.
            if (aiObject.roleIndex == -1) return;
            WarRole role = __mainLogic.warRoles[aiObject.roleIndex];
            if (role.isDead) return;
            __attackTime -= elapse;
            WarRole target = __FindTarget(role);
            if (target == null)
            {
                role.navAgent.Stop();
                return;
            }
            Vector3 direction = target.GetPosition() - role.GetPosition();
            role.Rotate(direction);
            // This is the gap between the two collision edges: center distance minus both radii.
            // For example, distance 5 with radii 1 and 1.5 gives a gap of 2.5. With attackDistance
            // 2 the role keeps moving; with 3 it stops.
            if (new FFloat(direction.magnitude) - role.roleRadius - target.roleRadius > __config.attackDistance)
            {
                // Moves along currentRotate, which the Rotate call just above has pointed at the
                // target.
                role.navAgent.Move(role.currentRotate);
                return;
            }
            role.navAgent.Stop();
            // The role is already stopped and facing the target. It attacks only when the cooldown
            // has elapsed and its role state allows the ATTACK action.
            if (__attackTime > 0 || !role.roleStateManager.IsActionEnable(ActionDisableTable.ActionType.ATTACK)) return;
            __attackTime = new FFloat(__config.attackCD);
            // The animation plays only when a visual actor exists. The logic attack below is sent
            // either way.
            if (role.roleActor != null) role.roleActor.PlayAction(WarRole.ATTACK_ACTION_INDEX, false);
            __mainLogic.logicActionManager.OnAttack(role.index, target.index);
        }

        /// <summary>
        /// 视野内最近的敌方角色
        /// </summary>
        private WarRole __FindTarget(WarRole role)
        {
            FFloat eyeRadius = GameTableManager.instance.GetTable<RoleTable>().configs[role.configIndex].eyeRadius;
            WarRole ret = null;
            // The search starts at the eye radius, so an enemy farther away than that is never
            // picked. An enemy exactly at the radius still qualifies. Because the check is
            // strictly greater, ties go to the later role in the list: with eyeRadius 10 and two
            // enemies at 8, the second one is returned. This distance is measured center to
            // center, not edge to edge.
            FFloat minDistance = eyeRadius;
            for (int i = 0; i < __mainLogic.warRoles.Count; ++i)
            {
                WarRole other = __mainLogic.warRoles[i];
                // Skips the role's own camp, which includes the role itself, and any role that
                // cannot be targeted.
                if (other.camp == role.camp || !other.isTarget) continue;
                FFloat distance = new FFloat(Vector3.Distance(other.GetPosition(), role.GetPosition()));
                if (distance > minDistance) continue;
                minDistance = distance;
                ret = other;
            }
            return ret;
        }
    }
}
