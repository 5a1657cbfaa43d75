/*
 * Request message whose only field, tag 1, defaults to the named command
 * CMD_ACTIVITY_GET_ALL_NOTICE_REQ.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    [ProtoContract]
    public class LimitActivityDataRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = ProtobufMessageCommand.CMD_ACTIVITY_GET_ALL_NOTICE_REQ;
    }
}
