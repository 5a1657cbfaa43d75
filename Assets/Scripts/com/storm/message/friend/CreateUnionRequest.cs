/*
 * Union creation request: cmd defaults to 31025, followed by name, desc, headId, addType and
 * limitCup.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class CreateUnionRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31025;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string desc;
        [ProtoMember(4)] public string headId;
        /// <summary>
        /// An addType left unset stays FREE_TO_JOIN, the enum's zero value.
        /// </summary>
        [ProtoMember(5)] public UnionAddType addType;
        [ProtoMember(6)] public int limitCup;
    }
}
