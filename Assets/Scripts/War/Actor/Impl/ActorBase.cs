/*
 * Base actor that remembers the actor manager owning it plus an opaque node data object, and
 * reports both back to that manager when destroyed.
 */
namespace War.Actor.Impl
{
    public class ActorBase : IActor
    {
        private object __nodeData;
        protected IActorManager __actorManager;

        public ActorBase()
        {
            __nodeData = null;
            __actorManager = null;
        }

        public void SetOwnedActorManager(IActorManager ownedManager, object nodeData)
        {
            //设置管理器
            __nodeData = nodeData;
            __actorManager = ownedManager;
        }

        public virtual void SetClientPlayer(int playerIndex) { }
        
        /// <summary>
        /// Without a prior SetOwnedActorManager call the manager is null and nothing is reported.
        /// </summary>
        public virtual void Destroy()
        {
            if (__actorManager != null)
                __actorManager.OnActorDestroy(this, __nodeData);
        }
    }
}
