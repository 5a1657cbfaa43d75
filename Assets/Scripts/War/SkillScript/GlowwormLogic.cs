/*
 * Stacks a self buff. Each cast adds the buff from script value 0 and counts one more layer, up to
 * the cap in script value 1. IsMaxBuffLayerCount reports when the cap is reached while that same
 * buff is still live in the pool.
 */
namespace War.SkillScript
{
    /// <summary>
    /// 萤火虫：每次释放给自己的buff叠一层（0 - buffConfigId，1 - 最大层数）
    /// </summary>
    public class GlowwormLogic : SkillScriptLogic
    {
        public const int BUFF_CONFIG_ID_INDEX = 0;
        public const int MAX_LAYER_COUNT_INDEX = 1;
        private int __buffConfigIndex;
        private int __buffIndex = -1;
        private int __layerCount;

        public override void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            base.OnBind(mainLogic, roleIndex, bagIndex);
            __buffConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue];
        }

        protected override void OnSkillResult()
        {
            base.OnSkillResult();
            int index = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __roleIndex, __roleIndex);
            // A different slot index means a fresh buff, so counting restarts. With a cap of 3 and
            // the same index each time, casts give 1, 2, 3, 3. A -1 result resets the count to 0
            // and adds nothing.
            if (index != __buffIndex) __layerCount = 0;
            __buffIndex = index;
            if (index != -1 && __layerCount < __scriptValues[MAX_LAYER_COUNT_INDEX].nValue) ++__layerCount;
        }

        /// <summary>
        /// buff是否叠满
        /// </summary>
        public bool IsMaxBuffLayerCount()
        {
            return __buffIndex != -1 && !__mainLogic.bufferManager.bufferPool[__buffIndex].isRemoved && __layerCount >= __scriptValues[MAX_LAYER_COUNT_INDEX].nValue;
        }
    }
}
