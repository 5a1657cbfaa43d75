/*
 * Message carrying union system messages as strings; the list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class NotifyUnionSystemMsgResponse : Extensible
    {
        [ProtoMember(1)] public List<string> systemMsgs = new List<string>();
    }
}
