/*
 * Lets an HP loss end this buff: it listens to the bound role's HP changes and removes itself on
 * any decrease. The listener is removed on both end paths.
 */
using UnityEngine;
using Table;


namespace War.BuffScript
{
    /// <summary>
    /// 受攻击时解除stutter状态
    /// </summary>
    public class HitAwakeScript : BuffScriptLogic
    {
        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.roleHPChangedHandler += OnRoleHPChanged;
        }

        protected override void OnTimeEnd()
        {
            Clear();
            base.OnTimeEnd();
        }

        public override void OnEnd()
        {
            Clear();
            base.OnEnd();
        }

        void Clear()
        { 
            __bindRole.roleHPChangedHandler -= OnRoleHPChanged;
        }

        void OnRoleHPChanged(int sourceHP, int currentHP, int sourceRoleIndex)
        {
            // Only a drop counts. Heals and unchanged HP leave the buff in place.
            if (currentHP < sourceHP)
                __mainLogic.bufferManager.RemoveBuffer(__bindIndex);
        }
    }
}
