/*
 * Base classes for timed role movement. SingleAction binds to a role by index. KeepTimeAction runs
 * OnNormalTime on each tick until the accumulated time reaches the keep time, then calls OnEndTime
 * once with the leftover slice and goes idle.
 */
using UnityEngine;
using Utils;
namespace War.RoleAction
{
	public class SingleAction
	{
		protected int __bindRoleIndex;

		protected WarRole __bindRole;

		protected WarLogic __mainLogic;

		public SingleAction(int roleIndex)
		{
			__bindRoleIndex = roleIndex;
			// This requires the current game state to be a GameWarSystem; otherwise the cast gives
			// null and this line throws.
			__mainLogic = (GameRoot.instance.currentGameState as GameWarSystem).mainLogic;

			__bindRole = __mainLogic.warRoles[__bindRoleIndex];
		}

		public virtual void Run(FFloat elapse) { }
	}

	/// <summary>
	/// 持续时间的动作fsm
	/// </summary>
	public class KeepTimeAction : SingleAction
	{
		protected FFloat __keepTime;
		protected FFloat __currentTime;

		public KeepTimeAction(int roleIndex) : base (roleIndex)
		{
			// A value of -1 marks the action as idle; Run does nothing until SetKeepTime starts
			// the clock at 0.
			__currentTime = new FFloat(-1);
		}

		public void SetKeepTime(FFloat keepTime)
		{
			__keepTime = keepTime;
			__currentTime = new FFloat(0);
		}

		protected virtual void OnNormalTime(FFloat elapse) { }
		protected virtual void OnEndTime(FFloat elapse) { }

		public override void Run(FFloat elapse)
		{
			if (__currentTime >= 0)
			{
				FFloat currentTime = __currentTime + elapse;
				if (currentTime < __keepTime)
				{
					__currentTime = currentTime;
					OnNormalTime(elapse);
				}
				else
				{
					// For example, a keep time of 1.0, a current time of 0.9 and an elapse of 0.2
					// sum to 1.1, so OnEndTime receives 0.1. __currentTime is not advanced before
					// this call.
					OnEndTime(__keepTime - __currentTime);
					__currentTime = new FFloat(-1);
				}
			}
		}
	}
}
