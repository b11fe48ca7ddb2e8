// Stand-in for the action attributes of the PlayMaker visual scripting package (not available here).
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// Holds only Variable and FsmObject, while PlayMaker's UIHint has many more hints.
    /// </summary>
    public enum UIHint
    {
        Variable,
        FsmObject
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public string Category { get; }
        public ActionCategoryAttribute(string category) { Category = category; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ActionSectionAttribute : Attribute
    {
        public string Section { get; }
        public ActionSectionAttribute(string section) { Section = section; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UIHintAttribute : Attribute
    {
        public UIHint Hint { get; }
        public UIHintAttribute(UIHint hint) { Hint = hint; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ObjectTypeAttribute : Attribute
    {
        public Type ObjectType { get; }
        public ObjectTypeAttribute(Type objectType) { ObjectType = objectType; }
    }
}
