/*
 * While the buff lasts, the role uses the flying action layer from [0], can cross hazards, and has
 * its close-attack shift flag turned off. On time-out it turns hazard crossing off and adds the
 * landing buff from [1] to itself. OnEnd removes the flying layer, turns hazard crossing off and
 * returns the role to its default animation.
 */
using Table;

namespace War.BuffScript
{
    /// <summary>
    /// 甲虫飞行：飞行动作层、可以越过障碍；正常结束时加上落地buff
    /// </summary>
    public class BeetleFlyScript : BuffScriptLogic
    {
        public const int FLY_LAYER_SET_INDEX = 0;
        public const int DOWN_BUFF_ID_INDEX = 1;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.roleActor.AddActionLayerIndex(__currentScriptValues[FLY_LAYER_SET_INDEX].nValue);
            __bindRole.SetAcrossHazardEnable(true);
            __bindRole.SetFlag(WarRole.RoleFlagIndex.CLOSE_ATTACK_SHIFT, false);
        }

        protected override void OnTimeEnd()
        {
            base.OnTimeEnd();
            // Hazard crossing is turned off before the landing buff is added, so the landing buff
            // starts on a grounded role.
            __bindRole.SetAcrossHazardEnable(false);
            // The landing buff uses the bound role as both its source and its target.
            __mainLogic.bufferManager.AddBuffer(GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[DOWN_BUFF_ID_INDEX].nValue],
                __bindRole.index, __bindRole.index, true);
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.SetAcrossHazardEnable(false);
            __bindRole.roleActor.RemoveActionLayerIndex(__currentScriptValues[FLY_LAYER_SET_INDEX].nValue);
            __bindRole.PlayDefault();
        }
    }
}
