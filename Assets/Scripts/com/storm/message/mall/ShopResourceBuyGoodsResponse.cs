/*
 * Purchase reply carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.mall
{
    [ProtoContract]
    public class ShopResourceBuyGoodsResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
