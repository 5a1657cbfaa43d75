/*
 * Tethers the bound role to the source role within a radius. While the buff lasts, moves that
 * would leave the radius are clamped at the edge by the position-correction hook. Each run step
 * checks the distance: past the radius, the role is pulled back toward the source. A periodic
 * damage tick also makes the source role hit the bound role. The correction hook is added in
 * OnStart and removed on both end paths.
 */
using UnityEngine;
using Utils;


namespace War.BuffScript
{
    public class CobwebScript : BuffScriptLogic
    {
        public const int RADIUS_VALUE_INDEX = 0;
        public const int DRAG_TIME_INDEX = 1;
        public const int DAMAGE_TICK_INDEX = 2;

        /// <summary>
        /// True while the role is being pulled back; while set, OnPlayerMove stops clamping so the
        /// pull can move the role freely.
        /// </summary>
        private bool __isDragging;
        /// <summary>
        /// Pull speed in units per second. It is fixed when a pull begins, so the pull covers the
        /// starting gap in about the configured drag time.
        /// </summary>
        private FFloat __dragSpeed;
        /// <summary>
        /// Time left until the next damage tick; it counts down by the real, unscaled elapse.
        /// </summary>
        private FFloat __damageTickTime;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __isDragging = false;
            // Every position correction of the bound role now goes through OnPlayerMove until
            // __OnRemove unsubscribes it.
            __bindRole.correctPositionHandler += OnPlayerMove;
            __damageTickTime = __currentScriptValues[DAMAGE_TICK_INDEX].fValue;
        }


        protected override void OnTimeEnd()
        {
            base.OnTimeEnd();
            __OnRemove();
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __OnRemove();
        }

        void __OnRemove()
        {
            __bindRole.correctPositionHandler -= OnPlayerMove;
        }

        //玩家角色跑动
        private void OnPlayerMove(ref Vector3 targetPosition)
        {
            if (!__isDragging)
            {
                Vector3 sourcePos = __mainLogic.warRoles[__bindLogic.sourceRoleIndex].GetPosition();
                // A target outside the radius is pulled back along the source-to-target line to
                // exactly the radius. Example: radius 3, target 5 units away, so the target
                // becomes the point 3 units from the source in that direction.
                if (new FFloat(Vector3.Distance(sourcePos, targetPosition)) > __currentScriptValues[RADIUS_VALUE_INDEX].fValue)
                {
                    Vector3 forward = targetPosition - sourcePos;
                    forward.Normalize();
                    targetPosition = sourcePos + forward * __currentScriptValues[RADIUS_VALUE_INDEX].fValue.toRoundFloat();
                }
            }
        }

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);

            // elapse is scaled by the pull speed below, so the unscaled value is kept for the
            // damage timer.
            FFloat originalElapse = elapse;

            WarRole warRole = __mainLogic.warRoles[__bindLogic.sourceRoleIndex];
            Vector3 sourcePosition = warRole.GetPosition();
            Vector3 currentPosition = __bindRole.GetPosition();
            FFloat currentDistance = new FFloat(Vector3.Distance(currentPosition, sourcePosition));
            if (!__isDragging)
            {            
                if (currentDistance > __currentScriptValues[RADIUS_VALUE_INDEX].fValue)
                {
                    // Example: distance 4, drag time 0.5, so the speed is 8 units per second, and
                    // a 0.1 elapse moves the role 0.8 toward the source.
                    __dragSpeed = currentDistance / __currentScriptValues[DRAG_TIME_INDEX].fValue;
                    __isDragging = true;
                }
            }
            if (__isDragging)
            {
                Vector3 forward = sourcePosition - currentPosition;
                forward.Normalize();

                // From here on, elapse holds the distance to move this step, not a time.
                elapse *= __dragSpeed;
                currentPosition += new Vector3((new FFloat(forward.x) * elapse).toRoundFloat(), 
                                               (new FFloat(forward.y) * elapse).toRoundFloat(),
                                               (new FFloat(forward.z) * elapse).toRoundFloat());

                // This test uses the distance measured before this step's move, so the pull stops
                // on the step after the role is back inside the radius.
                if (currentDistance <= __currentScriptValues[RADIUS_VALUE_INDEX].fValue)
                    __isDragging = false;

                __bindRole.MoveTo(currentPosition);
            }

            //造成伤害
            __damageTickTime -= originalElapse;
            if (__damageTickTime <= 0)
            {
                // Adding the interval, instead of resetting to it, keeps the overshoot. Example:
                // interval 1.0 and timer -0.2 give a next timer of 0.8. At most one hit lands per
                // step, even if elapse spans several intervals.
                __damageTickTime += __currentScriptValues[DAMAGE_TICK_INDEX].fValue;
                __mainLogic.logicActionManager.OnSkillAttack(__bindLogic.sourceRoleIndex, __bindRole.index);
            }

        }

    }
}
