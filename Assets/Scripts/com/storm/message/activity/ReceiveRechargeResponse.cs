/*
 * Response returning an ErrorCode plus the dataId it refers to.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    [ProtoContract]
    public class ReceiveRechargeResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public string dataId;
    }
}
