using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class ExtractMailRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)32005;
        [ProtoMember(2)] public List<string> mailIds = new List<string>();
    }
}
