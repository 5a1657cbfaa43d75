/*
 * A buff that plays the "xialuo" animation on the bound role for the buff's keep time. Whether it
 * ends by timeout or by break, __OnRemove drops the action layer given by value 0, returns the
 * role to its default play state and sets CLOSE_ATTACK_SHIFT.
 */
using UnityEngine;

namespace War.BuffScript
{
	/// <summary>
	/// 甲虫直接下落的buffer
	/// </summary>
	public class BeetleNormalDownScript : BuffScriptLogic
	{
		public const int FLY_LAYER_SET_INDEX = 0;

		public override void OnStart(int index)
		{
			base.OnStart(index);
			__bindRole.roleActor.PlayAnimatorName("xialuo",__bindLogic.config.keepTime.toRoundFloat());
		}

		protected override void OnTimeEnd()
		{
			base.OnTimeEnd();
			__OnRemove();
		}

		void __OnRemove()
		{
			__bindRole.roleActor.RemoveActionLayerIndex(__currentScriptValues[FLY_LAYER_SET_INDEX].nValue);
			__bindRole.PlayDefault();
			//用于关闭走转
			__bindRole.SetFlag(WarRole.RoleFlagIndex.CLOSE_ATTACK_SHIFT, true);
		}

		public override void OnEnd()
		{
			base.OnEnd();
			__OnRemove();
		}

	}
}
