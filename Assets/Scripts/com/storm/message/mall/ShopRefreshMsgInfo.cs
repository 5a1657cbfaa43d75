/*
 * Shop refresh record carrying one item string in field 1.
 */
using ProtoBuf;

namespace com.storm.message.mall
{
    [ProtoContract]
    public class ShopRefreshMsgInfo : Extensible
    {
        [ProtoMember(1)] public string item;
    }
}
