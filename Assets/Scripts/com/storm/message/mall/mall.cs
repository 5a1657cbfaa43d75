/*
 * Mall and shop message shells with no fields, covering mall info and the activity, refresh and
 * resource shops. Being Extensible, each keeps the unknown fields read into it and writes them
 * back out on serialization, so passing one through unchanged does not lose data.
 */
using ProtoBuf;

namespace com.storm.message.mall
{
    [ProtoContract] public class MallInfoRequest : Extensible { }
    [ProtoContract] public class MallInfoResponse : Extensible { }
    [ProtoContract] public class ShopActivityADGoodsRequest : Extensible { }
    [ProtoContract] public class ShopActivityADGoodsResponse : Extensible { }
    [ProtoContract] public class ShopActivityBuyGoodsRequest : Extensible { }
    [ProtoContract] public class ShopActivityBuyGoodsResponse : Extensible { }
    [ProtoContract] public class ShopActivityMessage : Extensible { }
    [ProtoContract] public class ShopActivityMsgInfo : Extensible { }
    [ProtoContract] public class ShopRefreshBuyGoodsRequest : Extensible { }
    [ProtoContract] public class ShopRefreshBuyGoodsResponse : Extensible { }
    [ProtoContract] public class ShopRefreshMessage : Extensible { }
    [ProtoContract] public class ShopResourceMessage : Extensible { }
    [ProtoContract] public class ShopResourceMsgInfo : Extensible { }
}
