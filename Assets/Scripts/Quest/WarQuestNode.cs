/*
 * Base for every quest condition node. The constructor stores the manager and table row, then
 * calls the subclass's __OnCreate to attach event handlers. The protected setter clamps progress
 * to config.value, and once progress equals that value it never changes again.
 */
namespace Quest
{
    /// <summary>
    /// 复杂条件节点
    /// </summary>
    public abstract class WarQuestNode
    {
        public int configIndex { get; private set; }

        public WarQuestManager owner { get; private set; }

        private int __currentProgress;
        public int currentProgress
        {
            get
            {
                return __currentProgress;
            }
            protected set
            {
                // With a target of 5, setting 7 stores 5, and any later set such as 0 or 3 is
                // ignored.
                if (__currentProgress == this.config.value)
                    return;
                __currentProgress = value;
                if (__currentProgress >= this.config.value)
                {
                    __currentProgress = this.config.value;
                }
            }
        }

        public Table.ComplicatedConditionTable.Config config { get; private set; }

        public WarQuestNode(WarQuestManager questManager, int configIndex)
        {
            this.configIndex = configIndex;
            this.owner = questManager;
            __currentProgress = 0;
            this.config = Table.GameTableManager.instance.GetTable<Table.ComplicatedConditionTable>().configs[configIndex];
            // Called last so owner and config are ready; any subclass constructor body runs only
            // after this call.
            __OnCreate();
        }

        protected abstract void __OnCreate();
    }
}
