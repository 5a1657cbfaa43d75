/*
 * Turns on the buff's role state at start and turns it off at end. While the state is on, an
 * optional action from GetAction runs every frame.
 */
using Table;
using Utils;
using War.RoleAction;

namespace War.BuffScript
{
    /// <summary>
    /// 持续期间给角色加上状态（BuffTable roleState），并每帧运行状态的动作
    /// </summary>
    public class SetRoleStateScript : BuffScriptLogic
    {
        private SingleAction __action;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.roleStateManager.AddState(__bindLogic.config.roleState, true);
            // The action is taken after the state has been added.
            __action = GetAction();
        }

        /// <summary>
        /// 状态期间的角色动作（没有返回 null）
        /// </summary>
        protected virtual SingleAction GetAction()
        {
            return null;
        }

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            if (__action != null) __action.Run(elapse);
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleStateManager.AddState(__bindLogic.config.roleState, false);
            // Returns the role to its default animation after the state is removed.
            __bindRole.PlayDefault();
        }

        /// <summary>
        /// A time-out goes through OnEnd, so the state is removed whether the buff expires or is
        /// ended.
        /// </summary>
        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
