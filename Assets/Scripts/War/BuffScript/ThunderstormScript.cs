/*
 * A lightning buff built on the radius check: a strike point starts at the bound role and keeps
 * chasing it, and a small state machine decides when it may hit. The strike waits READY_TIME in
 * UN_READY and then becomes ATTACK_ENABLE. In ATTACK_ENABLE, a hit with targets damages each one
 * and gives it the buff named by ADD_BUFF_ID, then switches to ATTACK_CD for DAMAGE_CD_TIME before
 * arming again. An IThunderstorm actor, when present, mirrors every state change and move.
 */
using UnityEngine;
using Utils;
using Table;
using System;

namespace War.BuffScript
{
	/// <summary>
	/// 雷劈逻辑处理
	/// </summary>
	public class ThunderstormScript : RadiusCheckScript
	{
		/// <summary>
		/// 雷劈的状态
		/// </summary>
		public enum State : int
		{
			UN_READY = 0,//还没准备好
			ATTACK_ENABLE = 1,//可以攻击
			ATTACK_CD = 2,//cd
		}

		/// <summary>
		/// 移动速度索引
		/// </summary>
		public const int MOVE_SPEED_INDEX = 4;

		/// <summary>
		/// 伤害cd时间
		/// </summary>
		public const int DAMAGE_CD_TIME_INDEX = 5;

		/// <summary>
		/// 伤害值
		/// </summary>
		public const int DAMAGE_INDEX = 6;

		/// <summary>
		/// 准备好的时间
		/// </summary>
		public const int READY_TIME_INDEX = 7;

		/// <summary>
		/// 附加buffer技能
		/// </summary>
		public const int ADD_BUFF_ID_INDEX = 8;

		bool __isHit = false;

		State __currentState;

		FFloat __currentElapse;

		Vector3 __currentPosition;

		int __buffConfigIndex;

		public State currentState
		{
			get { return __currentState; }
		}

		public Vector3 currentPosition
		{
			get { return __currentPosition; }
		}

		Actor.IThunderstorm __thunderStorm;

		public override void OnStart(int index)
		{
			base.OnStart(index);

			__thunderStorm = __bindLogic.buffActor as Actor.IThunderstorm;
			__currentState = State.UN_READY;
			__currentElapse = __currentScriptValues[READY_TIME_INDEX].fValue;
			__currentPosition = __bindRole.GetPosition();
			// The buff id is resolved to a table index once at start, so every hit adds the same
			// buff config.
			__buffConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[ADD_BUFF_ID_INDEX].nValue];

			if (__thunderStorm != null)
			{
				__thunderStorm.SetState((int)__currentState);
				__thunderStorm.SetPosition(__currentPosition);
			}
		}

		/// <summary>
		/// The radius check is centred on the strike point rather than on the role.
		/// </summary>
		protected override Vector3 GetCenterPosition()
		{
			return __currentPosition;
		}

		protected override void OnRun(FFloat elapse)
		{
			__isHit = false;//每次进来都岁置为没碰到
			base.OnRun(elapse);
			switch (__currentState)
			{
				// Both waiting states share one countdown. For example, a READY_TIME of 1.5 with
				// 0.5-second ticks reaches ATTACK_ENABLE on the third tick.
				case State.UN_READY://进来之后，会掉CD，时间结束后回激活
				case State.ATTACK_CD://攻击开始会进入cd
					{
						__currentElapse -= elapse;
						if (__currentElapse <= 0)
						{
							__currentState = State.ATTACK_ENABLE;//cd结束之后回复为可以攻击
							if (__thunderStorm != null)
								__thunderStorm.SetState((int)__currentState);
						}
					}
					break;
			}


			// The point always moves in UN_READY and ATTACK_CD. In ATTACK_ENABLE it moves only
			// when no hit was reported this tick, so an armed strike stops on top of the targets
			// it touches.
			if (!(__isHit && __currentState != State.UN_READY) || __currentState == State.ATTACK_CD)//活动判断，是否钻入到人的内部
			{
				Vector3 sourceCenterPosition = __bindRole.GetPosition();
				Vector3 currentSpeed = sourceCenterPosition - __currentPosition;
				currentSpeed.Normalize();

				// All three axes move here. For example, a speed of 2 and an elapse of 0.5 advance
				// the point 1 unit toward the role.
				elapse *= __currentScriptValues[MOVE_SPEED_INDEX].fValue;
				__currentPosition += new Vector3((new FFloat(currentSpeed.x) * elapse).toRoundFloat(),
						(new FFloat(currentSpeed.y) * elapse).toRoundFloat(), (new FFloat(currentSpeed.z) * elapse).toRoundFloat());//移动雷劈

				if (__thunderStorm != null)
					__thunderStorm.MovePosition(__currentPosition);
			}
		}

		protected override void OnTargetHit()
		{
			base.OnTargetHit();
			__isHit = true;//当进入这里的时候就会撞到
			if (__currentState == State.ATTACK_ENABLE)
			{
				int i;
				//判断一下人数是否>0
				int targetCount = __targetNodes.Count;
				// A hit with no targets leaves the state at ATTACK_ENABLE, so the strike stays
				// armed.
				if (targetCount > 0)
				{
					//对目标造成伤害，同时附加 ADD_BUFF_ID_INDEX 对应的buff
					for (i = 0; i < targetCount; i++)
					{
						__mainLogic.logicActionManager.OnSubHP(__targetNodes[i].index, __bindLogic.sourceRoleIndex,
							__currentScriptValues[DAMAGE_INDEX].nValue);
						__mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index,  __targetNodes[i].index,true);
					}

					//目标几个进入cd
					__currentState = State.ATTACK_CD;
					__currentElapse = __currentScriptValues[DAMAGE_CD_TIME_INDEX].fValue;
					if (__thunderStorm != null)
						__thunderStorm.SetState((int)__currentState);
				}
			}
		}
	}
}
