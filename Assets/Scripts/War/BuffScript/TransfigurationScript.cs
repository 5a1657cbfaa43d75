/*
 * A transformation buff. On start it raises the bound role's defence percentage, heals a share of
 * max HP, subscribes to the role's hit and repel events, and fires the skill bag's start handler.
 * On either kind of end, __OnRemove undoes the defence bonus and the subscriptions and fires the
 * end handler. While the buff is active, damage the role deals heals it by a percentage, and a
 * repel against it puts the configured buff on the attacker.
 */
using UnityEngine;
using Utils;
namespace War.BuffScript
{
	/// <summary>
	/// 奈落大王真身的buff
	/// </summary>
	public class TransfigurationScript : BuffScriptLogic
	{
		/// <summary>
		/// 吸血的百分比
		/// </summary>
		public const int ADD_HP_PERCENT_INDEX = 0;

		/// <summary>
		/// 增加防御力 比如 20%  翻 1.2倍
		/// </summary>
		public const int ADD_DEFENCE_PERCENT_INDEX = 1;

		/// <summary>
		/// 增加健康的百分比
		/// </summary>
		public const int ADD_MAX_HP_PERCENT_INDEX = 2;

		/// <summary>
		/// 敌方buff
		/// </summary>
		public const int ADD_ENEMY_BUFF_ID = 3;

		public override void OnStart(int index)
		{
			base.OnStart(index);
			
			__bindRole.additionDefencePercent += __currentScriptValues[ADD_DEFENCE_PERCENT_INDEX].fValue;
			// This is a one-time heal: for example, a maxHP of 1000 and a value of 0.2 restore
			// 200. __OnRemove does not take it back.
			__bindRole.skillBag.RestoreHP((__bindRole.maxHP * __currentScriptValues[ADD_MAX_HP_PERCENT_INDEX].fValue).toInt());

			__bindRole.roleSkillHitTargetRoleHandler += OnDartDamage;
			__bindRole.roleDarttedRepelHandler += OnDarttedRepel;//当飞镖攻击过程中产生的击退
			
			if(__bindRole.skillBag.transfigurationBuffStartHandler!=null)
				__bindRole.skillBag.transfigurationBuffStartHandler();
		}

		void __OnRemove()
		{
			__bindRole.roleSkillHitTargetRoleHandler -= OnDartDamage;
			__bindRole.roleDarttedRepelHandler -= OnDarttedRepel;//当飞镖攻击过程中产生的击退
			__bindRole.additionDefencePercent -= __currentScriptValues[ADD_DEFENCE_PERCENT_INDEX].fValue;
            if (__bindRole.skillBag.transfigurationBuffEndHandler != null)
                __bindRole.skillBag.transfigurationBuffEndHandler();
		}

		void OnDartDamage(int targetRoleIndex, int destDamage, bool isCrit, int sourceRoleIndex)
		{
			// For example, 150 damage at 0.3 restores 45, rounded to the nearest integer.
			__bindRole.skillBag.RestoreHP(Mathf.RoundToInt(destDamage*__currentScriptValues[ADD_HP_PERCENT_INDEX].fValue.toRoundFloat()));
		}

		void OnDarttedRepel(WarRole sourceRole, WarRole targetRole)
		{
			// Configs with only three values skip the counter buff.
			if (__currentScriptValues.Length > ADD_ENEMY_BUFF_ID)
			{
				int buffConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__currentScriptValues[ADD_ENEMY_BUFF_ID].nValue];
				//奈落被飞镖击中，附加一个击飞buff
				int buffIndex = __mainLogic.bufferManager.AddBuffer(buffConfigIndex, __bindRole.index, sourceRole.index, true);

				if (buffIndex != -1)
				{
					RepelStateScript scriptLogic = __mainLogic.bufferManager.bufferPool[buffIndex].scriptLogic as RepelStateScript;

					if (scriptLogic != null)
					{//设置击飞的方向---衍射方向
						// This only applies when the new buff is a RepelStateScript, and it pushes
						// the attacker opposite to the way the attacker faces.
						scriptLogic.forward = -sourceRole.GetForward();
					}
				}
			}
		}

		public override void OnEnd()
		{
			base.OnEnd();
			__OnRemove();
		}

		protected override void OnTimeEnd()
		{
			base.OnTimeEnd();
			__OnRemove();
		}
	}
}
