// Stand-in for UNet's NetworkWriter and NetworkReader (UnityEngine.Networking): values go into and come out of a real byte buffer.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Only floats, Vector3 and Quaternion can be written and read, far fewer types than UNet's
    /// writer and reader handle; each value goes in as 32-bit floats in component order, so reads
    /// must follow that order.
    /// </summary>
    public class NetworkWriter
    {
        private readonly MemoryStream m_Stream = new MemoryStream();
        private readonly BinaryWriter m_Writer;

        public NetworkWriter() { m_Writer = new BinaryWriter(m_Stream); }

        internal byte[] ToArray() { return m_Stream.ToArray(); }

        public void Write(float value) { m_Writer.Write(value); }
        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }
    }

    public class NetworkReader
    {
        private readonly BinaryReader m_Reader;

        public NetworkReader(NetworkWriter writer) { m_Reader = new BinaryReader(new MemoryStream(writer.ToArray(), false)); }

        public float ReadSingle() { return m_Reader.ReadSingle(); }
        public Vector3 ReadVector3() { return new Vector3(ReadSingle(), ReadSingle(), ReadSingle()); }
        public Quaternion ReadQuaternion() { return new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle()); }
    }

    [Serializable]
    public struct NetworkInstanceId : IEquatable<NetworkInstanceId>
    {
        private readonly uint m_Value;

        public NetworkInstanceId(uint value) { m_Value = value; }

        public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) { return a.m_Value == b.m_Value; }
        public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) { return a.m_Value != b.m_Value; }
        public bool Equals(NetworkInstanceId other) { return m_Value == other.m_Value; }
        public override bool Equals(object obj) { return obj is NetworkInstanceId id && Equals(id); }
        public override int GetHashCode() { return (int)m_Value; }
        public override string ToString() { return m_Value.ToString(); }
    }

    // Messages travel as objects in this process; nothing serializes them.
    public abstract class MessageBase
    {
    }
}
