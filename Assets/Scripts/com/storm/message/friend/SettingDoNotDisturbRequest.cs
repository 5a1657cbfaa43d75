/*
 * Sets the do-not-disturb flag: cmd defaults to 31029 and isDoNotDisturb carries the new value.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class SettingDoNotDisturbRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31029;
        [ProtoMember(2)] public bool isDoNotDisturb;
    }
}
