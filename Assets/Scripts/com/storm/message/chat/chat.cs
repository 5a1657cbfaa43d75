/*
 * Declares further chat message contracts with no fields; each keeps received data only as
 * Extensible extension data.
 */
using ProtoBuf;

namespace com.storm.message.chat
{
    [ProtoContract] public class BroadcastMarqueeResponse : Extensible { }
    [ProtoContract] public class NotifySecretChatResponse : Extensible { }
    [ProtoContract] public class SecretChatRequest : Extensible { }
    [ProtoContract] public class SecretChatResponse : Extensible { }
    [ProtoContract] public class ShieldChatRequest : Extensible { }
    [ProtoContract] public class ShieldChatResponse : Extensible { }
}
