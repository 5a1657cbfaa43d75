/*
 * Subscribes to the bound role's dart-hit event at start and unsubscribes at end. Each hit heals
 * the role.
 */
using System.Collections.Generic;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 飞镖打中敌人时，每个目标给自己加 [0] 血
    /// </summary>
    public class DartEnemyAddHPScript : BuffScriptLogic
    {
        public const int ADD_HP_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            // The same handler is removed in OnEnd, so the role holds no subscription after the
            // buff ends.
            __bindRole.roleDartOKHandler += OnDartOK;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleDartOKHandler -= OnDartOK;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnDartOK(List<LogicActionManager.RoleNode> targetNodes)
        {
            // The heal scales with the number of roles hit: value [0] of 5 and 3 targets heals 15,
            // and an empty list heals 0.
            __mainLogic.logicActionManager.AddHP(__bindRole.index, __currentScriptValues[ADD_HP_INDEX].nValue * targetNodes.Count);
        }
    }
}
