/*
 * Maps message ids to lists of handlers. Screens register in Start and unregister in OnDestroy,
 * and HomeSystem feeds every incoming message to Dispatch, which calls each handler for that id in
 * registration order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Home
{
    /// <summary>
    /// 网络消息分发: 按消息id注册处理函数(一个id可有多个), 收到消息时依次调用
    /// </summary>
    public class NetMsgMap
    {
        private Dictionary<int, List<Action<MemoryStream, int>>> __handlers = new Dictionary<int, List<Action<MemoryStream, int>>>();

        public void RegisterEvent(int msgId, Action<MemoryStream, int> handler)
        {
            List<Action<MemoryStream, int>> list;
            if (!__handlers.TryGetValue(msgId, out list))
                __handlers[msgId] = list = new List<Action<MemoryStream, int>>();
            // Duplicates are not checked, so registering the same handler twice makes it run twice
            // per message.
            list.Add(handler);
        }

        public void UnRegisterMessage(int msgId, Action<MemoryStream, int> handler)
        {
            List<Action<MemoryStream, int>> list;
            if (__handlers.TryGetValue(msgId, out list))
                list.Remove(handler);
        }

        /// <summary>
        /// 把消息(memStream含消息id, length为总长)交给该id的每个处理函数
        /// </summary>
        public void Dispatch(int msgId, MemoryStream memStream, int length)
        {
            List<Action<MemoryStream, int>> list;
            if (!__handlers.TryGetValue(msgId, out list))
                return;
            // A copy of the list is walked, so a handler may register or unregister during
            // dispatch without breaking the loop; a handler removed mid-dispatch still runs for
            // the current message.
            foreach (Action<MemoryStream, int> handler in list.ToArray())
                handler(memStream, length);
        }
    }
}
