/*
 * Removes mails in bulk: cmd defaults to 32007 and mailIds, created empty, lists the mails.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class RemoveMailRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)32007;
        [ProtoMember(2)] public List<string> mailIds = new List<string>();
    }
}
