using UnityEngine;
using Utils;
namespace War.BuffScript
{
	/// <summary>
	/// 范围判定的光环
	/// </summary>
	public class RadiusCheckScript : RadiusCheckBaseScript
	{
		/// <summary>
		/// 角色检查距离
		/// </summary>
		public const int CHECK_RADIUS_INDEX = 0;

		/// <summary>
		/// 参数 1 敌军 2 队友 3 所有
		/// </summary>
		public const int TARGET_FLAG_INDEX = 1;

		/// <summary>
		/// 作用目标个数
		/// </summary>
		public const int TARGET_COUNT = 2;

		/// <summary>
		/// 攻击类型
		/// </summary>
		public const int ATTACK_TYPE = 3;

		/// <summary>
		/// The config must supply at least four script values. Indexing past the end of
		/// __currentScriptValues throws when the buff starts.
		/// </summary>
		public override void OnStart(int index)
		{
			base.OnStart(index);
			__checkRadius = __currentScriptValues[CHECK_RADIUS_INDEX].fValue;
			__targetFlag = __currentScriptValues[TARGET_FLAG_INDEX].nValue;
			__targetCount = __currentScriptValues[TARGET_COUNT].nValue;
			__attackType = __currentScriptValues[ATTACK_TYPE].nValue;
		}
	}
}
