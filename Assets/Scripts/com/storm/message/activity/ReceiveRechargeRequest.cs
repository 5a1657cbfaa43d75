/*
 * Request naming one recharge entry by dataId, with the command field defaulting to a cast integer
 * literal.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    [ProtoContract]
    public class ReceiveRechargeRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30086;
        [ProtoMember(2)] public string dataId;
    }
}
