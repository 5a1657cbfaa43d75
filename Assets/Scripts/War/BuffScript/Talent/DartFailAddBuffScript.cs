/*
 * While the buff lasts, each missed dart on the bound role adds the buff from [0] to the role
 * itself.
 */
using Table;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 飞镖失败（没有打中）时给自己加上buff（回复血量）
    /// </summary>
    public class DartFailAddBuffScript : BuffScriptLogic
    {
        public const int ADD_BUFF_ID_INDEX = 0;

        int __buffConfigIndex;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            // The BuffTable id is mapped to a table index once, at start.
            __buffConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[ADD_BUFF_ID_INDEX].nValue];
            // Unsubscribed in OnEnd, which a time-out also reaches.
            __bindRole.roleDartFailHandler += OnDartFail;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleDartFailHandler -= OnDartFail;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnDartFail(WarRole role)
        {
            // The role passed in is not used; the buff always goes on the bound role, with the
            // bound role as its source.
            __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __bindRole.index);
        }
    }
}
