/*
 * Maps each role state to the actions that state forbids, with the state's ActionType value used
 * as the row id, and answers whether a given state blocks a given action.
 */
namespace Table
{
    /// <summary>
    /// 角色状态禁止的行为表
    /// </summary>
    public class ActionDisableTable : ConfigTable<ActionDisableTable.Config>
    {
        /// <summary>
        /// 角色状态/行为
        /// </summary>
        public enum ActionType
        {
            MOVE = 0,
            ATTACK = 1,
            SKILL = 2,
            REPEL = 3,
            DIE = 4
        }

        /// <summary>
        /// id 为状态 (int)ActionType
        /// </summary>
        public class Config : TableConfig
        {
            public ActionType[] disableActions;     //该状态下不能做的行为
        }

        /// <summary>
        /// 指定状态是否禁止某行为
        /// </summary>
        public bool IsDisable(ActionType state, ActionType action)
        {
            int index;
            // Returns false when no row exists for the state; otherwise it searches that row's
            // list linearly. For example, a DIE row listing MOVE and ATTACK makes IsDisable(DIE,
            // ATTACK) true and IsDisable(DIE, SKILL) false.
            return indexMap.TryGetValue((int)state, out index) && System.Array.IndexOf(configs[index].disableActions, action) >= 0;
        }
    }
}
