/*
 * Base skill script that drives one skill slot through its states. Fire checks the slot and picks
 * targets, moving FIRE_ENABLE to DELAY. Run counts the wind-up down to a result, and the result
 * moves the slot to RUNNING. The base OnSkillResult then puts it into CD, which Run counts back to
 * FIRE_ENABLE. Subclasses override OnSkillResult for the effect and call the base to finish. They
 * may also open a MULTIPLY window in which a second Fire repeats the result on the same targets
 * without a new wind-up. State and timer live on the shared SkillBag.SkillNode.
 */
using System.Collections.Generic;
using Table;
using Utils;
using War.Actor;
using State = War.SkillBag.SkillNode.State;

namespace War.SkillScript
{
    /// <summary>
    /// 技能脚本：选目标、前摇、结果、冷却；子类在 OnSkillResult 里做技能效果，调用基类即结束技能
    /// </summary>
    public class SkillScriptLogic
    {
        public const int SELF_TARGET_FLAG = 0;

        protected WarLogic __mainLogic;
        protected WarRole __bindRole;
        protected int __roleIndex;
        protected int skillBagIndex;
        protected SkillTable.Config __skillConfig;
        protected ScriptValue[] __scriptValues;
        protected List<LogicActionManager.RoleNode> __skillTargets = new List<LogicActionManager.RoleNode>();
        protected ISkillActor __skillActor;
        /// <summary>
        /// 技能结果直接命中选中的目标（选自己的技能、飞镖和子弹不算）
        /// </summary>
        protected bool __isHitOnResult;
        private SkillBag.SkillNode __node;

        public virtual void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            __mainLogic = mainLogic;
            __roleIndex = roleIndex;
            skillBagIndex = bagIndex;
            __bindRole = mainLogic.warRoles[roleIndex];
            __node = __bindRole.skillBag.skillNodes[bagIndex];
            __skillConfig = GameTableManager.instance.GetTable<SkillTable>().configs[__node.skillConfigIndex];
            __scriptValues = __skillConfig.scriptValues;
            __skillActor = mainLogic.actorFactory.CreateSkillAcor(__node.skillConfigIndex, roleIndex);
            // Any non-self target flag makes results hit the chosen targets. Subclasses such as
            // DartLogic turn this off after calling the base.
            __isHitOnResult = __skillConfig.targetFlag != SELF_TARGET_FLAG;
        }

        /// <summary>
        /// 按下技能：可再次释放时直接出结果，否则选目标开始前摇
        /// </summary>
        /// <returns>是否放出</returns>
        public bool Fire()
        {
            // In the re-cast window no action or target check runs. The stored __skillTargets from
            // the first cast are hit again, and because the state is still MULTIPLY during
            // __OnSkillHit, the second hit effect is used.
            if (__node.state == State.MULTIPLY)
            {
                if (__isHitOnResult) __OnSkillHit(__skillTargets);
                OnSkillResult();
                return true;
            }
            // On a failed check nothing changes: the slot keeps its state and false goes back to
            // the caller.
            if (__node.state != State.FIRE_ENABLE || !__IsActionEnable() || !__FindTargets()) return false;
            __node.state = State.DELAY;
            __node.time = __skillConfig.delayTime;
            if (__bindRole.roleActor != null) __bindRole.roleActor.PlayAction(__IsCommonAttack() ? WarRole.ATTACK_ACTION_INDEX : WarRole.SKILL_ACTION_INDEX, false);
            if (__skillActor != null) __skillActor.OnFire();
            if (__bindRole.fireSkillHandler != null) __bindRole.fireSkillHandler(skillBagIndex);
            // A delayTime of zero or less gives the result within this same call instead of
            // waiting for a frame.
            if (__node.time <= 0) __OnResult();
            return true;
        }

        /// <summary>
        /// 逻辑帧：前摇、可再次释放和冷却计时
        /// </summary>
        public void Run(FFloat elapse)
        {
            if (__node.state == State.DELAY)
            {
                // If the role loses the ability to act during the wind-up, the skill is cancelled
                // back to FIRE_ENABLE with no cooldown.
                if (!__IsActionEnable())
                {
                    __node.state = State.FIRE_ENABLE;
                    if (__skillActor != null) __skillActor.OnSkillBreak();
                    return;
                }
                __node.time -= elapse;
                // Progress is the time spent so far, e.g. delayTime 0.5 with 0.2 left reports 0.3.
                if (__skillActor != null) __skillActor.OnDelayTimeUpdate((__skillConfig.delayTime - __node.time).toRoundFloat());
                if (__node.time <= 0) __OnResult();
            }
            else if (__node.state == State.CD || __node.state == State.MULTIPLY)
            {
                __node.time -= elapse;
                if (__node.time > 0) return;
                // Leftover negative time is dropped rather than carried into the next state. CD
                // ends in FIRE_ENABLE, and an expired MULTIPLY window ends in RUNNING.
                __node.time = 0;
                __node.state = __node.state == State.CD ? State.FIRE_ENABLE : State.RUNNING;
            }
        }

