/*
 * A knock-back state buff. GetAction builds a TimeLineAction that slides the bound role from its
 * current position along forward times the configured distance over the buff's keep time, while
 * playing "JFweiyi". OnEnd then notifies the role through OnDartReplEnd.
 */
using UnityEngine;
using Table;
using Utils;
using War.RoleAction;


namespace War.BuffScript
{
    /// <summary>
    /// 击飞状态script
    /// </summary>
    public class RepelStateScript : SetRoleStateScript
    {
		/// <summary>
		/// 击飞远的
		/// </summary>
		public const int REPEL_DISTANCE_INDEX = 0;

		/// <summary>
		/// 击飞方向
		/// </summary>
		public Vector3 forward;

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.OnDartReplEnd();
        }

		protected override SingleAction GetAction()
		{
			TimeLineAction action = new TimeLineAction(__bindRole.index);
			float distance = __currentScriptValues[REPEL_DISTANCE_INDEX].fValue.toRoundFloat();
			WarRole sourceRole =  __mainLogic.warRoles[__bindLogic.sourceRoleIndex];
			// forward is not normalized here, so its length scales the push. With forward (0,0,1)
			// and a distance of 3, the target is 3 units ahead; a zero forward leaves the target
			// at the start.
			Vector3 targetPosition = __bindRole.GetPosition() +forward *distance;
			action.SetAttribute(__bindLogic.config.keepTime, __bindRole.GetPosition(), targetPosition);
			__bindRole.roleActor.PlayAnimatorName("JFweiyi", __bindLogic.config.keepTime.toRoundFloat());
			return action;
		}
    }
}
