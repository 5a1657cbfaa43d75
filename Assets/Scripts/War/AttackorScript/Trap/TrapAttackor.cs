/*
 * A base trap with three states. NORMAL traps search for targets each logic tick. By default, a
 * hit moves a trap to TRIGGERRED and removes it, and OnBreak moves it to BREAK and removes it. The
 * actor is told of each change. OnRemove tells the actor only if the trap is still NORMAL, because
 * the trigger or break call has already informed it.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;

namespace War.AttackorScript.Trap
{
    public class TrapAttackor : SkillTerrainItemAttackor
    {
        public enum State
        {
            NORMAL,
            TRIGGERRED,
            BREAK,
        }

        public State state { get; protected set; }

        protected ITrapActor __trapActor;
        public TrapAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
            state = State.NORMAL;
            // A virtual call in the constructor: an override runs before the subclass constructor
            // body.
            OnCreateActor();
        }

        protected virtual void OnCreateActor()
        {
            __trapActor = __warLogic.actorFactory.CreateTrapActor(__warLogic.skillManager, __warLogic);
        }

        public override void OnStart()
        {
            base.OnStart();
            if (__trapActor != null) __trapActor.OnStart(nodeData.Value);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            if (state == State.NORMAL && __trapActor != null) __trapActor.OnRemove();
        }

        public virtual void OnBreak()
        {
            state = State.BREAK;
            if (__trapActor != null) __trapActor.OnBreak();
            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }

        protected override void __OnRunLogic(Utils.FFloat elapse)
        {
            // Triggered or broken traps stop searching, which leaves later ticks free for subclass
            // logic such as the timer bomb's countdown.
            if (state == State.NORMAL)
            {
                __FindTargets();
                if (__attackorTargets.Count > 0) __OnTriggerred();
            }
        }

        protected virtual void __OnTriggerred()
        {
            state = State.TRIGGERRED;
            if (__trapActor != null) __trapActor.OnTriggerred();
            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }
    }
}
