/*
 * Pair of a string id and an int state, listed in LoginResponse.myWayList.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class MyWayMsgInfo : Extensible
    {
        [ProtoMember(1)] public string id;
        [ProtoMember(2)] public int state;
    }
}
