/*
 * Shared shells: three empty Extensible records and GameMode, an enum with no members.
 */
using ProtoBuf;

namespace com.storm.message
{
    [ProtoContract] public class DanMsgData : Extensible { }
    public enum GameMode { }
    [ProtoContract] public class HeroInfoMsgData : Extensible { }
    [ProtoContract] public class SkillMsgData : Extensible { }
}
