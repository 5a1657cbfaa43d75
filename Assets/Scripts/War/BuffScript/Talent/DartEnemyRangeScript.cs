/*
 * Hooks the bound role's successful darts. When the common attack is a dart skill, it listens on
 * each hit target for the end of its repel, and at that moment drops a terrain item at the
 * target's position for the bound role. If the repel buff failed, the listeners are removed with
 * no item.
 */
using Table;
using War.SkillScript;
using War.AttackorScript;

namespace War.BuffScript.Talent
{
    public class DartEnemyRangeScript : BuffScriptLogic
    {
        public const int ADD_TERRAIN_ITEM_ID_INDEX = 0;

        int __terrainItemConfigIndex;
        public override void OnStart(int index)
        {
            base.OnStart(index);

            __bindRole.roleDartOKHandler += OnCommonAttackOK;

            // The first script value holds a terrain-item id; it is turned into a table index
            // once, at start.
            __terrainItemConfigIndex = GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[__currentScriptValues[ADD_TERRAIN_ITEM_ID_INDEX].nValue];
        }

        void OnCommonAttackOK(System.Collections.Generic.List<LogicActionManager.RoleNode> targetNodes)
        {
            // Looks up the config of the skill in the common-attack slot; the listeners are hooked
            // only if that skill uses the dart script type.
            SkillTable.Config skillConfig = GameTableManager.instance.GetTable<SkillTable>().configs[__bindRole.skillBag.skillNodes[__bindRole.skillBag.commonAttackNodeIndex].skillConfigIndex];
            if (skillConfig.scriptType == (int)SkillScriptType.SkillDart)
            {
                WarRole warRole;
                for (int i = 0, nCnt = targetNodes.Count; i < nCnt; i++ )
                {
                    warRole = __mainLogic.warRoles[targetNodes[i].index];
                    // Each target gets both listeners. Whichever fires first removes both, so each
                    // repel gives at most one item.
                    warRole.roleEndDartRepelHandler += OnRepelEnd;
                    warRole.roleEndDartRepelErrorHandler += OnRepelEndError;
                }
            }
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleDartOKHandler -= OnCommonAttackOK;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        //排斥状态AddBuff失败
        void OnRepelEndError(WarRole warRole)
        {
            warRole.roleEndDartRepelHandler -= OnRepelEnd;
            warRole.roleEndDartRepelErrorHandler -= OnRepelEndError;
        }

        //排斥状态结束
        void OnRepelEnd(WarRole warRole)
        {
            // The item belongs to the bound role's camp and index and is placed where the target
            // stands when its repel ends.
            SkillTerrainItemAttackor skillTerrainItemAttackor = __mainLogic.skillManager.CreateSkillTerrainAttackor(__terrainItemConfigIndex, __bindRole.camp, __bindRole.index);
            skillTerrainItemAttackor.position = warRole.GetPosition();
            __mainLogic.skillManager.AddSkillNode(skillTerrainItemAttackor);

            warRole.roleEndDartRepelHandler -= OnRepelEnd;
            warRole.roleEndDartRepelErrorHandler -= OnRepelEndError;
        }

    }
}
