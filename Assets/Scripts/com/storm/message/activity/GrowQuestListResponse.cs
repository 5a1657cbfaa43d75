using ProtoBuf;

namespace com.storm.message.activity
{
    /// <summary>
    /// state is a plain int here, while ReceiveGrowQuestResponse uses ErrorCode.
    /// </summary>
    [ProtoContract]
    public class GrowQuestListResponse : Extensible
    {
        /// <summary>
        /// 任务"打一场对战"的状态(player.RECEIVE_STATE): 未完成, 可领取, 已领取
        /// </summary>
        [ProtoMember(1)] public int state;
    }
}
