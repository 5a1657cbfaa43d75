/*
 * Gives the bound role a shield worth the first script value for the buff's duration. It removes
 * the buff when the shield reaches zero, and clears the shield on either end path.
 */
using UnityEngine;
using Utils;
namespace War.BuffScript
{
    public class HolyShieldScript : BuffScriptLogic
    {
        public const int ADD_SHIELD_VALUE_INDEX = 0;

        public override void OnStart(int index)
        {
 	         base.OnStart(index);
             // Assigns the shield and does not add to it, so any shield the role already had is
             // replaced.
             __bindRole.shieldValue = __currentScriptValues[ADD_SHIELD_VALUE_INDEX].nValue;
             __bindRole.shiledUsedHandler += OnShieldUsedHandler;
        }

        protected override void OnTimeEnd()
        {
 	         base.OnTimeEnd();
             __Remove();
        }

        public override void OnEnd()
        {
 	         base.OnEnd();
             __Remove();
        }

        void OnShieldUsedHandler(int currentValue)
        {
            // The buff ends only when the reported remaining value is exactly zero.
            if (currentValue == 0)
                __mainLogic.bufferManager.RemoveBuffer(__bindIndex);
        }

        void __Remove()
        {
            __bindRole.shiledUsedHandler -= OnShieldUsedHandler;
            // Ending the buff drops any shield that is left, even an unused part.
            __bindRole.shieldValue = 0;
        }
    }
}
