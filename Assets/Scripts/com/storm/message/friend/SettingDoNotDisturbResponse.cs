/*
 * Reply to the do-not-disturb setting, carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class SettingDoNotDisturbResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
