/*
 * A terrain item with a visual actor. Each logic tick it searches for targets and, if any are
 * found, calls __OnTriggerred, whose base version only plays the actor's trigger effect.
 * Subclasses override __OnTriggerred to apply the item.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;

namespace War.AttackorScript.TerrainItem
{
    public class TerrainItemAttackor : SkillTerrainItemAttackor
    {
        public delegate void OnTerrainItemHandler();
        public OnTerrainItemHandler itemRemoveHandler;
        protected ITerrainItemActor __effectActor;

        public TerrainItemAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
            // A virtual call in the constructor, so an override runs before the subclass's own
            // constructor body.
            OnCreateActor();
        }

        protected virtual void OnCreateActor()
        {
            __effectActor = __warLogic.actorFactory.CreateTerrainItemActor(__warLogic.skillManager, __warLogic);
        }

        public override void OnStart()
        {
            base.OnStart();
            if (__effectActor != null) __effectActor.OnStart(nodeData.Value);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            if (__effectActor != null)
            {
                __effectActor.OnRemove();
                // The actor is dropped before itemRemoveHandler runs, so a second OnRemove does
                // not remove it again.
                __effectActor = null;
            }
            if (itemRemoveHandler != null) itemRemoveHandler();
        }

        protected virtual void __OnTriggerred()
        {
            if (__effectActor != null) __effectActor.OnTrigger();
        }

        protected override void __OnRunLogic(Utils.FFloat elapse)
        {
            __FindTargets();
            if (__attackorTargets.Count > 0) __OnTriggerred();
        }
    }
}
