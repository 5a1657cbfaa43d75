/*
 * Handles the battle logic's targeting and HP changes. The query methods filter roles by a camp
 * bit mask and by distance, keep new results sorted nearest first, and can cap how many are
 * returned. The attack and damage methods all pass through __SubHP, which applies defence, damage
 * reduction and shields, records damage totals and hurt records for KillSystem, and kills the role
 * when its HP reaches zero. Every HP change goes through __SetHP, which notifies the actor and
 * handlers only when the value actually changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace War
{
    /// <summary>
    /// 逻辑动作：目标查找、伤害和治疗
    /// </summary>
    public class LogicActionManager
    {
        /// <summary>
        /// 查找到的目标
        /// </summary>
        public class RoleNode
        {
            public enum Type
            {
                TROOP = 1,          //角色
                TRAP = 2            //陷阱（index 为技能物件池下标）
            }

            public int index;
            public FFloat distance;
        }

        /// <summary>
        /// 相对来源阵营的目标阵营
        /// </summary>
        public enum LogicCampType
        {
            ENEMY = 1,
            TEAM = 2,
            ALL = 3
        }

        private WarLogic __mainLogic;
        /// <summary>
        /// This is set only while __SubHP runs inside __OnHit, so killWarRoleHandler can report
        /// which kind of attack made the kill. Damage from OnSubHP reports OTHER.
        /// </summary>
        private WarRole.SkillType __hitSkillType = WarRole.SkillType.OTHER;     //正在结算的伤害的技能类型

        public LogicActionManager(WarLogic mainLogic)
        {
            __mainLogic = mainLogic;
        }

        /// <summary>
        /// 查找范围内的角色（按距离由近到远）
        /// </summary>
        /// <param name="campMask">可选阵营的位掩码（第 camp 位）</param>
        /// <param name="exceptRoleIndex">排除的角色（-1 不排除）</param>
        /// <param name="isClear">是否先清空结果</param>
        public void GetTargetRoles(Vector3 center, FFloat radius, List<RoleNode> result, int targetCount, int roleNodeType,
            byte campMask, int attackType, int exceptRoleIndex, bool isClear)
        {
            // Without clearing, earlier entries stay untouched, and new entries are sorted only
            // among themselves from start onward.
            if (isClear) result.Clear();
            int start = result.Count;
            List<WarRole> roles = __mainLogic.warRoles;
            for (int i = 0; i < roles.Count; ++i)
            {
                WarRole role = roles[i];
                // Skipped roles are the excluded role, non-targetable roles, and camps above 7,
                // which have no bit in a byte mask. For example, mask 0b10 admits only camp 1.
                if (i == exceptRoleIndex || !role.isTarget || role.camp > 7 || (campMask & (1 << role.camp)) == 0) continue;
                FFloat distance = new FFloat(Vector3.Distance(center, role.GetPosition()));
                // The target's own radius extends the reach, so a role whose edge touches the
                // circle is included.
                if (distance <= radius + role.roleRadius) __Insert(result, start, i, distance);
            }
            // The new entries are trimmed to the nearest targetCount; a targetCount of 0 or less
            // means no limit.
            if (targetCount > 0 && result.Count - start > targetCount) result.RemoveRange(start + targetCount, result.Count - start - targetCount);
        }

        /// <summary>
        /// 按阵营关系查找范围内的角色或陷阱
        /// </summary>
        public void GetTargetFlagRoles(Vector3 center, int camp, FFloat radius, List<RoleNode> result, int roleNodeType,
            int logicCampType, int attackType, int sourceRoleIndex)
        {
            if (roleNodeType == (int)RoleNode.Type.TRAP)
            {
                // Traps come from the skill manager using the same camp mask. Roles below are
                // appended without clearing or a count limit, and the source role is excluded.
                __mainLogic.skillManager.GetTraps(center, radius, GetCampMask(camp, logicCampType), result);
                return;
            }
            GetTargetRoles(center, radius, result, 0, roleNodeType, GetCampMask(camp, logicCampType), attackType, sourceRoleIndex, false);
        }

        /// <summary>
        /// 查找移动物体（from -> to）扫过的角色
        /// </summary>
        public void GetTargetFlagRolesForMovedObjects(Vector3 from, Vector3 to, int sourceCamp, FFloat radius, List<RoleNode> result,
            int targetCount, int targetFlag, int attackType, int sourceRoleIndex)
        {
            int start = result.Count;
            byte campMask = GetCampMask(sourceCamp, targetFlag);
            List<WarRole> roles = __mainLogic.warRoles;
            for (int i = 0; i < roles.Count; ++i)
            {
                WarRole role = roles[i];
                if (i == sourceRoleIndex || !role.isTarget || role.camp > 7 || (campMask & (1 << role.camp)) == 0) continue;
                // The distance is measured to the nearest point on the swept segment, so anything
                // within radius of the path is caught.
                FFloat distance = DistanceToSegment(role.GetPosition(), from, to);
                if (distance <= radius + role.roleRadius) __Insert(result, start, i, distance);
            }
            if (targetCount > 0 && result.Count - start > targetCount) result.RemoveRange(start + targetCount, result.Count - start - targetCount);
        }

        /// <summary>
        /// 移动物体（from -> to）是否碰到目标角色
        /// </summary>
        /// <param name="rolesIsEmpty">目标角色已不存在（死亡）</param>
        public bool CheckRoleCollideForMovedObject(Vector3 from, Vector3 to, FFloat radius, int targetRoleIndex, out bool rolesIsEmpty)
        {
            // A negative target index counts as gone, and so does a role that is no longer
            // targetable.
            WarRole role = targetRoleIndex < 0 ? null : __mainLogic.warRoles[targetRoleIndex];
            rolesIsEmpty = role == null || !role.isTarget;
            if (rolesIsEmpty) return false;
            return DistanceToSegment(role.GetPosition(), from, to) <= radius + role.roleRadius;
        }

        /// <summary>
        /// 阵营关系 -> 阵营位掩码
        /// </summary>
        public static byte GetCampMask(int camp, int logicCampType)
        {
            // Camps outside 0 to 7 get no bit, so TEAM returns 0 and ENEMY returns all 255. For
            // example, camp 1 gives TEAM 0b00000010, ENEMY 0b11111101, and ALL or any other type
            // 255.
            byte self = (byte)(camp < 0 || camp > 7 ? 0 : 1 << camp);
            if (logicCampType == (int)LogicCampType.TEAM) return self;
            if (logicCampType == (int)LogicCampType.ENEMY) return (byte)(255 & ~self);
            return 255;
        }

        private static FFloat DistanceToSegment(Vector3 point, Vector3 from, Vector3 to)
        {
            Vector3 line = to - from;
            float length = Vector3.Dot(line, line);
            // The point is projected onto the segment, and t is clamped to the range 0 to 1 so the
            // nearest point stays between the ends. A zero-length segment measures from from. For
            // example, from (0,0,0) to (10,0,0) with point (4,3,0) gives t 0.4 and distance 3.
            float t = length <= 0 ? 0 : Mathf.Clamp01(Vector3.Dot(point - from, line) / length);
            return new FFloat(Vector3.Distance(point, from + line * t));
        }

        private static void __Insert(List<RoleNode> result, int start, int index, FFloat distance)
        {
            RoleNode node = new RoleNode();
            node.index = index;
            node.distance = distance;
            int i = result.Count;
            while (i > start && result[i - 1].distance > distance) --i;
            result.Insert(i, node);
        }

        /// <summary>
        /// 普通攻击（飞镖）
        /// </summary>
        public void OnAttack(int sourceRoleIndex, int targetRoleIndex)
        {
            WarRole source = __mainLogic.warRoles[sourceRoleIndex];
            // Common attacks add the dart bonus, which skill attacks do not get.
            int damage = source.initAttack + source.additionAttack + source.additionDartAttack;
            // A crit only rolls when the bonus is positive. The converted crit value acts as a
            // probability, because the draw lies between 0 and 1.
            bool isCrit = source.additionCritPercent > 0 && __mainLogic.logicRandom.NextFloat(0, 1) < source.additionCritPercent.toRoundFloat();
            if (isCrit)
            {
                // A crit doubles the damage with a left shift.
                damage <<= 1;
                if (source.roleActor != null) source.roleActor.PlayCritEffect();
            }
            __OnHit(source, targetRoleIndex, damage, isCrit, WarRole.SkillType.COMMON_ATTACK);
            // The target is read again after the hit, so the handler still gets the role if it has
            // just died.
            if (source.endAttackHandler != null) source.endAttackHandler(__mainLogic.warRoles[targetRoleIndex], sourceRoleIndex);
        }

        /// <summary>
        /// 攻击命中：受击方修改伤害，扣血后通知双方
        /// </summary>
        private void __OnHit(WarRole source, int targetRoleIndex, int damage, bool isCrit, WarRole.SkillType skillType)
        {
            WarRole target = __mainLogic.warRoles[targetRoleIndex];
            int sourceDamage = damage;
            // The target's handler may rewrite the damage by ref before it is applied.
            // sourceDamage keeps the value from before the handler for roleHitDamageHandler.
            if (target.roleChangedHitDamageHandler != null) target.roleChangedHitDamageHandler(source.index, ref damage);
            // The skill type is set only around __SubHP, so a kill inside it is tagged with this
            // type, and then it is reset.
            __hitSkillType = skillType;
            int destDamage = __SubHP(target, source.index, damage);
            __hitSkillType = WarRole.SkillType.OTHER;
            if (target.roleHitDamageHandler != null) target.roleHitDamageHandler(source.index, sourceDamage, destDamage, isCrit);
            if (source.roleSkillHitTargetRoleHandler != null) source.roleSkillHitTargetRoleHandler(targetRoleIndex, destDamage, isCrit, source.index);
        }

        public void OnSkillAttack(int sourceRoleIndex, int targetRoleIndex)
        {
            OnSkillAttack(sourceRoleIndex, targetRoleIndex, new FFloat(1));
        }

        /// <summary>
        /// 技能攻击（攻击力 * 技能倍率）
        /// </summary>
        public void OnSkillAttack(int sourceRoleIndex, int targetRoleIndex, FFloat skillMulti)
        {
            WarRole source = __mainLogic.warRoles[sourceRoleIndex];
            // Skill damage is (base attack + added attack) times the multiplier, converted with
            // toInt. It never crits and ignores the dart bonus. For example, 100 + 20 at 1.5 gives
            // 180.
            __OnHit(source, targetRoleIndex, ((source.initAttack + source.additionAttack) * skillMulti).toInt(), false, WarRole.SkillType.HERO_SKILL);
        }

        /// <summary>
        /// 按最大血量百分比扣血
        /// </summary>
        public void OnSubHPPercent(int targetRoleIndex, int sourceRoleIndex, FFloat percent)
        {
            // For example, maxHP 2000 at 0.1 requests 200 damage, before defence, reduction and
            // shields are applied.
            OnSubHP(targetRoleIndex, sourceRoleIndex, (__mainLogic.warRoles[targetRoleIndex].maxHP * percent).toInt());
        }

        /// <summary>
        /// 扣血（减防御、减伤、护盾），血量为0时角色被击杀
        /// </summary>
        public void OnSubHP(int targetRoleIndex, int sourceRoleIndex, int damage)
        {
            WarRole target = __mainLogic.warRoles[targetRoleIndex];
            // Direct HP loss is rewritten by the lose-HP handler, not by the hit-damage handler
            // that attacks use.
            if (target.roleChangedLoseHPHandler != null) target.roleChangedLoseHPHandler(sourceRoleIndex, ref damage);
            int lostHP = __SubHP(target, sourceRoleIndex, damage);
            WarRole source = sourceRoleIndex < 0 ? null : __mainLogic.warRoles[sourceRoleIndex];
            // Item hits report the HP actually lost after mitigation and shields.
            if (source != null && source.roleItemHitTargetRoleHandler != null) source.roleItemHitTargetRoleHandler(targetRoleIndex, lostHP, sourceRoleIndex);
        }

        /// <returns>实际扣掉的血量</returns>
        private int __SubHP(WarRole target, int sourceRoleIndex, int damage)
        {
            int targetRoleIndex = target.index;
            // Dead targets and damage of zero or less change nothing: no hurt record, no stats and
            // no handlers.
            if (target.isDead || damage <= 0) return 0;
            // Defence and damage reduction multiply together. For example, 200 damage with 0.25
            // defence and 0.2 reduction gives 120.
            damage = (damage * (1 - target.additionDefencePercent) * (1 - target.damageSubPercent)).toInt();
            // Shields absorb damage first. For example, a shield of 50 against 120 damage leaves
            // the shield at 0 and 70 damage.
            if (target.shieldValue > 0)
            {
                int absorb = Mathf.Min(target.shieldValue, damage);
                target.shieldValue -= absorb;
                damage -= absorb;
                if (target.shiledUsedHandler != null) target.shiledUsedHandler(target.shieldValue);
            }
            // Damage is capped at current HP, so the stats and the return value count only HP that
            // was really lost.
            damage = Mathf.Min(damage, target.hp);
            if (sourceRoleIndex >= 0)
            {
                WarPlayer sourcePlayer = __mainLogic.warRoles[sourceRoleIndex] as WarPlayer;
                if (sourcePlayer != null) sourcePlayer.currentUsefulDamage += damage;
                // A hurt record is made even when shields reduced the damage to zero.
                __mainLogic.warGameMode.killSystem.OnRoleHurt(sourceRoleIndex, targetRoleIndex);
            }
            WarPlayer targetPlayer = target as WarPlayer;
            if (targetPlayer != null) targetPlayer.currentBearDamage += damage;
            // HP is set before the kill, so HP handlers see the drop to zero first.
            __SetHP(target, target.hp - damage, sourceRoleIndex);
            if (target.hp > 0) return damage;
            // The kill goes through mainLogic.KillRole, and a negative source means there is no
            // killer.
            __mainLogic.KillRole(sourceRoleIndex, targetRoleIndex);
            WarRole killer = sourceRoleIndex >= 0 ? __mainLogic.warRoles[sourceRoleIndex] : null;
            // The killer's handler receives the skill type set by __OnHit, or OTHER when HP was
            // lost directly.
            if (killer != null && killer.killWarRoleHandler != null) killer.killWarRoleHandler(targetRoleIndex, __hitSkillType);
            return damage;
        }

        /// <summary>
        /// 加血（不超过最大血量）
        /// </summary>
        public void AddHP(int roleIndex, int hp)
        {
            WarRole role = __mainLogic.warRoles[roleIndex];
            if (role.isDead) return;
            // Healing is clamped to maxHP, and the role itself is reported as the source.
            __SetHP(role, Mathf.Min(role.maxHP, role.hp + hp), roleIndex);
        }

        /// <summary>
        /// 按最大血量百分比加血
        /// </summary>
        public void AddHPPercent(int roleIndex, FFloat percent)
        {
            // For example, maxHP 1500 at 0.2 heals 300, limited by maxHP.
            AddHP(roleIndex, (__mainLogic.warRoles[roleIndex].maxHP * percent).toInt());
        }

        private void __SetHP(WarRole role, int hp, int sourceRoleIndex)
        {
            int sourceHP = role.hp;
            role.hp = hp;
            // Unchanged HP is still written, but it triggers no actor update and no handler.
            if (sourceHP == hp) return;
            if (role.roleActor != null) role.roleActor.SetHP(sourceHP, hp);
            if (role.roleHPChangedHandler != null) role.roleHPChangedHandler(sourceHP, hp, sourceRoleIndex);
        }
    }
}
