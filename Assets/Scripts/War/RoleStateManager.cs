/*
 * Tracks stacked role states as a counter per ActionType. An action is allowed unless some state
 * with a positive count is marked in ActionDisableTable as disabling it.
 */
using Table;

namespace War
{
    /// <summary>
    /// 角色状态（可叠加计数），状态禁止的行为见 ActionDisableTable
    /// </summary>
    public class RoleStateManager
    {
        /// <summary>
        /// Indexed by the enum's integer value, so ActionType values must run from 0 to count-1.
        /// </summary>
        private int[] __stateCounts = new int[System.Enum.GetValues(typeof(ActionDisableTable.ActionType)).Length];

        /// <summary>
        /// 加上（true）或去掉（false）一层状态
        /// </summary>
        public void AddState(ActionDisableTable.ActionType type, bool value)
        {
            // Removing at zero is ignored, so counts never go negative. Two adds and one remove
            // leave the state active.
            if (value) ++__stateCounts[(int)type];
            else if (__stateCounts[(int)type] > 0) --__stateCounts[(int)type];
        }

        public bool HasState(ActionDisableTable.ActionType type)
        {
            return __stateCounts[(int)type] > 0;
        }

        /// <summary>
        /// 当前状态下是否可以做某行为
        /// </summary>
        public bool IsActionEnable(ActionDisableTable.ActionType action)
        {
            ActionDisableTable table = GameTableManager.instance.GetTable<ActionDisableTable>();
            for (int i = 0; i < __stateCounts.Length; ++i)
            {
                // Any single active state that disables the action is enough to return false.
                if (__stateCounts[i] > 0 && table.IsDisable((ActionDisableTable.ActionType)i, action)) return false;
            }
            return true;
        }
    }
}
