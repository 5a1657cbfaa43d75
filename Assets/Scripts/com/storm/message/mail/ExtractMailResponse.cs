/*
 * Claim reply: an ErrorCode state and the mailIds the reply reports, in a list created empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class ExtractMailResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public List<string> mailIds = new List<string>();
    }
}
