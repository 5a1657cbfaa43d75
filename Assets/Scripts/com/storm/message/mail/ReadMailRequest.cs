/*
 * Read request for one mail: cmd defaults to 32003 and mailId picks it.
 */
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class ReadMailRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)32003;
        [ProtoMember(2)] public string mailId;
    }
}