        /// <summary>
        /// 选目标：targetFlag 0 为自己，否则 distance 内最近的 targetCount 个（并转向第一个）；targetCount 为0时不需要目标
        /// </summary>
        protected virtual bool __FindTargets()
        {
            __skillTargets.Clear();
            if (__skillConfig.targetFlag == SELF_TARGET_FLAG)
            {
                LogicActionManager.RoleNode self = new LogicActionManager.RoleNode();
                self.index = __roleIndex;
                __skillTargets.Add(self);
                return true;
            }
            __mainLogic.logicActionManager.GetTargetFlagRoles(__bindRole.GetPosition(), __bindRole.camp, __skillConfig.distance, __skillTargets,
                (int)LogicActionManager.RoleNode.Type.TROOP, __skillConfig.targetFlag, __skillConfig.attackType, __roleIndex);
            // A targetCount of 0 keeps every match. Otherwise the list is cut to the first
            // targetCount entries, e.g. 5 found with targetCount 2 keeps entries 0 and 1.
            if (__skillConfig.targetCount > 0 && __skillTargets.Count > __skillConfig.targetCount)
                __skillTargets.RemoveRange(__skillConfig.targetCount, __skillTargets.Count - __skillConfig.targetCount);
            if (__skillTargets.Count > 0) __bindRole.Rotate(__mainLogic.warRoles[__skillTargets[0].index].GetPosition() - __bindRole.GetPosition());
            // With targetCount 0 the skill may fire even when nothing is in range.
            return __skillTargets.Count > 0 || __skillConfig.targetCount == 0;
        }

        /// <summary>
        /// 技能结果；基类结束技能：进入冷却，道具技能用完即移除
        /// </summary>
        protected virtual void OnSkillResult()
        {
            // The item skill slot does not cool down. It is handed back to the skill bag, but only
            // while this node still occupies the slot, so a slot that now holds a different node
            // is left alone.
            if (skillBagIndex == (int)SkillBag.SkillNode.Type.FIRESKILL)
            {
                if (__bindRole.skillBag.skillNodes[skillBagIndex] == __node) __bindRole.skillBag.OnItemSkillEnd();
                return;
            }
            __node.state = State.CD;
            __node.time = __skillConfig.cdTime;
        }

        /// <summary>
        /// 技能保持可再次释放 keepTime 秒
        /// </summary>
        protected void StartMultiplyKeepTime(FFloat keepTime)
        {
            // Subclasses call this to keep the slot re-castable: Run counts keepTime down, and
            // Fire repeats the result until the time runs out.
            __node.state = State.MULTIPLY;
            __node.time = keepTime;
        }

        protected void EndMultiplyKeepTime()
        {
            // Ends the window early. It acts only while the slot is still in MULTIPLY, so a CD or
            // FIRE_ENABLE state is not overwritten.
            if (__node.state == State.MULTIPLY) __node.state = State.RUNNING;
        }

        /// <summary>
        /// 命中目标：目标身上的命中特效，再次释放时用第二个特效
        /// </summary>
        protected void __OnSkillHit(List<LogicActionManager.RoleNode> targetNodes)
        {
            if (__skillActor == null) return;
            ISkillMulityHitActor hitActor = __skillActor.GetSkillHitActor() as ISkillMulityHitActor;
            // Index 1 selects the re-cast hit effect and index 0 the first one. Only hit actors
            // that support several effects are told.
            if (hitActor != null) hitActor.SetUsedIndex(__node.state == State.MULTIPLY ? 1 : 0);
            __skillActor.OnSkillHit(targetNodes);
        }

        public virtual void Destroy()
        {
            if (__skillActor != null) __skillActor.Destroy();
            __skillActor = null;
        }

        private bool __IsCommonAttack()
        {
            return skillBagIndex == (int)SkillBag.SkillNode.Type.COMMON_ATTACK;
        }

        private bool __IsActionEnable()
        {
            // The common attack slot is gated by the ATTACK action, and every other slot by SKILL.
            return __bindRole.roleStateManager.IsActionEnable(__IsCommonAttack() ? ActionDisableTable.ActionType.ATTACK : ActionDisableTable.ActionType.SKILL);
        }

        private void __OnResult()
        {
            // RUNNING is set before the hit, so the first hit effect is chosen, and before
            // OnSkillResult, so the base or a subclass can move it on to CD or MULTIPLY.
            __node.state = State.RUNNING;
            if (__skillActor != null) __skillActor.OnSkillResult();
            if (__isHitOnResult) __OnSkillHit(__skillTargets);
            OnSkillResult();
        }
    }
}
