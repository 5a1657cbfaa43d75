/*
 * Gives the bound role a buff each time it makes a kill or an assist. OnStart resolves the buff id
 * in parameter [0] to a BuffTable row and subscribes to the kill system. OnEnd, which OnTimeEnd
 * also reaches, unsubscribes again, so the handler lives only as long as this buff.
 */
using System.Collections.Generic;
using Table;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 击杀（或助攻）一个玩家，给自己加上buff（加血）
    /// </summary>
    public class KillPlayerAddBuffScript : BuffScriptLogic
    {
        public const int ADD_BUFF_ID_INDEX = 0;

        int __buffConfigIndex;
        int __playerIndex;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __buffConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[ADD_BUFF_ID_INDEX].nValue];
            // Roles that are not a WarPlayer get -1, which is used only in the assist check below.
            __playerIndex = __bindRole is WarPlayer ? (__bindRole as WarPlayer).playerIndex : -1;
            __mainLogic.warGameMode.killSystem.killRoleCompleteHandler += OnKillPlayer;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __mainLogic.warGameMode.killSystem.killRoleCompleteHandler -= OnKillPlayer;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnKillPlayer(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            // Source and target are both the bound role. AddBuffer refreshes an existing copy, so
            // repeated kills renew its time instead of stacking a second copy.
            if (killRoleIndex == __bindRole.index || assisPlayerIndices.Contains(__playerIndex))
                __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __bindRole.index);
        }
    }
}
