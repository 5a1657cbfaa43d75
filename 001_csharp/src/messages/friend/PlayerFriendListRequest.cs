using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class PlayerFriendListRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31001;
    }
}
