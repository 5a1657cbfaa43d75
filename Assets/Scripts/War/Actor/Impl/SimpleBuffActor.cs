/*
 * Shows a buff by binding an effect to a bone of the role that carries it, for as long as the buff
 * lasts. OnAddBuff creates the effect node from the buff config, and OnRemoveBuff destroys it.
 * Subclasses override __OnModelCreate and __OnModelDestroy to show something else. OnOverride does
 * nothing at this level.
 */
namespace War.Actor.Impl
{
    /// <summary>
    /// 简单Buff表现：buff期间把特效（modelRes）绑在角色的骨骼（bindBone）上
    /// </summary>
    public class SimpleBuffActor : IBuffActor
    {
        protected WarLogic __mainLogic;
        protected BuffLogic __bindBuffLogic;
        protected EffectNode __bindEffctNode;

        public SimpleBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic)
        {
            __mainLogic = mainLogic;
            __bindBuffLogic = bindBuffLogic;
        }

        public void OnAddBuff()
        {
            __OnModelCreate();
        }

        public virtual void OnOverride()
        {
        }

        public void OnRemoveBuff()
        {
            __OnModelDestroy();
        }

        protected virtual void __OnModelCreate()
        {
            Table.BuffTable.Config config = __bindBuffLogic.config;
            // An empty modelRes or "-1" means the buff has no visual. The node then stays null,
            // and removing the buff does nothing.
            if (string.IsNullOrEmpty(config.modelRes) || config.modelRes == "-1")
                return;
            __bindEffctNode = new EffectNode();
            // Binds to the actor of the role the buff sits on, not the role that cast it.
            __bindEffctNode.StartBind(config.modelRes, __mainLogic.warRoles[__bindBuffLogic.roleIndex].roleActor, config.bindBone);
        }

        protected virtual void __OnModelDestroy()
        {
            // Guards the case where no effect was ever created.
            if (__bindEffctNode == null)
                return;
            __bindEffctNode.Destroy();
            __bindEffctNode = null;
        }
    }
}
