namespace War.Actor
{
    /// <summary>
    /// Only a holder for the load-complete delegate type.
    /// </summary>
    public class RoleActorHandler
    {
        /// <summary>
        /// 角色资源加载事件OK
        /// </summary>
        /// <param name="roleActor"></param>
        public delegate void OnRoleResourceLoadOK(IRoleActor roleActor);
    }
}
