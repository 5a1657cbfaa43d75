/*
 * Drives a player's role from a robot each logic frame. It finds the nearest visible enemy and
 * picks a game-mode goal, falling back to that enemy's position. It then steers or stops through
 * the role's NavAgent and presses every ready skill whose range reaches the enemy. It acts only
 * through the same turn, move, stop and skill calls as player input.
 */
namespace War.Robort
{
    using UnityEngine;
    using Utils;
    using Table;
    using War.GameMode;
    using War.GameMode.Logic;
    using SkillNode = War.SkillBag.SkillNode;

    /// <summary>
    /// 简单机器人：走向玩法目标（敌方旗子/扛旗回家、未占领的结界，没有目标时追最近的敌人），
    /// 敌人进入技能距离就放普攻、英雄技和道具技能。和玩家的帧输入一样只转向移动、停止和按技能，
    /// 在每个客户端的逻辑帧里运行，各端算出同样的结果
    /// </summary>
    public class SimpleRobort : Robort
    {
        private const float ARRIVE_DISTANCE = 0.5f;         //到达目标的距离

        public SimpleRobort(RobortManager owner, WarLogic mainLogic, string parameters) : base(owner, mainLogic)
        {
        }

        protected override void __Run(FFloat elapse)
        {
            WarPlayer player = __mainLogic.GetWarPlayerByIndex(__attachPlayerIndex);
            // A dead player is left untouched; not even Stop is called.
            if (player.isDead) return;
            WarRole enemy = __FindNearestEnemy(player);
            Vector3 target;
            // The game-mode goal takes priority over the enemy. With neither goal nor enemy, the
            // role stops.
            if (!__FindGoal(player, out target))
            {
                if (enemy == null)
                {
                    player.navAgent.Stop();
                    return;
                }
                target = enemy.GetPosition();
            }
            Vector3 direction = target - player.GetPosition();
            // Height is dropped so a y difference affects neither arrival nor facing.
            direction.y = 0;
            // Within 0.5 of the target the role stops, e.g. 0.3 away means Stop, and 0.8 away
            // means turn and move.
            if (direction.magnitude < ARRIVE_DISTANCE) player.navAgent.Stop();
            else
            {
                player.Rotate(direction);
                // Rotate(direction) updates currentRotate first, so Move keeps that same facing.
                player.navAgent.Move(player.currentRotate);
            }
            // Attacks run even while heading to a goal, so the robot fights on the way.
            if (enemy != null) __Attack(player, enemy);
        }

        /// <summary>
        /// 玩法目标：夺旗玩法为敌方旗子（扛着时为自己的旗点），Boss玩法为最近的未占领结界
        /// </summary>
        private bool __FindGoal(WarPlayer player, out Vector3 goal)
        {
            goal = Vector3.zero;
            TakeFlagGameMode flagMode = __mainLogic.warGameMode as TakeFlagGameMode;
            if (flagMode != null && flagMode.flagLogic != null)
            {
                // Flags are looked up in reverse camp order; with two flags, camp 0 targets
                // flags[1] and camp 1 targets flags[0].
                FlagLogic.Flag flag = flagMode.flagLogic.flags[flagMode.flagLogic.flags.Length - 1 - player.camp];
                if (!flag.isShow) return false;
                // The flag counts as taken when it is occupied by the player's own camp.
                bool isTaken = flag.isOccupy() && flag.ownerCamp == player.camp;
                // If a teammate carries the flag, there is no goal and the robot falls back to
                // chasing the enemy.
                if (isTaken && flag.ownerPlayerIndex != player.playerIndex) return false;
                // The carrier heads to its own camp's flag position. Everyone else heads to the
                // flag.
                goal = isTaken ? flagMode.config.flagPositions[player.camp] : flag.position;
                return true;
            }
            BossGameMode bossMode = __mainLogic.warGameMode as BossGameMode;
            if (bossMode == null || bossMode.flowerManager == null || !bossMode.flowerManager.isShow) return false;
            float minDistance = float.MaxValue;
            FlowerManager.Flower[] flowers = bossMode.flowerManager.currentFlowers;
            for (int i = 0; i < flowers.Length; ++i)
            {
                float distance = Vector3.Distance(flowers[i].position, player.GetPosition());
                // Completed flowers are skipped, and a strict closer-than test keeps the first of
                // equally near flowers.
                if (flowers[i].isComplete || distance >= minDistance) continue;
                minDistance = distance;
                goal = flowers[i].position;
            }
            // Returns false when every flower is complete or the list is empty, because
            // minDistance is then never lowered.
            return minDistance < float.MaxValue;
        }

        /// <summary>
        /// 最近的看得见的敌人（含Boss）
        /// </summary>
        private WarRole __FindNearestEnemy(WarPlayer player)
        {
            WarRole ret = null;
            float minDistance = float.MaxValue;
            for (int i = 0; i < __mainLogic.warRoles.Count; ++i)
            {
                WarRole role = __mainLogic.warRoles[i];
                // Same-camp, non-targetable and sneaking roles are ignored, which also excludes
                // the player itself.
                if (role.camp == player.camp || !role.isTarget || role.isSneak) continue;
                float distance = Vector3.Distance(role.GetPosition(), player.GetPosition());
                // Ties keep the earlier role in warRoles.
                if (distance >= minDistance) continue;
                minDistance = distance;
                ret = role;
            }
            return ret;
        }

        /// <summary>
        /// 敌人在技能距离内（无距离的技能按普攻距离）就按下可用的技能
        /// </summary>
        private void __Attack(WarPlayer player, WarRole enemy)
        {
            SkillTable table = GameTableManager.instance.GetTable<SkillTable>();
            SkillNode common = player.skillBag.GetCommonAttackNode();
            // Without a common attack, the fallback range is 0, so zero-range skills fire only at
            // contact.
            FFloat commonDistance = common == null ? new FFloat(0) : table.configs[common.skillConfigIndex].distance;
            // Distance is measured to the enemy's edge: 3.0 between centers with radius 0.5 gives
            // 2.5.
            FFloat distance = new FFloat(Vector3.Distance(enemy.GetPosition(), player.GetPosition())) - enemy.roleRadius;
            for (int i = 0; i < player.skillBag.skillNodes.Length; ++i)
            {
                SkillNode node = player.skillBag.skillNodes[i];
                // Only FIRE_ENABLE and MULTIPLY slots are tried; && binds tighter than ||, so null
                // slots are skipped first.
                if (node == null || node.state != SkillNode.State.FIRE_ENABLE && node.state != SkillNode.State.MULTIPLY) continue;
                FFloat range = table.configs[node.skillConfigIndex].distance;
                // A range of 0 or less borrows the common attack range. E.g. range 0, common 2 and
                // distance 1.5 fires. Several slots may fire in one frame.
                if (distance <= (range > 0 ? range : commonDistance)) player.skillBag.FireSkill(i);
            }
        }
    }
}
