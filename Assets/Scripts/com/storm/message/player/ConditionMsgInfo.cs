/*
 * Pair of an int conditionId and its int value.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ConditionMsgInfo : Extensible
    {
        [ProtoMember(1)] public int conditionId;
        [ProtoMember(2)] public int value;
    }
}
