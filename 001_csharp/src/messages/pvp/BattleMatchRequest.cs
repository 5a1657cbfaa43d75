using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class BattleMatchRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31001;
    }
}
