/*
 * Arms itself when the bound role uses a skill of type FIRESKILL. The next successful dart then
 * puts every hit target's common attack on cooldown for the configured time. The next dart result,
 * whether success or failure, disarms it, so a fire skill affects only one dart.
 */
using Table;
using Utils;
namespace War.BuffScript.Talent
{
    /// <summary>
    /// 飞镖结束后，技能cd时间改变
    /// </summary>
    public class FireItemSkillScript : BuffScriptLogic
    {
        public const int DART_CD_TIME_INDEX = 0;

        /// <summary>
        /// Set by a fire skill and cleared by the next dart result.
        /// </summary>
        bool __isActivate;
        public override void OnStart(int index)
        {
            base.OnStart(index);
            __isActivate = false;
            __bindRole.fireSkillHandler += OnFireSkill;
            __bindRole.roleDartOKHandler += OnCommonAttackOK;
            __bindRole.roleDartFailHandler += OnCommonAttackFail;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.fireSkillHandler -= OnFireSkill;
            __bindRole.roleDartOKHandler -= OnCommonAttackOK;
            __bindRole.roleDartFailHandler -= OnCommonAttackFail;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnFireSkill(int skillNodeIndex)
        {
            SkillTable skillTable = GameTableManager.instance.GetTable<SkillTable>();
            // Only skills whose table type is FIRESKILL arm it; other skills leave the flag as it
            // is.
            if (skillTable.configs[__bindRole.skillBag.skillNodes[skillNodeIndex].skillConfigIndex].lType == (int)SkillBag.SkillNode.Type.FIRESKILL)
                __isActivate = true;
        }

        void OnCommonAttackOK(System.Collections.Generic.List<LogicActionManager.RoleNode> targetNodes)
        {
            if (__isActivate)
            {
                WarRole warRole;
                for (int i = 0, nCnt = targetNodes.Count; i < nCnt ; i++)
                {
                    warRole = __mainLogic.warRoles[targetNodes[i].index];
                    // Targets with no common-attack slot (-1) are skipped.
                    if (warRole.skillBag.commonAttackNodeIndex == -1)
                        continue;

                    // Puts the target's common attack into the CD state with the first script
                    // value as its time.
                    warRole.skillBag.SetSkillNodeState(warRole.skillBag.commonAttackNodeIndex, SkillBag.SkillNode.State.CD, __currentScriptValues[DART_CD_TIME_INDEX].fValue);
                }
                
            }

            // Cleared even when the flag was already false, so every dart result resets the state.
            __isActivate = false;
        }

        void OnCommonAttackFail(WarRole warRole)
        {
            __isActivate = false;
        }
    }
}
