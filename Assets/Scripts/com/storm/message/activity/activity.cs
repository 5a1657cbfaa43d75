/*
 * Declares further activity message types as protobuf-net contracts with no fields of their own.
 * Because each derives from Extensible, any fields a received message carries are kept as
 * extension data rather than dropped, and are written back if the object is serialized again.
 * ActivityType is an enum with no named members.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    /// <summary>
    /// None of these classes declares a ProtoMember, so reading a value from a received instance
    /// means going through the Extensible extension API by field number.
    /// </summary>
    [ProtoContract] public class AchievementListRequest : Extensible { }
    [ProtoContract] public class AchievementListResponse : Extensible { }
    [ProtoContract] public class AchievementMsgInfo : Extensible { }
    [ProtoContract] public class ActivityExchangeMsgInfo : Extensible { }
    [ProtoContract] public class ActivityItemMsgInfo : Extensible { }
    [ProtoContract] public class ActivityListRequest : Extensible { }
    [ProtoContract] public class ActivityListResponse : Extensible { }
    [ProtoContract] public class ActivityMsgInfo : Extensible { }
    [ProtoContract] public class ActivityPosterListResponse : Extensible { }
    [ProtoContract] public class ActivityPosterMsgInfo : Extensible { }
    /// <summary>
    /// With no named members, this type can hold only the default 0 or values cast from integers.
    /// </summary>
    public enum ActivityType { }
    [ProtoContract] public class ChallengeQuestListRequest : Extensible { }
    [ProtoContract] public class ChallengeQuestListResponse : Extensible { }
    [ProtoContract] public class ChallengeQuestMsgInfo : Extensible { }
    [ProtoContract] public class ExchangeActivityRequest : Extensible { }
    [ProtoContract] public class ExchangeActivityResponse : Extensible { }
    [ProtoContract] public class FirstChargeInfoRequest : Extensible { }
    [ProtoContract] public class FirstChargeInfoResponse : Extensible { }
    [ProtoContract] public class GrowQuestMsgInfo : Extensible { }
    [ProtoContract] public class LimitActivityDataResponse : Extensible { }
    [ProtoContract] public class LimitActivityMsgInfo : Extensible { }
    [ProtoContract] public class LivenessBoxMsgInfo : Extensible { }
    [ProtoContract] public class LivenessQuestListRequest : Extensible { }
    [ProtoContract] public class LivenessQuestListResponse : Extensible { }
    [ProtoContract] public class LivenessQuestMsgInfo : Extensible { }
    [ProtoContract] public class OpenNewChallengeQuestRequest : Extensible { }
    [ProtoContract] public class OpenNewChallengeQuestResponse : Extensible { }
    [ProtoContract] public class PayLimitActivityRequest : Extensible { }
    [ProtoContract] public class PayLimitActivityResponse : Extensible { }
    /// <summary>
    /// Serializing a newly created instance of any of these types writes an empty message, since it
    /// has neither declared fields nor stored extension data.
    /// </summary>
    [ProtoContract] public class ReceiveAchievementRequest : Extensible { }
    [ProtoContract] public class ReceiveAchievementResponse : Extensible { }
    [ProtoContract] public class ReceiveActivityRequest : Extensible { }
    [ProtoContract] public class ReceiveActivityResponse : Extensible { }
    [ProtoContract] public class ReceiveChallengeQuestRequest : Extensible { }
    [ProtoContract] public class ReceiveChallengeQuestResponse : Extensible { }
    [ProtoContract] public class ReceiveFirstChargeRequest : Extensible { }
    [ProtoContract] public class ReceiveFirstChargeResponse : Extensible { }
    [ProtoContract] public class ReceiveLivenessBoxRequest : Extensible { }
    [ProtoContract] public class ReceiveLivenessBoxResponse : Extensible { }
    [ProtoContract] public class ReceiveLivenessQuestRequest : Extensible { }
    [ProtoContract] public class ReceiveLivenessQuestResponse : Extensible { }
    /// <summary>
    /// Protobuf matches data by field number, not class name, so the receiving code's choice of
    /// class decides how the bytes are read.
    /// </summary>
    [ProtoContract] public class ReceiveSevenDayRequest : Extensible { }
    [ProtoContract] public class ReceiveSevenDayResponse : Extensible { }
    [ProtoContract] public class ReceiveSignInRequest : Extensible { }
    [ProtoContract] public class ReceiveSignInResponse : Extensible { }
    [ProtoContract] public class RechargeListRequest : Extensible { }
    [ProtoContract] public class RechargeListResponse : Extensible { }
    [ProtoContract] public class RechargeMsgInfo : Extensible { }
    [ProtoContract] public class RemoveChallengeQuestRequest : Extensible { }
    [ProtoContract] public class RemoveChallengeQuestResponse : Extensible { }
    [ProtoContract] public class SevenDayListRequest : Extensible { }
    [ProtoContract] public class SevenDayListResponse : Extensible { }
    [ProtoContract] public class SevenDayMsgInfo : Extensible { }
    [ProtoContract] public class SignInListRequest : Extensible { }
    [ProtoContract] public class SignInListResponse : Extensible { }
    [ProtoContract] public class SignInMsgInfo : Extensible { }
    [ProtoContract] public class UpdateChallengeQuestRequest : Extensible { }
    [ProtoContract] public class UpdateChallengeQuestResponse : Extensible { }
}
