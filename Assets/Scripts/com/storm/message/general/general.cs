/*
 * Empty general message shells; being Extensible, they keep any fields read into them when
 * serialized again.
 */
using ProtoBuf;

namespace com.storm.message.general
{
    [ProtoContract] public class ErrorResponse : Extensible { }
    [ProtoContract] public class FrameInfoRequest : Extensible { }
    [ProtoContract] public class HeartbeatRequest : Extensible { }
    [ProtoContract] public class HeartbeatResponse : Extensible { }
    [ProtoContract] public class LoginGameRequest : Extensible { }
    [ProtoContract] public class LoginGameResponse : Extensible { }
}
