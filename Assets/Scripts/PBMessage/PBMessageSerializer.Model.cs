/*
 * Implements a protobuf-net TypeModel. GetKeyImpl maps a type to its index in knownTypes, and
 * Serialize and Deserialize hand the object to a reflection-based walker. Each type's
 * [ProtoMember] fields and properties are collected once, sorted by tag and cached. Writing emits
 * them in tag order, expanding List<T> into one entry per item; reading matches each incoming tag
 * to a member and recurses into nested messages as sub-items. ProtobufMessageCommand and
 * LimitActivityDataRequest use their own Write overloads, and unknown tags are kept as extension
 * data where the object allows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// The type model's hooks: the precompiled writers for their types, every other message written and read
/// member by member from its [ProtoMember] fields and properties.
/// </summary>
public sealed partial class PBMessageSerializer : TypeModel
{
    /// <summary>
    /// Type-to-key map used by GetKeyImpl; Deserialize searches it by value when it has no
    /// instance.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes;
    /// <summary>
    /// Per-type member cache, guarded by its own lock because serialization may run on several
    /// threads.
    /// </summary>
    private static readonly Dictionary<Type, ProtoField[]> __fieldsMap = new Dictionary<Type, ProtoField[]>();

    /// <summary>
    /// A [ProtoMember] field or property; for a List&lt;T&gt; the item type.
    /// </summary>
    private class ProtoField
    {
        public int tag;
        public MemberInfo member;
        public Type type;
        /// <summary>
        /// For List&lt;T&gt; members, type holds T, so reading and writing work one item at a time.
        /// </summary>
        public bool isList;

        public object Get(object obj)
        {
            return member is FieldInfo field ? field.GetValue(obj) : ((PropertyInfo)member).GetValue(obj);
        }

        public void Set(object obj, object value)
        {
            if (member is FieldInfo field) field.SetValue(obj, value);
            else ((PropertyInfo)member).SetValue(obj, value);
        }
    }

    protected override int GetKeyImpl(Type key)
    {
        // -1 tells protobuf-net the type is not part of this model.
        return knownTypes.TryGetValue(key, out int index) ? index : -1;
    }

    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        WriteObject(value, dest);
    }

    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        // Without an instance, the type is found by a linear scan of knownTypes for this key.
        Type type = value != null ? value.GetType() : knownTypes.First(pair => pair.Value == key).Key;
        if (type.IsEnum) return Enum.ToObject(type, source.ReadInt32());
        // An existing object is filled in place; otherwise one is created through its
        // parameterless constructor.
        return ReadObject(value ?? Activator.CreateInstance(type), source);
    }

    private static ProtoField[] GetFields(Type type)
    {
        lock (__fieldsMap)
        {
            if (__fieldsMap.TryGetValue(type, out ProtoField[] fields)) return fields;
            var list = new List<ProtoField>();
            // Public and non-public instance members both count, as long as they carry
            // [ProtoMember].
            foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var attribute = member.GetCustomAttribute<ProtoMemberAttribute>();
                if (attribute == null) continue;
                Type valueType = member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
                // Only List<T> is expanded as a repeated field; any other member type is written
                // as a single value.
                bool isList = valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>);
                list.Add(new ProtoField { tag = attribute.Tag, member = member, isList = isList, type = isList ? valueType.GetGenericArguments()[0] : valueType });
            }
            // Sorting fixes the write order, e.g. tags 3, 1, 2 are written as 1, 2, 3.
            list.Sort((a, b) => a.tag.CompareTo(b.tag));
            // Stored while the lock is still held, so concurrent first calls for a type build the
            // array only once.
            return __fieldsMap[type] = list.ToArray();
        }
    }

    private static void WriteObject(object obj, ProtoWriter writer)
    {
        if (obj is com.storm.message.ProtobufMessageCommand command)
        {
            Write(command, writer);
            return;
        }
        if (obj is com.storm.message.activity.LimitActivityDataRequest limitActivityDataRequest)
        {
            Write(limitActivityDataRequest, writer);
            return;
        }
        foreach (ProtoField field in GetFields(obj.GetType()))
        {
            object value = field.Get(obj);
            // Null members are left out of the output and read back as the member's default.
            if (value == null) continue;
            if (!field.isList) WriteValue(field.tag, value, writer);
            else foreach (object item in (IList)value) WriteValue(field.tag, item, writer);
        }
        // Extension data kept from an earlier read is written back after the known fields.
        if (obj is IExtensible extensible) ProtoWriter.AppendExtensionData(extensible, writer);
    }

    private static void WriteValue(int tag, object value, ProtoWriter writer)
    {
        if (tag == 1 && value is com.storm.message.ProtobufMessageCommand command)
        {
            Write(command, writer);
            return;
        }
        switch (Type.GetTypeCode(value.GetType()))
        {
            case TypeCode.Boolean:
                ProtoWriter.WriteFieldHeader(tag, WireType.Variant, writer);
                ProtoWriter.WriteBoolean((bool)value, writer);
                return;
            case TypeCode.Int32:
                ProtoWriter.WriteFieldHeader(tag, WireType.Variant, writer);
                // Type.GetTypeCode of an enum reports its underlying type, so Int32-based enums
                // land here and are converted.
                ProtoWriter.WriteInt32(Convert.ToInt32(value), writer);
                return;
            case TypeCode.Int64:
                ProtoWriter.WriteFieldHeader(tag, WireType.Variant, writer);
                ProtoWriter.WriteInt64((long)value, writer);
                return;
            case TypeCode.Single:
                ProtoWriter.WriteFieldHeader(tag, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle((float)value, writer);
                return;
            case TypeCode.Double:
                ProtoWriter.WriteFieldHeader(tag, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble((double)value, writer);
                return;
            case TypeCode.String:
                ProtoWriter.WriteFieldHeader(tag, WireType.String, writer);
                ProtoWriter.WriteString((string)value, writer);
                return;
        }
        // Everything else, byte arrays and nested messages, is length-delimited.
        ProtoWriter.WriteFieldHeader(tag, WireType.String, writer);
        if (value is byte[] bytes)
        {
            ProtoWriter.WriteBytes(bytes, writer);
            return;
        }
        // The sub-item lets the writer prefix the nested message with its length.
        SubItemToken token = ProtoWriter.StartSubItem(value, writer);
        WriteObject(value, writer);
        ProtoWriter.EndSubItem(token, writer);
    }

    private static object ReadObject(object obj, ProtoReader reader)
    {
        ProtoField[] fields = GetFields(obj.GetType());
        int tag;
        // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
        while ((tag = reader.ReadFieldHeader()) > 0)
        {
            ProtoField field = Array.Find(fields, f => f.tag == tag);
            if (field == null)
            {
                if (obj is IExtensible extensible) reader.AppendExtensionData(extensible);
                else reader.SkipField();
            }
            else if (field.isList)
            {
                var list = (IList)field.Get(obj);
                // The list is created on the first item; later items with the same tag append to
                // it.
                if (list == null) field.Set(obj, list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.type)));
                list.Add(ReadValue(field.type, null, reader));
            }
            else
            {
                // The current value is passed in, so a repeated nested message merges into the
                // existing object.
                field.Set(obj, ReadValue(field.type, field.Get(obj), reader));
            }
        }
        return obj;
    }

    private static object ReadValue(Type type, object current, ProtoReader reader)
    {
        // Enums are checked before the switch, because their type code is that of the underlying
        // type.
        if (type.IsEnum) return Enum.ToObject(type, reader.ReadInt32());
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: return reader.ReadBoolean();
            case TypeCode.Int32: return reader.ReadInt32();
            case TypeCode.Int64: return reader.ReadInt64();
            case TypeCode.Single: return reader.ReadSingle();
            case TypeCode.Double: return reader.ReadDouble();
            case TypeCode.String: return reader.ReadString();
        }
        if (type == typeof(byte[])) return ProtoReader.AppendBytes(null, reader);
        SubItemToken token = ProtoReader.StartSubItem(reader);
        object value = ReadObject(current ?? Activator.CreateInstance(type), reader);
        ProtoReader.EndSubItem(token, reader);
        return value;
    }
}
