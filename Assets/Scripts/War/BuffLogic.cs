using Utils;
using War.Actor;
using War.BuffScript;

namespace War
{
    /// <summary>
    /// 角色身上的一个buff
    /// </summary>
    public class BuffLogic
    {
        /// <summary>
        /// Index into bufferManager.bufferPool; SoulLinkScript removes a buff by passing this index
        /// to RemoveBuffer.
        /// </summary>
        public int index;                       //在 bufferPool 里的下标
        public int configIndex;                 //BuffTable 下标
        /// <summary>
        /// Scripts read keepTime (ChargeScript travel time) and roleState (SetRoleStateScript) from
        /// this row.
        /// </summary>
        public Table.BuffTable.Config config;
        public int roleIndex;                   //挂在哪个角色身上
        public int sourceRoleIndex;             //来源角色
        public FFloat currentKeepTime;          //剩余时间（小于0永久）
        public BuffScriptLogic scriptLogic;
        public IBuffActor buffActor;
        public bool isStart;                    //已绑定并开始
        public bool isRemoved;                  //已结束
    }
}
