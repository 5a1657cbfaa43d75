/*
 * Details reply: an ErrorCode state and a PlayerDetailsMsgInfo in field 2.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class PlayerDetailsResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public PlayerDetailsMsgInfo info;
    }
}
