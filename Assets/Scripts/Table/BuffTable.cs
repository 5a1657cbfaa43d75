/*
 * Buff rows, which GameTableManager loads into the shared configs list and id index; roleState
 * ties a buff to a row of ActionDisableTable, and timing is fixed-point for the battle logic.
 */
using Utils;

namespace Table
{
    /// <summary>
    /// Buff表
    /// </summary>
    public class BuffTable : ConfigTable<BuffTable.Config>
    {
        public class Config : TableConfig
        {
            public int scriptType;                  //脚本类型
            public int modelType;                   //表现类型
            public ActionDisableTable.ActionType roleState;     //SetRoleStateScript 加上的角色状态
            /// <summary>
            /// Read from a plain JSON number through GameTableManager's converter, so -1 in the
            /// table becomes an exact fixed-point -1.
            /// </summary>
            public FFloat keepTime;                 //持续时间（小于0永久存在）
            public ScriptValue[] scriptValues;
            public string modelRes;
            public string stringValue;
            public string icon;
            public string bindBone;                 //表现特效绑定的骨骼
            public int nameIndex;                   //名字(语言id), 天赋用
        }
    }
}
