/*
 * Moves a role each logic frame along its current facing. Move turns the role and starts motion,
 * Stop ends it, and Run advances the position while the role's states allow MOVE. Move and Stop
 * call PlayDefault only when isMoving actually changes, so repeated calls do not replay the
 * animation.
 */
using UnityEngine;
using Utils;
using Table;

namespace War
{
    /// <summary>
    /// 角色移动代理：按朝向和速度每帧移动角色
    /// </summary>
    public class NavAgent
    {
        /// <summary>
        /// 角色逻辑位置变化（表现层插值跟随）
        /// </summary>
        public delegate void OnRoleMove(Vector3 position);

        public OnRoleMove roleMoveHandler;

        private WarRole __role;
        private FFloat __speed;

        /// <summary>
        /// 是否在移动
        /// </summary>
        public bool isMoving { get; private set; }

        public NavAgent(WarRole role, FFloat speed)
        {
            __role = role;
            __speed = speed;
        }

        /// <summary>
        /// 向指定朝向开始（或继续）移动
        /// </summary>
        public void Move(FFloat rotate)
        {
            __role.Rotate(rotate);
            if (!isMoving)
            {
                isMoving = true;
                __role.PlayDefault();
            }
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public void Stop()
        {
            if (!isMoving) return;
            isMoving = false;
            __role.PlayDefault();
        }

        public void Run(FFloat elapse)
        {
            // Run does nothing while stopped or while any active state disables MOVE, but isMoving
            // stays true, so motion resumes once the state ends.
            if (!isMoving || !__role.roleStateManager.IsActionEnable(ActionDisableTable.ActionType.MOVE)) return;
            // Distance scales base speed by the bonus percent and frame time, e.g. speed 4, bonus
            // 0.5 and elapse 0.1 give 0.6.
            FFloat distance = __speed * (1 + __role.additionSpeedPercent) * elapse;
            Vector3 forward = __role.GetForward();
            Vector3 position = __role.GetPosition();
            // Only x and z change. Each offset is computed in FFloat and converted with
            // toRoundFloat before it is added.
            position.x += (new FFloat(forward.x) * distance).toRoundFloat();
            position.z += (new FFloat(forward.z) * distance).toRoundFloat();
            // If a correction handler is set, it may rewrite the position by reference before
            // MoveTo applies it.
            if (__role.correctPositionHandler != null) __role.correctPositionHandler(ref position);
            __role.MoveTo(position);
        }
    }
}
