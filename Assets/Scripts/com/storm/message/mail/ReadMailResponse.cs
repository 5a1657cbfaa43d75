/*
 * Read reply carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class ReadMailResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
