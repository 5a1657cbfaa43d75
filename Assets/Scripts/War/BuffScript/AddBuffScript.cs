/*
 * When the buff starts, it adds one buff for each script value. Each nValue is a BuffTable id,
 * mapped to a table index, and the new buff keeps this buff's source role and goes on the bound
 * role.
 */
using Table;

namespace War.BuffScript
{
    /// <summary>
    /// 添加buff模块：开始时给角色加上 scriptValues 里的每个buff
    /// </summary>
    public class AddBuffScript : BuffScriptLogic
    {
        public override void OnStart(int index)
        {
            base.OnStart(index);
            BuffTable buffTable = GameTableManager.instance.GetTable<BuffTable>();
            // An empty script value list adds nothing.
            for (int i = 0; i < __currentScriptValues.Length; i++)
                __mainLogic.bufferManager.AddBuffer(buffTable.indexMap[__currentScriptValues[i].nValue], __bindLogic.sourceRoleIndex, __bindRole.index);
        }
    }
}
