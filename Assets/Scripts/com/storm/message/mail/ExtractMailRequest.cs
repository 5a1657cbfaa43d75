using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class ExtractMailRequest : Extensible
    {
        /// <summary>
        /// The reply id SC_EXTRACT_MAIL is 32006, one above this cmd.
        /// </summary>
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)32005;
        [ProtoMember(2)] public List<string> mailIds = new List<string>();
        /// <summary>
        /// Quick claim: every unclaimed mail of these types (when mailIds is empty).
        /// </summary>
        [ProtoMember(3)] public List<MailMsgType> types = new List<MailMsgType>();
    }
}
