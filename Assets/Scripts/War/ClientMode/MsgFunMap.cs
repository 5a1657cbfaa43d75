/*
 * Maps message ids to handlers and routes each received packet by the id in its SSidMsg header.
 * Packets with no handler are dropped.
 */
using System.Collections.Generic;

namespace War.ClientMode
{
    /// <summary>
    /// 战斗服消息处理表：按 SSidMsg 头的消息号调用注册的处理函数
    /// </summary>
    public class MsgFunMap
    {
        public unsafe delegate void MsgFun(byte* bytes, int length);

        private Dictionary<ushort, MsgFun> __funs = new Dictionary<ushort, MsgFun>();

        public void RegisterEvent(ushort id, MsgFun fun)
        {
            // Registering the same id again replaces the earlier handler.
            __funs[id] = fun;
        }

        /// <summary>
        /// 把一个包交给它的处理函数（没有注册的忽略）
        /// </summary>
        public unsafe void Dispatch(byte[] packet)
        {
            // The array is pinned only for this call, so a handler must not keep the pointer.
            fixed (byte* bytes = packet)
            {
                MsgFun fun;
                if (__funs.TryGetValue(((SMessage.SSidMsg*)bytes)->id, out fun)) fun(bytes, packet.Length);
            }
        }
    }
}
