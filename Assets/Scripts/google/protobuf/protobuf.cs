/*
 * Shells named after the descriptor types of Google's descriptor.proto, with nested
 * ExtensionRange, Location and NamePart classes and empty enums inside some of them. None declares
 * a ProtoMember, so all content read into them lives only in Extensible's unknown-field store and
 * is written back as is. The enums have no members, so only casts produce their values.
 */
using ProtoBuf;

namespace google.protobuf
{
    [ProtoContract] public class DescriptorProto : Extensible { [ProtoContract] public class ExtensionRange : Extensible { } }
    [ProtoContract] public class EnumDescriptorProto : Extensible { }
    [ProtoContract] public class EnumOptions : Extensible { }
    [ProtoContract] public class EnumValueDescriptorProto : Extensible { }
    [ProtoContract] public class EnumValueOptions : Extensible { }
    /// <summary>
    /// Label and Type are nested, so code names them as FieldDescriptorProto.Label and
    /// FieldDescriptorProto.Type.
    /// </summary>
    [ProtoContract] public class FieldDescriptorProto : Extensible { public enum Label { } public enum Type { } }
    [ProtoContract] public class FieldOptions : Extensible { public enum CType { } }
    [ProtoContract] public class FileDescriptorProto : Extensible { }
    [ProtoContract] public class FileDescriptorSet : Extensible { }
    [ProtoContract] public class FileOptions : Extensible { public enum OptimizeMode { } }
    [ProtoContract] public class MessageOptions : Extensible { }
    [ProtoContract] public class MethodDescriptorProto : Extensible { }
    [ProtoContract] public class MethodOptions : Extensible { }
    [ProtoContract] public class ServiceDescriptorProto : Extensible { }
    [ProtoContract] public class ServiceOptions : Extensible { }
    [ProtoContract] public class SourceCodeInfo : Extensible { [ProtoContract] public class Location : Extensible { } }
    [ProtoContract] public class UninterpretedOption : Extensible { [ProtoContract] public class NamePart : Extensible { } }
}
