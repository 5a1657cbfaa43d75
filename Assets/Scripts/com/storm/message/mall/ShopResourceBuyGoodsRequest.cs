/*
 * Resource shop purchase: cmd defaults to 30059 and dataId picks the goods.
 */
using ProtoBuf;

namespace com.storm.message.mall
{
    [ProtoContract]
    public class ShopResourceBuyGoodsRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30059;
        [ProtoMember(2)] public string dataId;
    }
}
