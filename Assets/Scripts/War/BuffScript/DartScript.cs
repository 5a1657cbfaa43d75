/*
 * Drives a dart dash. The bound role moves along a timeline from its position to a point ahead of
 * it, while the radius-check base class looks for targets. On a hit, the buff removes itself, adds
 * a one-shot attackor that applies repel buffs to the targets, and adds an end buff to the dasher.
 * If the time runs out or the state is broken, attackFailHandler is called instead. Callers set
 * attackSuccessfulHandler and attackFailHandler to learn which outcome happened.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

using Table;

using War.RoleAction;
using War.AttackorScript;
using War.SkillScript;


namespace War.BuffScript
{
    /// <summary>
    /// 飞镖（位移）逻辑
    /// </summary>
    public class DartScript : RadiusCheckBaseScript
    {
        /// <summary>
        /// Gets the targets the dart hit; the result attackor passes this on to
        /// attackSuccessfulHandler.
        /// </summary>
        public delegate void OnAttackHandler(List<LogicActionManager.RoleNode> targetNodes);

        public delegate void OnAttackFailHandler();

        public OnAttackHandler attackSuccessfulHandler;

        public OnAttackFailHandler attackFailHandler;

        public const int REPEL_BUFF_ID_INDEX = 0;      //排斥状态buff id
        public const int DART_DISTANCE_INDEX = 1;      //飞镖冲刺距离
        public const int END_BUFF_ID_INDEX = 2;        //冲刺结束作用的Buff

        private TimeLineAction __moveAction;          //冲刺移动

        /// <summary>
        /// 攻击成功后，在持续周期内创建一个数据逻辑（不管距离，有无子弹（Miss子弹也算成功），只要攻击到了就算成功）
        /// </summary>
        public class DartResultDealyAttackor : SkillAttackor
        {
            public WarLogic mainLogic;
            public int repelBuffConfigIndex;
            public Vector3 forward;
            public List<LogicActionManager.RoleNode> targetNodes;

            OnAttackHandler __attackSuccessfulHandler;

            public DartResultDealyAttackor(int configIndex, int camp, int roleIndex, OnAttackHandler attackSuccessfulHandler)
                : base(configIndex, camp, roleIndex)
            {
                __attackSuccessfulHandler = attackSuccessfulHandler;
            }

            public override void OnStart()
            {
            }

            public override void OnRemove()
            {
            }

            /// <summary>
            /// Runs only once: it notifies success, handles each target, and then removes its own
            /// skill node at the end.
            /// </summary>
            public override void Run(FFloat elapse)
            {
                if (__attackSuccessfulHandler != null)
                    __attackSuccessfulHandler(targetNodes);

                RepelStateScript repelScript;
                int buffIndex;
                for (int i = 0, nCnt = targetNodes.Count; i < nCnt; i++)
                {
                    // Normal attack damage is applied only when the game logic has common-attack
                    // damage enabled.
                    if (mainLogic.isCommonAttackDamage)
                        mainLogic.logicActionManager.OnAttack(sourceRoleIndex, targetNodes[i].index);

                    // If the repel buff can't be added (-1), the target is told through
                    // OnDartReplEndError. Otherwise the repel script gets the dasher's forward as
                    // its push direction.
                    buffIndex = mainLogic.bufferManager.AddBuffer(repelBuffConfigIndex, sourceRoleIndex, targetNodes[i].index, true);
                    if (buffIndex != -1)
                    {
                        repelScript = mainLogic.bufferManager.bufferPool[buffIndex].scriptLogic as RepelStateScript;
                        if (repelScript != null)
                            repelScript.forward = forward;
                    }
                    else
                        mainLogic.warRoles[targetNodes[i].index].OnDartReplEndError();
                }

                mainLogic.skillManager.RemoveSkillNode(nodeData.Value);
            }
        }

        public override void OnStart(int index)
        {
            base.OnStart(index); 

            // The timeline moves the bound role by its index over the buff's keepTime. The end
            // point is the start position plus the forward times the base dart distance plus the
            // skill bag's extra dart distance. Example: base 5 and extra 1 give a point 6 units
            // ahead.
            __moveAction = new TimeLineAction(__bindRole.index);
            
            __moveAction.SetAttribute(__bindLogic.config.keepTime, __bindRole.GetPosition(),
                __bindRole.GetPosition() + __bindRole.GetForward() * (__currentScriptValues[DART_DISTANCE_INDEX].fValue.toRoundFloat() + __bindRole.skillBag.dartAdditionDistance.toRoundFloat()));
        }

        void __OnRemove()
        {
            __moveAction = null;
        }

        protected override void OnTimeEnd()
        {
            base.OnTimeEnd();
            
            __OnRemove();

            // Running out of time without a hit counts as a failed dart.
            if (attackFailHandler != null)
                attackFailHandler();
        }

        public override void OnStateBreak()
        {
            base.OnStateBreak();

            // A broken state also counts as a failure, but unlike OnTimeEnd it does not clear the
            // move action.
            if (attackFailHandler != null)
                attackFailHandler();
        }

        public override void OnEnd()
        {
 	         base.OnEnd();
             __OnRemove();
        }

        protected override void OnRun(FFloat elapse)
        {
            // The move runs before the base radius check, so targets are checked against this
            // step's new position.
            if (__moveAction != null)
                __moveAction.Run(elapse);

            base.OnRun(elapse);
        }

        protected override void OnTargetHit()
        {
            base.OnTargetHit();

            // The dash buff removes itself first, so its move stops at the point of the hit.
            __mainLogic.bufferManager.RemoveBuffer(__bindIndex);

            // Config index -1 marks a node with no table config. The base class owns and reuses
            // __targetNodes, so the targets are copied into a new list here.
            DartResultDealyAttackor dartResultDealyAttackor = new DartResultDealyAttackor(-1, __bindRole.camp, __bindRole.index, attackSuccessfulHandler);
            dartResultDealyAttackor.mainLogic = __mainLogic;
            dartResultDealyAttackor.repelBuffConfigIndex = GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[REPEL_BUFF_ID_INDEX].nValue];
            dartResultDealyAttackor.forward = __bindRole.GetForward();
            dartResultDealyAttackor.targetNodes = new List<LogicActionManager.RoleNode>();
            dartResultDealyAttackor.targetNodes.AddRange(__targetNodes);
            __mainLogic.skillManager.AddSkillNode(dartResultDealyAttackor);

            // The end buff is applied by the dasher to itself.
            __mainLogic.bufferManager.AddBuffer(GameTableManager.instance.GetTable<BuffTable>().indexMap[__currentScriptValues[END_BUFF_ID_INDEX].nValue], 
                __bindRole.index, __bindRole.index, true);
        }
    }
}
