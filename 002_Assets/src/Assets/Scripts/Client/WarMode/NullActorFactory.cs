using System;
using System.Reflection;
using War.Actor;

namespace War.ClientMode
{
    /// <summary>
    /// 无表现的演员工厂：工厂和它造的每个演员都是什么也不显示的代理，战斗逻辑照常运行。
    /// 表现层的 ActorFactory 加入编译前，联网战斗用它
    /// </summary>
    public class NullActorFactory : DispatchProxy
    {
        public static IActorFactory Create()
        {
            return (IActorFactory)Create(typeof(IActorFactory), typeof(NullActorFactory));
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Type type = method.ReturnType;
            if (type.IsInterface) return Create(type, typeof(NullActorFactory));
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
