/*
 * Friend search request: cmd defaults to 31005 and name is the search text.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class FindFriendRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31005;
        [ProtoMember(2)] public string name;
    }
}
