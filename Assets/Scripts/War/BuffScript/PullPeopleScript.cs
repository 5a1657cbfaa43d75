/*
 * A buff that, on each tick, drags the bound role toward centerPosition at the configured speed
 * and deals the configured damage. Once the role is within 0.3 units of the centre, it is snapped
 * onto it.
 */
using UnityEngine;
using Utils;
namespace War.BuffScript
{
	/// <summary>
	/// 拉动角色的buffer
	/// </summary>
	public class PullPeopleScript : BuffScriptLogic
	{
		/// <summary>
		/// 速度
		/// </summary>
		public const int SPEED_VALUE_INDEX = 0;

		/// <summary>
		/// 伤害值
		/// </summary>
		public const int SUB_HP_VALUE = 1;
		/// <summary>
		/// 中心点位置
		/// </summary>
		public Vector3 centerPosition;

		Vector3 __currentSpeed;

		public override void OnStart(int index)
		{
			base.OnStart(index);
		}

		protected override void OnRun(FFloat elapse)
		{
			base.OnRun(elapse);

			// centerPosition is a public field and is Vector3.zero until it is assigned. The
			// direction is normalized in 3D but only x and z are applied, so a height difference
			// between the role and the centre shortens the horizontal step, and y is kept.
			__currentSpeed = centerPosition - __bindRole.GetPosition();
			__currentSpeed.Normalize();

			Vector3 position = __bindRole.GetPosition();
			if (Vector3.Distance(position, centerPosition) <= 0.3f)
				position = centerPosition;
			else
			{
				// For example, a speed of 4 and an elapse of 0.1 give a step of 0.4 along the unit
				// direction.
				elapse *= __currentScriptValues[SPEED_VALUE_INDEX].fValue;
				position.x += (elapse * __currentSpeed.x).toRoundFloat();//通过内核deltatime*速度获得当前移动距离,记录当前位置，再次设置
				position.z += (elapse * __currentSpeed.z).toRoundFloat();//通过内核deltatime*速度获得当前移动距离,记录当前位置，再次设置
			}

			__bindRole.MoveTo(position);

			// This runs on every tick, including ticks where the role is already at the centre.
			__mainLogic.logicActionManager.OnSubHP(__bindRole.index, __bindLogic.sourceRoleIndex,
				__currentScriptValues[SUB_HP_VALUE].nValue);
		}
	}
}
