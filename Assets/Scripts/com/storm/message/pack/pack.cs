/*
 * Pack message shells: one ItemMsgInfo record and request and reply pairs for info, sell and use,
 * all without fields of their own.
 */
using ProtoBuf;

namespace com.storm.message.pack
{
    [ProtoContract] public class ItemMsgInfo : Extensible { }
    [ProtoContract] public class PackInfoRequest : Extensible { }
    [ProtoContract] public class PackInfoResponse : Extensible { }
    [ProtoContract] public class SellItemRequest : Extensible { }
    [ProtoContract] public class SellItemResponse : Extensible { }
    [ProtoContract] public class UseItemRequest : Extensible { }
    [ProtoContract] public class UseItemResponse : Extensible { }
}
