/*
 * Slides the bound role in a straight line on the x–z plane at a constant speed, chosen so that it
 * covers the start-to-end displacement within the keep time.
 */
using UnityEngine;
using Utils;
namespace War.RoleAction
{
	public class TimeLineAction : KeepTimeAction
	{
		Vector3 __currentSpeed;

		Vector3 __targetPosition;
		public TimeLineAction(int roleIndex) : base(roleIndex)
		{

		}

		public void SetAttribute(FFloat keepTime, Vector3 startPosition, Vector3 endPosition)
		{
			__currentSpeed = (endPosition - startPosition);
			// For example, a start of (0,0,0), an end of (3,0,4) and a keep time of 2 give a speed
			// of 2.5 and a velocity of (1.5, 0, 2).
			float speedValue = __currentSpeed.magnitude / keepTime.toRoundFloat();
			__currentSpeed.Normalize();
			__currentSpeed *= speedValue;

			__targetPosition = endPosition;
			SetKeepTime(keepTime);
		}

		protected override void OnNormalTime(FFloat elapse)
		{
			base.OnNormalTime(elapse);

			// Each step adds to the role's current position rather than recomputing from the
			// start, so any other move of the role during the action shifts where it ends.
			Vector3 position = __bindRole.GetPosition();
			position.x += (elapse * __currentSpeed.x).toRoundFloat();//通过内核deltatime*速度获得当前移动距离,记录当前位置，再次设置
			position.z += (elapse * __currentSpeed.z).toRoundFloat();//通过内核deltatime*速度获得当前移动距离,记录当前位置，再次设置
			__bindRole.MoveTo(position);
		}

		protected override void OnEndTime(FFloat elapse)
		{
			base.OnEndTime(elapse);
			// The final step uses only the leftover time, so the total travel equals speed times
			// keep time.
			OnNormalTime(elapse);
		}
	}
}
