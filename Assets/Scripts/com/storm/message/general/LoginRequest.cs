/*
 * Login request: cmd defaults to 20001 and account is the only payload.
 */
using ProtoBuf;

namespace com.storm.message.general
{
    [ProtoContract]
    public class LoginRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)20001;
        [ProtoMember(2)] public string account;
    }
}
