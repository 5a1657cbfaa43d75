/*
 * One mail entry with its id, sender, text, attachment strings, long deadline, and read and
 * extract flags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class MailMsgInfo : Extensible
    {
        [ProtoMember(1)] public string id;
        /// <summary>
        /// MailMsgType has no zero member, so an unsent type reads as an unnamed 0.
        /// </summary>
        [ProtoMember(2)] public MailMsgType type;
        [ProtoMember(3)] public string senderName;
        [ProtoMember(4)] public string content;
        [ProtoMember(5)] public List<string> attachs = new List<string>();
        [ProtoMember(6)] public long deadline;
        [ProtoMember(7)] public bool isRead;
        [ProtoMember(8)] public bool isExtract;
    }
}
