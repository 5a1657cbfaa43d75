/*
 * Mail list reply: a MailMsgInfo list, created empty, with no state code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class MailListResponse : Extensible
    {
        [ProtoMember(1)] public List<MailMsgInfo> mailInfos = new List<MailMsgInfo>();
    }
}
