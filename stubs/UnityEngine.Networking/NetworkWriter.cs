// Stand-in for UNet's NetworkWriter and NetworkReader (UnityEngine.Networking): values go into and come out of a real byte buffer.
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        private readonly MemoryStream m_Stream = new MemoryStream();
        private readonly BinaryWriter m_Writer;

        public NetworkWriter() { m_Writer = new BinaryWriter(m_Stream); }

        public short Position { get { return (short)m_Stream.Position; } }
        public byte[] ToArray() { return m_Stream.ToArray(); }

        public void Write(bool value) { m_Writer.Write(value); }
        public void Write(byte value) { m_Writer.Write(value); }
        public void Write(short value) { m_Writer.Write(value); }
        public void Write(ushort value) { m_Writer.Write(value); }
        public void Write(int value) { m_Writer.Write(value); }
        public void Write(uint value) { m_Writer.Write(value); }
        public void Write(long value) { m_Writer.Write(value); }
        public void Write(float value) { m_Writer.Write(value); }
        public void Write(double value) { m_Writer.Write(value); }
        public void Write(string value) { m_Writer.Write(value ?? string.Empty); }
        public void Write(Vector2 value) { Write(value.x); Write(value.y); }
        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
        public void Write(Color value) { Write(value.r); Write(value.g); Write(value.b); Write(value.a); }
        public void Write(NetworkInstanceId value) { Write(value.Value); }
        public void Write(MessageBase msg) { msg.Serialize(this); }

        // Writes any value the reader can read back: the types above, enums, lists, arrays and public fields of other types.
        internal void WriteValue(object value, Type type)
        {
            if (type.IsEnum) { Write(Convert.ToInt64(value)); return; }
            MethodInfo direct = typeof(NetworkWriter).GetMethod("Write", new[] { type });
            if (direct != null && type != typeof(MessageBase)) { direct.Invoke(this, new[] { value }); return; }
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)value;
                Write(list == null ? -1 : list.Count);
                if (list == null) return;
                Type element = NetworkReader.ElementType(type);
                foreach (object item in list) WriteValue(item, element);
                return;
            }
            if (!type.IsValueType) { Write(value != null); if (value == null) return; }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                WriteValue(field.GetValue(value), field.FieldType);
        }
    }

    public class NetworkReader
    {
        private readonly MemoryStream m_Stream;
        private readonly BinaryReader m_Reader;

        public NetworkReader(byte[] buffer)
        {
            m_Stream = new MemoryStream(buffer, false);
            m_Reader = new BinaryReader(m_Stream);
        }

        public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) { }

        public uint Position { get { return (uint)m_Stream.Position; } }
        public int Length { get { return (int)m_Stream.Length; } }

        public bool ReadBoolean() { return m_Reader.ReadBoolean(); }
        public byte ReadByte() { return m_Reader.ReadByte(); }
        public short ReadInt16() { return m_Reader.ReadInt16(); }
        public ushort ReadUInt16() { return m_Reader.ReadUInt16(); }
        public int ReadInt32() { return m_Reader.ReadInt32(); }
        public uint ReadUInt32() { return m_Reader.ReadUInt32(); }
        public long ReadInt64() { return m_Reader.ReadInt64(); }
        public float ReadSingle() { return m_Reader.ReadSingle(); }
        public double ReadDouble() { return m_Reader.ReadDouble(); }
        public string ReadString() { return m_Reader.ReadString(); }
        public Vector2 ReadVector2() { return new Vector2(ReadSingle(), ReadSingle()); }
        public Vector3 ReadVector3() { return new Vector3(ReadSingle(), ReadSingle(), ReadSingle()); }
        public Quaternion ReadQuaternion() { return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
        public Color ReadColor() { return new Color(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
        public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadUInt32()); }
        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new() { TMsg msg = new TMsg(); msg.Deserialize(this); return msg; }

        internal static Type ElementType(Type listType)
        {
            return listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0];
        }

        internal object ReadValue(Type type)
        {
            if (type.IsEnum) return Enum.ToObject(type, ReadInt64());
            if (type == typeof(bool)) return ReadBoolean();
            if (type == typeof(byte)) return ReadByte();
            if (type == typeof(short)) return ReadInt16();
            if (type == typeof(ushort)) return ReadUInt16();
            if (type == typeof(int)) return ReadInt32();
            if (type == typeof(uint)) return ReadUInt32();
            if (type == typeof(long)) return ReadInt64();
            if (type == typeof(float)) return ReadSingle();
            if (type == typeof(double)) return ReadDouble();
            if (type == typeof(string)) return ReadString();
            if (type == typeof(Vector2)) return ReadVector2();
            if (type == typeof(Vector3)) return ReadVector3();
            if (type == typeof(Quaternion)) return ReadQuaternion();
            if (type == typeof(Color)) return ReadColor();
            if (type == typeof(NetworkInstanceId)) return ReadNetworkId();
            if (typeof(IList).IsAssignableFrom(type))
            {
                int count = ReadInt32();
                if (count < 0) return null;
                Type element = ElementType(type);
                IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < count; i++)
                {
                    object item = ReadValue(element);
                    if (type.IsArray) list[i] = item; else list.Add(item);
                }
                return list;
            }
            if (!type.IsValueType && !ReadBoolean()) return null;
            object value = Activator.CreateInstance(type, true);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(value, ReadValue(field.FieldType));
            return value;
        }
    }

    [Serializable]
    public struct NetworkInstanceId : IEquatable<NetworkInstanceId>
    {
        private readonly uint m_Value;

        public NetworkInstanceId(uint value) { m_Value = value; }

        public uint Value { get { return m_Value; } }

        public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) { return a.m_Value == b.m_Value; }
        public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) { return a.m_Value != b.m_Value; }
        public bool Equals(NetworkInstanceId other) { return m_Value == other.m_Value; }
        public override bool Equals(object obj) { return obj is NetworkInstanceId id && Equals(id); }
        public override int GetHashCode() { return (int)m_Value; }
        public override string ToString() { return m_Value.ToString(); }
    }

    // The message's public fields are written in declaration order, as UNet's generated code does.
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader)
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(this, reader.ReadValue(field.FieldType));
        }

        public virtual void Serialize(NetworkWriter writer)
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                writer.WriteValue(field.GetValue(this), field.FieldType);
        }
    }
}
