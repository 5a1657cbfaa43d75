/*
 * Response carrying only an ErrorCode result in field 1.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    [ProtoContract]
    public class ReceiveGrowQuestResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
