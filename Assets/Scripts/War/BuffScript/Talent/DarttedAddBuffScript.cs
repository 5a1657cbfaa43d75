/*
 * Counts how many times the bound role's dart repel event fires. Each time the count reaches the
 * configured maximum, it adds a configured buff to the role itself and starts counting again.
 */
using War.SkillScript;
using Utils;
using Table;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 投掷次数最大时，添加一个Buff
    /// </summary>
    public class DarttedAddBuffScript : BuffScriptLogic
    {
        public const int ADD_BUFF_ID_INDEX = 0;
        public const int MAX_DARTTED_TIMES_INDEX = 1;

        int __buffConfigIndex;
        /// <summary>
        /// Repels counted since the last buff was added; it starts at zero.
        /// </summary>
        int __darttedRepelCount;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.roleDarttedRepelHandler += OnDarttedRepel;
            __darttedRepelCount = 0;

            __buffConfigIndex = GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__currentScriptValues[ADD_BUFF_ID_INDEX].nValue];
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleDarttedRepelHandler -= OnDarttedRepel;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnDarttedRepel(WarRole sourceRole, WarRole warRole)
        {
            __darttedRepelCount++;
            // Exact match and then reset, so with a maximum of 3 the buff is added on the 3rd,
            // 6th, and 9th repel. A maximum of zero or less never matches.
            if (__darttedRepelCount == __currentScriptValues[MAX_DARTTED_TIMES_INDEX].nValue)
            {
                __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __bindRole.index, true);
                __darttedRepelCount = 0;
            }
        }
    }
}
