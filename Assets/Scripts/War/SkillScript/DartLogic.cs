/*
 * Common-attack dart skill. On result it puts a dart buff on its own role, marks the role as
 * attacking, and passes the dart's hit radius, target flag, target count and attack type to the
 * buff's DartScript. Hits and misses come back through the DartScript callbacks, which play hit
 * effects and forward to the role's dart handlers. Either end of the buff's timer, normal or
 * broken, clears the attack state again.
 */
using System.Collections.Generic;
using Table;
using Utils;
using War.BuffScript;

namespace War.SkillScript
{
    /// <summary>
    /// 普攻（飞镖）：转向范围内最近的敌人，给自己加飞镖冲刺buff；冲刺期间角色在攻击状态
    /// </summary>
    public class DartLogic : SkillScriptLogic
    {
        //0 - 飞镖buff id
        public const int DART_BUFF_ID_INDEX = 0;

        /// <summary>
        /// 飞镖的命中半径
        /// </summary>
        public FFloat currentDartRdius;
        private int __dartBuffConfigIndex;

        public override void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            base.OnBind(mainLogic, roleIndex, bagIndex);
            // The dart does its hitting from the buff, so the base class must not fire hit effects
            // on the chosen targets at result time.
            __isHitOnResult = false;
            currentDartRdius = __skillConfig.radius;
            // Converts the buff id in script value 0 into a BuffTable row index once, at bind
            // time, so each cast can pass the row index straight to AddBuffer.
            __dartBuffConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__scriptValues[DART_BUFF_ID_INDEX].nValue];
        }

        protected override bool __FindTargets()
        {
            // Runs the base search so the role still turns toward the first target in range, but
            // returns true even when nothing is in range, so the dart can be thrown at empty
            // space.
            base.__FindTargets();
            return true;
        }

        protected override void OnSkillResult()
        {
            base.OnSkillResult();
            // A result of -1 means no buff was added. The base call has already started the
            // cooldown, but no dart flies and the attack state is not set.
            int buffIndex = __mainLogic.bufferManager.AddBuffer(__dartBuffConfigIndex, __roleIndex, __roleIndex);
            if (buffIndex == -1) return;
            BuffScriptLogic script = __mainLogic.bufferManager.bufferPool[buffIndex].scriptLogic;
            if (!__bindRole.roleStateManager.HasState(ActionDisableTable.ActionType.ATTACK)) __bindRole.roleStateManager.AddState(ActionDisableTable.ActionType.ATTACK, true);
            // Removing before adding keeps exactly one subscription if this buff script already
            // carries the handler from an earlier cast.
            script.timeEndHandler -= __OnDartEnd;
            script.timeEndHandler += __OnDartEnd;
            script.timeBreakEndHandler -= __OnDartEnd;
            script.timeBreakEndHandler += __OnDartEnd;
            DartScript dart = script as DartScript;
            if (dart == null) return;
            // The radius is recomputed on every cast as the table radius plus the skill bag's
            // dartAdditionRange, e.g. 2 + 0.5 gives 2.5, and is kept in currentDartRdius.
            currentDartRdius = __skillConfig.radius + __bindRole.skillBag.dartAdditionRange;
            dart.SetCheckAttribute(currentDartRdius, __skillConfig.targetFlag, __skillConfig.targetCount, __skillConfig.attackType);
            dart.attackSuccessfulHandler = __OnDartOK;
            dart.attackFailHandler = __OnDartFail;
        }

        private void __OnDartOK(List<LogicActionManager.RoleNode> targetNodes)
        {
            __OnSkillHit(targetNodes);
            for (int i = 0; i < targetNodes.Count; ++i)
            {
                WarRole target = __mainLogic.warRoles[targetNodes[i].index];
                if (target.roleDarttedRepelHandler != null) target.roleDarttedRepelHandler(__bindRole, target);
            }
            if (__bindRole.roleDartOKHandler != null) __bindRole.roleDartOKHandler(targetNodes);
        }

        private void __OnDartFail()
        {
            if (__bindRole.roleDartFailHandler != null) __bindRole.roleDartFailHandler(__bindRole);
        }

        private void __OnDartEnd()
        {
            __bindRole.roleStateManager.AddState(ActionDisableTable.ActionType.ATTACK, false);
        }
    }
}
