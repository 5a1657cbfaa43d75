/*
 * Gives a trap effect that adds a pull buff to each target and points the buff at this attackor's
 * position. It does this by reaching into the buffer pool for the buff it just created. The buff
 * index is resolved in OnStart from script value 0.
 */
using UnityEngine;
using Table;
using Utils;
using War.BuffScript;

namespace War.AttackorScript.TrapEffect
{
    public class PullPeopleAttackor : EffectAttackor
    {
        public const int ADD_BUFF_ID_INDEX = 0;

        private int __buffConfigIndex;

        public PullPeopleAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {

        }

        public override void OnStart()
        {
            base.OnStart();

            var buffTable = GameTableManager.instance.GetTable<BuffTable>();
            // The id must exist in the buff index map, because there is no fallback here.
            __buffConfigIndex = buffTable.indexMap[__scriptValues[ADD_BUFF_ID_INDEX].nValue];
        }

        protected override void __OnTriggerred()
        {
            base.__OnTriggerred();

            var count = __attackorTargets.Count;
            for (int i = 0; i < count; i++)
            {
                // AddBuffer gives back -1 when no buff was added. Any other value is used as a
                // slot in bufferPool.
                var index = __warLogic.bufferManager.AddBuffer(__buffConfigIndex, sourceRoleIndex, __attackorTargets[i].index, true);
                if (index != -1)
                {
                    var bufferLogic = __warLogic.bufferManager.bufferPool[index];
                    // The configuration is set only when the buff's script really is a
                    // PullPeopleScript. Other buff kinds are added but left as they are.
                    var pullBuff = bufferLogic.scriptLogic as PullPeopleScript;
                    if (pullBuff != null)
                    {
                        // The attackor's __currentTime is copied into the buffer's
                        // currentKeepTime, and the pull center is set to this attackor's position
                        // at trigger time.
                        bufferLogic.currentKeepTime = __currentTime;
                        pullBuff.centerPosition = position;
                    }
                }
            }
        }
    }
}
