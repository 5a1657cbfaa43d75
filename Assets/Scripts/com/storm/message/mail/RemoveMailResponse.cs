/*
 * Remove reply listing mailIds, with no ErrorCode state field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class RemoveMailResponse : Extensible
    {
        [ProtoMember(1)] public List<string> mailIds = new List<string>();
    }
}
