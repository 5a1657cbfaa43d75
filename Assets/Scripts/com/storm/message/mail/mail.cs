/*
 * Mail message shells without fields; Extensible keeps whatever fields are read into them for
 * re-serialization.
 */
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract] public class DemandMailRequest : Extensible { }
    [ProtoContract] public class DemandMailResponse : Extensible { }
    [ProtoContract] public class GiveMailRequest : Extensible { }
    [ProtoContract] public class GiveMailResponse : Extensible { }
    [ProtoContract] public class YesNoMailRequest : Extensible { }
    [ProtoContract] public class YesNoMailResponse : Extensible { }
}
