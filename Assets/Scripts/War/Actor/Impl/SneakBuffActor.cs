/*
 * Makes the buffed role's Spine sprite transparent when the buff is added and restores its default
 * material when the buff is removed. A repeated application changes nothing, and the role is
 * looked up once, from the buff's roleIndex.
 */
using UnityEngine;

namespace War.Actor.Impl
{
    public class SneakBuffActor : IBuffActor
    {
        private WarRole __bindRole;

        public SneakBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic)
        {
            __bindRole = mainLogic.warRoles[bindBuffLogic.roleIndex];
        }

        public void OnAddBuff()
        {
            //Sprite半透明
            __bindRole.roleActor.SetSpineRoleTransparent();
        }

        public void OnOverride()
        {
            //什么也不需要做
        }

        public void OnRemoveBuff()
        {
            //还原Sprite
            __bindRole.roleActor.ResotreRoleDefaultMaterial();
        }
    }
}
