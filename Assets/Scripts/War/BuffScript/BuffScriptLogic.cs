/*
 * The base class for buff behaviours. OnBind ties an instance to one BuffLogic slot and its role,
 * and OnStart applies the effect. Tick forwards each frame's elapse to OnRun, and OnDelete ends
 * the buff through OnTimeEnd for a normal end or OnEnd otherwise; subclasses override these empty
 * hooks. DispatchDeleteEvent is separate and only fires the external end handlers.
 */
using Utils;
using UnityEngine;

namespace War.BuffScript
{
	/// <summary>
	/// buff的实现 逻辑
	/// </summary>
    public class BuffScriptLogic
    {
        public delegate void buff_event();

        public buff_event timeEndHandler;//正常结束钩子
        public buff_event timeBreakEndHandler;//非正常结束钩子

        protected WarLogic __mainLogic;
        protected BuffLogic __bindLogic;
        protected int __bindIndex;

		protected ScriptValue[] __currentScriptValues;
		protected WarRole __bindRole;
		protected bool __isBreak;
		public bool isStart //表示buffer已经分配了逻辑
		{
			get { return __bindRole!=null; }
		}
		public BuffScriptLogic()
		{
			__isBreak = false;
			// Construction requires the current game state to be a GameWarSystem; with any other
			// state the cast gives null and this line throws.
			__mainLogic = (GameRoot.instance.currentGameState as GameWarSystem).mainLogic;
			__bindIndex = -1;
		}

		public virtual void OnBind(int index)
		{
			// Only the first bind takes effect, and later calls with any index are ignored, so an
			// instance stays tied to one buffer slot.
			if (__bindIndex == -1)
			{
				__bindIndex = index;
				__bindLogic = __mainLogic.bufferManager.bufferPool[index];
                int count = __bindLogic.config.scriptValues != null ? __bindLogic.config.scriptValues.Length : 0;
				// A null scriptValues config gives an empty array, so a subclass that indexes into
				// it would throw. Each configured value is taken through Clone into this
				// instance's own array.
				__currentScriptValues = new ScriptValue[count];
				for (int i = 0; i < count; i++)
				{
					__currentScriptValues[i] = __bindLogic.config.scriptValues[i].Clone();
				}
				__isBreak = false;
				__bindRole = __mainLogic.warRoles[__bindLogic.roleIndex];
			}
		}

		/// <summary>
		/// buff开始 添加系数
		/// </summary>
		/// <param name="index"> 配表索引</param>
		public virtual void OnStart(int index)
		{
			
		}

        public void DispatchDeleteEvent(bool isNormalEnd)
        {
            if(isNormalEnd)
            {
                if (timeEndHandler != null)
                    timeEndHandler();
            }
            else
            {
                if (timeBreakEndHandler != null)
                    timeBreakEndHandler();
            }
        }
		
		
		public void OnDelete(bool isNormalEnd)
		{
			if (isNormalEnd)
				OnTimeEnd();
			else
				OnEnd();
		}

		/// <summary>
		/// 打断
		/// </summary>
		public virtual void OnStateBreak()
		{
			__isBreak = true;
		}

		/// <summary>
		/// 异常结束
		/// </summary>
		public virtual void OnEnd()
		{
			
		}

		protected virtual void OnRun(FFloat elapse)
		{
			
		}

		/// <summary>
		/// 正常结束
		/// </summary>
		protected virtual void OnTimeEnd()
		{
			
		}

		public void OnOverride(int overrideCount )
		{

		}

		public void Tick(FFloat elapse) //每帧调用
		{
			OnRun(elapse);
		}
    }
}
