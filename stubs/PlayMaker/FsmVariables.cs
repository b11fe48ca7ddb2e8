// Stand-in for the FSM variable types of the PlayMaker visual scripting package (not available here).
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        public bool IsNone { get; set; }
    }

    /// <summary>
    /// Unlike PlayMaker's, FsmFloat here and FsmBool below have no implicit conversion from float
    /// or bool, so plain values can't be assigned to them.
    /// </summary>
    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }
    }

    public class FsmString : NamedVariable
    {
        public string Value { get; set; } = "";
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmObject : NamedVariable
    {
        public Object Value { get; set; }
        public static implicit operator FsmObject(Object value) { return new FsmObject { Value = value }; }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
        public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; }
    }

    public class FsmQuaternion : NamedVariable
    {
        public Quaternion Value { get; set; } = Quaternion.identity;
        public static implicit operator FsmQuaternion(Quaternion value) { return new FsmQuaternion { Value = value }; }
    }
}
