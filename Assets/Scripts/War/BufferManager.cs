/*
 * Owns every buff in one list. AddBuffer only appends a pending entry or refreshes a live one.
 * Run, called each logic frame, starts pending buffs, ticks their scripts and counts down their
 * keep time, ending them normally at zero. RemoveBuffer ends one buff early and Destroy ends all
 * of them. Both go through __Remove, which fires delete callbacks only for buffs that had started.
 */
using System.Collections.Generic;
using Table;
using Utils;
using War.BuffScript;

namespace War
{
    /// <summary>
    /// buff管理：添加（下一次运行时开始）、每帧计时、结束和移除
    /// </summary>
    public class BufferManager
    {
        private WarLogic __mainLogic;
        private List<BuffLogic> __bufferPool = new List<BuffLogic>();

        /// <summary>
        /// 全部buff（下标不复用，已结束的 isRemoved）
        /// </summary>
        public List<BuffLogic> bufferPool
        {
            get { return __bufferPool; }
        }

        public BufferManager(WarLogic mainLogic)
        {
            __mainLogic = mainLogic;
        }

        /// <summary>
        /// 添加buff；同一角色已有同一buff时刷新时间（叠加）
        /// </summary>
        /// <param name="isIgnoreDead">角色死亡时也添加</param>
        /// <returns>buff下标，没有添加返回 -1</returns>
        public int AddBuffer(int buffConfigIndex, int sourceRoleIndex, int targetRoleIndex, bool isIgnoreDead = false)
        {
            // A dead target gets nothing and -1 is returned, unless isIgnoreDead is set.
            if (__mainLogic.warRoles[targetRoleIndex].isDead && !isIgnoreDead) return -1;
            int index = FindBuffer(buffConfigIndex, targetRoleIndex);
            // Refresh path: the newest source takes over, the time resets to the full keepTime,
            // and the script and actor are told of the override. No second copy is created.
            if (index != -1)
            {
                BuffLogic buff = __bufferPool[index];
                buff.sourceRoleIndex = sourceRoleIndex;
                buff.currentKeepTime = buff.config.keepTime;
                buff.scriptLogic.OnOverride(1);
                if (buff.buffActor != null) buff.buffActor.OnOverride();
                return index;
            }
            BuffLogic logic = new BuffLogic();
            // The index equals the entry's list position, the same value Run later passes to
            // OnBind.
            logic.index = __bufferPool.Count;
            logic.configIndex = buffConfigIndex;
            logic.config = GameTableManager.instance.GetTable<BuffTable>().configs[buffConfigIndex];
            logic.roleIndex = targetRoleIndex;
            logic.sourceRoleIndex = sourceRoleIndex;
            logic.currentKeepTime = logic.config.keepTime;
            logic.scriptLogic = BuffScriptLogicFactory.Create(logic.config.scriptType);
            // Not started yet: the script and actor hook in when Run next reaches this entry.
            __bufferPool.Add(logic);
            return logic.index;
        }

        /// <summary>
        /// 角色身上指定buff的下标，没有返回 -1
        /// </summary>
        public int FindBuffer(int buffConfigIndex, int roleIndex)
        {
            for (int i = 0; i < __bufferPool.Count; ++i)
            {
                BuffLogic buff = __bufferPool[i];
                // Removed entries are skipped, so once a buff has ended a new copy of the same
                // config can be added.
                if (!buff.isRemoved && buff.configIndex == buffConfigIndex && buff.roleIndex == roleIndex) return i;
            }
            return -1;
        }

        /// <summary>
        /// 移除buff（非正常结束）
        /// </summary>
        public void RemoveBuffer(int bufferIndex)
        {
            __Remove(__bufferPool[bufferIndex], false);
        }

        private void __Remove(BuffLogic buff, bool isNormalEnd)
        {
            // Marked first, so a second call from RemoveBuffer or Destroy does nothing.
            if (buff.isRemoved) return;
            buff.isRemoved = true;
            // A buff removed before Run started it never got OnStart or an actor, so no delete
            // callbacks fire for it.
            if (!buff.isStart) return;
            buff.scriptLogic.OnDelete(isNormalEnd);
            buff.scriptLogic.DispatchDeleteEvent(isNormalEnd);
            if (buff.buffActor != null) buff.buffActor.OnRemoveBuff();
        }

        /// <summary>
        /// 战斗结束：还在运行的buff按正常结束移除（连同表现）
        /// </summary>
        public void Destroy()
        {
            for (int i = 0; i < __bufferPool.Count; ++i) __Remove(__bufferPool[i], true);
        }

        /// <summary>
        /// 逻辑帧：开始新加的buff，运行并计时
        /// </summary>
        public void Run(FFloat elapse)
        {
            // Count is read on every pass, so a buff appended during this loop, for example by a
            // script's Tick, is started in the same Run.
            for (int i = 0; i < __bufferPool.Count; ++i)
            {
                BuffLogic buff = __bufferPool[i];
                if (buff.isRemoved) continue;
                if (!buff.isStart)
                {
                    buff.isStart = true;
                    buff.scriptLogic.OnBind(i);
                    buff.buffActor = __mainLogic.actorFactory.CreateBuffActor(__mainLogic, buff, buff.config.modelType);
                    buff.scriptLogic.OnStart(buff.configIndex);
                    if (buff.buffActor != null) buff.buffActor.OnAddBuff();
                }
                buff.scriptLogic.Tick(elapse);
                // A script may remove its own buff during Tick. A negative keepTime is never
                // counted down, so such a buff ends only through RemoveBuffer or Destroy.
                if (buff.isRemoved || buff.currentKeepTime < 0) continue;
                buff.currentKeepTime -= elapse;
                // E.g. keepTime 3 with elapse 1 goes 2, 1, then 0 on the third run, which ends the
                // buff normally.
                if (buff.currentKeepTime <= 0) __Remove(buff, true);
            }
        }
    }
}
