/*
 * Sets the invite flag: cmd defaults to 30047 and inviteFlag carries the bool.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ModifyIntimacyInviteRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30047;
        [ProtoMember(2)] public bool inviteFlag;
    }
}
