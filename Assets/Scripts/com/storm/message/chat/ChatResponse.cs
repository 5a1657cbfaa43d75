/*
 * Reply to a chat request carrying only an ErrorCode.
 */
using ProtoBuf;

namespace com.storm.message.chat
{
    [ProtoContract]
    public class ChatResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
