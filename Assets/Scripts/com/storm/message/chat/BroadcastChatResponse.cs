/*
 * Broadcast chat payload: the ChatType channel in field 1, then sender id, name, head and content
 * text in fields 2 to 5.
 */
using ProtoBuf;

namespace com.storm.message.chat
{
    [ProtoContract]
    public class BroadcastChatResponse : Extensible
    {
        [ProtoMember(1)] public ChatType type;
        [ProtoMember(2)] public string playerId;
        [ProtoMember(3)] public string name;
        [ProtoMember(4)] public string head;
        [ProtoMember(5)] public string content;
    }
}
