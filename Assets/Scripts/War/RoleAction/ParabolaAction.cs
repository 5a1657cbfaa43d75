/*
 * Moves the bound role in an arc over a fixed time T. x and z are interpolated linearly from start
 * to target, while y follows v0·t + a·t²/2 with v0 = -a·T/2, so y is 0 at t = 0 and at t = T.
 */
using UnityEngine;
using Utils;

namespace War.RoleAction
{
	/// <summary>
	/// 抛物线
	/// </summary>
	public class ParabolaAction : KeepTimeAction
	{
		FFloat __initSpeed;
		FFloat __aSpeed;
		Vector3 __initPosition;
		Vector3 __targetPosition;
		public ParabolaAction(int roleIndex) : base(roleIndex)
		{

		}

		public void SetAttribute(FFloat keepTime, Vector3 startPosition, Vector3 targetPosition,FFloat gravitySpeed)
		{
			SetKeepTime(keepTime);
			//s = v0t + 1/2 a t^2
			//v0 = - t a /2 
			//x = v0t + 1/2 a t^2
			__aSpeed = gravitySpeed;
			// y is set absolutely and is not added to the start height. A negative gravitySpeed
			// gives an upward arc: a = -8 and T = 1 give v0 = 4 and a peak of 1 at t = 0.5.
			__initSpeed = new FFloat(-0.5f)*__aSpeed * __keepTime;
			__initPosition = startPosition;
			__targetPosition = targetPosition;
		}

		protected override void OnEndTime(FFloat elapse)
		{
			base.OnEndTime(elapse);
			// The time is clamped to the end so that the final tick lands exactly on the target's
			// x and z with y = 0.
			__currentTime = __keepTime;
			OnNormalTime(elapse);
		}

		protected override void OnNormalTime(FFloat elapse)
		{
			base.OnNormalTime(elapse);

			//y = V0 * t + 1/2 a t * t;
			float currentY = (__initSpeed*__currentTime + new FFloat(0.5f) * __aSpeed * __currentTime*__currentTime).toRoundFloat();
			Vector3 currentPosition = Vector3.Lerp(__initPosition, __targetPosition, (__currentTime / __keepTime).toRoundFloat());
			currentPosition.y = currentY;
			__bindRole.MoveTo(currentPosition);
		}
	}
}
